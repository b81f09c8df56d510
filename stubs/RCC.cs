// Stand-in for Realistic Car Controller: a follow camera, the car's engine switch and sound, and a pedal button.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform _playerCar;
    public float distance = 10f;
    public float height = 4f;

    public void SetPlayerCar(GameObject car)
    {
        _playerCar = car.transform;
    }

    private void Update()
    {
        if (!_playerCar) return;
        transform.position = _playerCar.position - _playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(_playerCar);
    }
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    /// <summary>
    /// maxspeed and engineTorque are only stored and nothing here moves the car, which the real
    /// controller drives through wheel colliders.
    /// </summary>
    public float maxspeed = 20f;
    public float engineTorque = 3000f;
    public bool engineRunning;
    public AudioSource engineSoundOn;

    private void Awake()
    {
        var sound = new GameObject("Engine Sound On");
        sound.transform.SetParent(transform, false);
        engineSoundOn = sound.AddComponent<AudioSource>();
        engineSoundOn.loop = true;
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
        if (engineRunning) engineSoundOn.Play();
        else engineSoundOn.Stop();
    }
}

public class RCC_UIController : MonoBehaviour
{
    public bool pressing;
    public float input;

    public void OnDisable()
    {
        pressing = false;
        input = 0f;
    }
}
