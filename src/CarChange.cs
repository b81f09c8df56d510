/*
 * When the tractor object enters this trigger, calls levelmanager.start and brakes the tractor
 * body with heavy drag for one second. It then deactivates its own object, so it fires only once.
 */
using DG.Tweening;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class CarChange : MonoBehaviour
{
    public LevelManager levelmanager;

    public GameObject tractor;

    public void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == tractor)
        {
            levelmanager.start();
            // Drag 100 nearly stops the body. The one-second scale tween to 1 serves as the timer
            // whose completion sets drag back to 0.05.
            other.transform.parent.GetComponent<Rigidbody>().drag = 100;
            other.transform.DOScale(1, 1).OnComplete(() => 
            {
                other.transform.parent.GetComponent<Rigidbody>().drag = 0.05f;
            });

            transform.gameObject.SetActive(false);
        }
    }
}
