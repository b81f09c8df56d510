/*
 * Detects the harvester entering a parking trigger and tells the GameManager. It holds the vehicle
 * still with drag 100, restores drag 0.05 when a 5-second tween on the GameManager's transform
 * completes, and deactivates itself so it fires once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

public class Harvesterparked : MonoBehaviour
{
    public GameManager gamemanager;
    public GameObject harvester;

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == harvester)
        {
            gamemanager.HarvesterParked();
            other.transform.parent.GetComponent<Rigidbody>().drag = 100;
            gamemanager.transform.DOScale(1, 5f).OnComplete(() =>
            {
                other.transform.parent.GetComponent<Rigidbody>().drag = 0.05f;
            });

            // The tween targets the GameManager's transform, not this object, so deactivating here
            // does not cancel the drag reset.
            gameObject.SetActive(false);
        }
    }
}
