/*
 * Handles a harvesting machine touching ripe crops. Each object tagged "Harvest" that enters the
 * trigger is disabled and subtracted from the GameManager's plant counter. It is marked by a
 * particle burst tinted by crop type, then shrunk and destroyed. The GameManager reference is
 * looked up by object name in Start, so OnTriggerEnter depends on Start having run first.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class Harvester : MonoBehaviour
{
    private GameManager gm;
    public GameObject particles;
    private GameObject particle;

    public void Start()
    {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Harvest"))
        {
            // Sets drag to 1 on the Rigidbody two levels up in this object's hierarchy on every
            // harvested crop.
            transform.parent.parent.GetComponent<Rigidbody>().drag = 1f;
            // Turning the collider off at once keeps the same crop from re-entering during the 0.1
            // s delay and the shrink tween, so cplants drops once per crop.
            other.GetComponent<BoxCollider>().enabled = false;
            gm.cplants--;
            particle =
                Instantiate(particles, other.gameObject.transform.position, Quaternion.identity);

            // The crop type comes from the Harvesting component on the crop's parent. Wheat and
            // any unlisted name keep the particle prefab's own start color.
            switch (other.gameObject.transform.parent.GetComponent<Harvesting>().crop.Name)
            {
                case "Wheat":
                    break;
                case "Corn":
                    particle.GetComponent<ParticleSystem>().startColor = Color.yellow;

                    break;
                case "Sugarcane":
                    particle.GetComponent<ParticleSystem>().startColor = new Color(0, 256, 0);

                    break;
                case "Sunflower":
                    particle.GetComponent<ParticleSystem>().startColor = Color.black;
                    break;
                case "Cabbage":
                    particle.GetComponent<ParticleSystem>().startColor = Color.green;
                    break;
                case "Tomato":
                    particle.GetComponent<ParticleSystem>().startColor = Color.red;
                    break;
            }

            StartCoroutine(destroyParticle(particle));
            StartCoroutine(destroy(other));
            // Runs after the decrement, so the check sees the updated count.
            gm.ChkHarvesting();
        }
    }

    private IEnumerator destroy(Collider other)
    {
        yield return new WaitForSeconds(0.1f);
        // The crop scales to zero over 0.5 s and is destroyed only when that tween completes,
        // about 0.6 s after contact.
        other.transform.DOScale(0, 0.5f).OnComplete(() => { Destroy(other.gameObject); });
    }

    private IEnumerator destroyParticle(GameObject go)
    {
        yield return new WaitForSeconds(2);
        Destroy(go);
    }
}
