/*
 * Single-use trigger: when the tractor enters, it deactivates itself, advances the static
 * Tutorial.process counter and calls tutorial.PickUp.
 */
using UnityEngine;

public class MachinePickUp : MonoBehaviour
{
    public GameObject tractor;

    public Tutorial tutorial;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == tractor)
        {
            gameObject.SetActive(false);
            Tutorial.process++;
            tutorial.PickUp();
        }
    }
}
