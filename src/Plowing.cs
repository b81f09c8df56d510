/*
 * Builds and removes the grid of plowing quads for one field. CreatePlowingGround walks from POXS
 * to POXE in steps of size.x and from POYS to POSYE in steps of size.y, creating one quad per
 * cell. Each quad's texture is offset relative to QX and QY, and each is appended to
 * plowing_quads. DeleteGrid destroys every quad and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Plowing : MonoBehaviour
{
    public GameObject PlowingQuad;
    public float QX;
    public float QY;
    public Vector3 size;
    public float POXS;
    public float POXE;
    public float POYS;
    public float POSYE;
    public List<GameObject> plowing_quads = new List<GameObject>();

    public Texture plowed;
    public Texture plain;
    // Use this for initialization

    private void Start()
    {
    }

    public int CreatePlowingGround()
    {
        // Both bounds are inclusive; for example POXS 0, POXE 1 and size.x 0.5 give x = 0, 0.5 and
        // 1.
        for (var x = POXS; x <= POXE; x += size.x)
        for (var z = POYS; z <= POSYE; z += size.y)
        {
            var plowingquad =
                Instantiate(PlowingQuad, new Vector3(x, z, -0.001f), Quaternion.identity);
            plowingquad.gameObject.tag = "Plow";
            plowingquad.transform.parent = transform;
            plowingquad.transform.localScale = size;
            plowingquad.transform.localRotation = Quaternion.identity;
            plowingquad.transform.localPosition = new Vector3(x, z, -0.001f);
            plowingquad.GetComponent<Renderer>().material.SetTexture("_MainTex",plowed);
            // Shifts each quad's texture by its cell position minus (QX, QY), so neighbouring
            // quads show different parts of the plowed texture.
            plowingquad.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector3(x - QX, z - QY));
            plowing_quads.Add(plowingquad);
        }

        // The count includes quads left from earlier calls unless DeleteGrid ran first.
        return plowing_quads.Count;
    }

    public void DeleteGrid()
    {
        for (var i = 0; i < plowing_quads.Count; i++) Destroy(plowing_quads[i]);

        plowing_quads.Clear();
    }
}
