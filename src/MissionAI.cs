/*
 * Holds mission settings for a scene object. These are a particle object, a material, target
 * machine and field transforms, a Mission value, an info string that defaults to "Plowing" and a
 * scale vector. Start branches on the Mission value.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityVector3;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityGameObject;

public class MissionAI : MonoBehaviour
{
    public GameObject lvlParticles;

    public Material cropedMat;
    public Transform targetMachine;
    public Transform targetField;
    public Mission mission;
    public string info = "Plowing";
    /// <summary>
    /// Default scale is 100, 60, 100; a value set in the inspector replaces it.
    /// </summary>
    public Vector3 scaleToWatering = new Vector3(100, 60, 100);


    // Use this for initialization
    void Start()
    {
        switch (mission)
        {
            case Mission.Mission1:
                break;

            case Mission.Mission2:
                break;

            case Mission.Mission3:
                break;

            case Mission.Mission4:
                break;

            case Mission.Mission5:
                break;

            case Mission.Mission6:
                break;
        }
    }
}
