/*
 * When a crop tagged "Harvest" enters the watering trigger, its collider is disabled.
 * GameManager's wpalnts counter is decremented, CheckWatering is called, and Growing tweens the
 * crop to its field's finalsize over growtime. After the tween, a ripe instance replaces it at the
 * same local pose. That instance is written into the crops array of the Harvesting component found
 * through gm.plowing.
 */
using DG.Tweening;
using UnityEngine;

public class Water : MonoBehaviour
{
    public float growtime;
    public GameManager gm;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Harvest")
        {
            Growing(other.gameObject);
            // Disabling the collider right after starting the tween makes each crop count only
            // once.
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            gm.wpalnts--;
            gm.CheckWatering();
        }
    }


    public void Growing(GameObject plant)
    {
        plant.transform.DOScale(plant.transform.parent.GetComponent<Harvesting>().finalsize, growtime).OnComplete(() =>
        {
            var obj =
                Instantiate(plant.transform.parent.GetComponent<Harvesting>().crop.ripe, Vector3.zero,
                    Quaternion.identity);
            obj.gameObject.tag = "Harvest";
            obj.transform.parent = plant.transform.parent;
            obj.transform.localScale = plant.transform.parent.GetComponent<Harvesting>().finalsize;
            obj.transform.localEulerAngles = plant.transform.localEulerAngles;
            obj.transform.localPosition = plant.transform.localPosition;
            // The array lookup goes through gm.plowing rather than the plant's parent used above,
            // so the two must refer to the same field for the slot to match.
            var harvesting = gm.plowing.GetComponent<Harvesting>();

            for (var i = 0; i <= harvesting.cropsleft; i++)
            {
                if (plant.gameObject == harvesting.crops[i])
                {
                    harvesting.crops[i] = obj;
                    Destroy(plant);
                }
            }
        });
    }
}
