// The game's own: the main-menu camera orbit; while enabled it turns round a point about the vertical axis.
using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public Vector3 point;
    public float speed = 5f;

    private void Update()
    {
        transform.RotateAround(point, Vector3.up, speed * Time.deltaTime);
    }
}
