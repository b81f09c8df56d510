/*
 * Hooks this object's Toggle so that on shows Menu and hides Panel, and off does the reverse.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SwitchPanels : MonoBehaviour
{
    public GameObject Menu, Panel;
    void Awake()
    {
        GetComponent<Toggle>().onValueChanged.AddListener(OnToggleClick);
    }

    public void OnToggleClick(bool isActive)
    {
        Menu.SetActive(isActive);
        Panel.SetActive(!isActive);
    }
}
