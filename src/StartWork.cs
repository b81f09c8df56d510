/*
 * Single-use trigger that deactivates itself and calls tutorial.StartWork when the tractor enters.
 */
using UnityEngine;

public class StartWork : MonoBehaviour
{
    public GameObject tractor;

    public Tutorial tutorial;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == tractor)
        {
            gameObject.SetActive(false);
            tutorial.StartWork();
        }
    }
}
