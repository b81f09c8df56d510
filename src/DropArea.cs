/*
 * Lets the attach button be used once at the drop area. When the current village's tractor child
 * enters and chk is still false, the button is enabled and ButtonClik is added as a listener. Exit
 * of the attachdetach object disables the button and removes the listener, and a click sets chk so
 * later entries are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropArea : MonoBehaviour
{
    public AttachedDttached attachdetach;
    public Button attach;

    public GameManager gamemanager;

    public bool chk;


    private void OnTriggerEnter(Collider other)
    {
        // The tractor is picked from gamemanager.tractor by levelmanager.village, and only its
        // first child counts here.
        if(other.gameObject == gamemanager.tractor[gamemanager.levelmanager.village].transform.GetChild(0).gameObject && !chk)
        {
            attach.interactable = true;
            attach.onClick.AddListener(ButtonClik);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == attachdetach.gameObject)
        {
            attach.interactable = false;
            attach.onClick.RemoveListener(ButtonClik);
        }
    }

    public void ButtonClik()
    {
        chk = true;
        attach.interactable = false;
    }
    
}
