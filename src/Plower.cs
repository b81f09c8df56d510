/*
 * When a quad tagged "Plow" enters the trigger, its collider is switched off and its renderer on.
 * The collider change means it counts once. GameManager's remaining-quad counter is then
 * decremented before CheckPlowing runs.
 */
using UnityEngine;

public class Plower : MonoBehaviour
{
    public GameManager gm;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Plow"))
        {
            other.gameObject.GetComponent<BoxCollider>().enabled = false;
            other.gameObject.GetComponent<MeshRenderer>().enabled = true;
            gm.plowingqauds--;
            gm.CheckPlowing();
        }
    }
}
