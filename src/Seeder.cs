/*
 * When a collider tagged Harvest enters the trigger, grows that object into view from zero scale,
 * then decrements gm.plants and calls CheckSeeding.
 */
using UnityEngine;
using DG.Tweening;

public class Seeder : MonoBehaviour
{
    public GameManager gm;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Harvest"))
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.GetComponent<MeshRenderer>().enabled = true;
            // The scale is saved before zeroing so the tween restores the original size.
            var s = other.gameObject.transform.localScale;
            other.gameObject.transform.localScale = Vector3.zero;
            other.gameObject.transform.DOScale(s, 1f);
            gm.plants -= 1;
            gm.CheckSeeding();
        }
    }
}
