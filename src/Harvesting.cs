/*
 * Manages one field's crop grid. CreateCrops lays out hidden instances of a prefab under
 * CropsParent, and Grow, watering and StartHarvesting rebuild or reveal that grid for the sowing,
 * watering and harvest stages. crops and cropsleft are shared state: every loop reads the first
 * cropsleft slots, so CreateCrops must run before the others. DeletePlants runs before each
 * rebuild to remove the previous set. Growing swaps one unripe instance for a ripe one when its
 * scale tween ends.
 */
using System;
using BehaviorDesigner.Runtime.Tasks.Unity.Math;
using DG.Tweening;
using UnityEngine;

public class Harvesting : MonoBehaviour
{
    [Serializable]
    public struct Crop
    {
        public string Name;
        public GameObject unripe;
        public GameObject ripe;
        public int quantity;
        public Sprite seed;
        public float TimeToGrow;
    }

    public int cropsleft;
    /// <summary>
    /// Capacity 100; the grid built in CreateCrops fills 49 slots.
    /// </summary>
    public GameObject[] crops = new GameObject[100];
    public Crop crop;
    public GameObject CropsParent;
    public int totalcrops;
    public float growtime;
    public Vector3 size;
    public Vector3 finalsize;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreateCrops(GameObject plant)
    {
        cropsleft = 0;
        float x, z;
        var i = 0;
        // Each axis steps 0.45, 0.30, 0.15, 0, -0.15, -0.30, -0.45 and then stops because -0.60 is
        // below -0.5. That gives 7 × 7 = 49 crops.
        for (x = 0.45f; x >= -0.5f; x -= 0.15f)
        for (z = 0.45f; z >= -0.5f; z -= 0.15f)
        {
            var obj = Instantiate(plant, Vector3.zero, Quaternion.identity);
            obj.gameObject.tag = "Harvest";
            obj.transform.parent = CropsParent.transform;
            obj.transform.localScale = size;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.Rotate(270f, 0f, 0);
            // The loop's z value is used as local Y. The small negative Z matches the offset used
            // for the plowing quads.
            obj.transform.localPosition = new Vector3(x, z, -0.001f);
            // Instances start hidden. Grow, watering or StartHarvesting turns their renderers on.
            obj.GetComponent<MeshRenderer>().enabled = false;
            crops[i] = obj;
            i++;
            cropsleft++;
        }

        // Records the grid size built here, 49.
        totalcrops = cropsleft;
    }

    public void Grow()
    {
        // Only hidden instances are changed. Each pops in from zero scale to size over 1 s with
        // its collider off.
        for (var i = 0; i < cropsleft; i++)
            if (!crops[i].gameObject.GetComponent<MeshRenderer>().enabled)
            {
                crops[i].transform.localScale = Vector3.zero;
                crops[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                crops[i].gameObject.GetComponent<MeshRenderer>().enabled = true;
                crops[i].transform.DOScale(size, 1.0f);
            }
    }

    public void DeletePlants()
    {
        // Destroy takes effect at the end of the frame, and the array slots are left as they are
        // until CreateCrops overwrites them.
        for (var i = 0; i < cropsleft; i++) Destroy(crops[i]);
    }

    public void Growing(GameObject plant)
    {
        // After growing to finalsize over growtime, a ripe prefab is placed at the same local
        // pose. It is written into the matching crops slot, so later loops operate on the ripe
        // instance.
        plant.transform.DOScale(plant.transform.parent.GetComponent<Harvesting>().finalsize, growtime).OnComplete(() =>
        {
            var obj =
                Instantiate(plant.transform.parent.GetComponent<Harvesting>().crop.ripe, Vector3.zero,
                    Quaternion.identity);
            obj.gameObject.tag = "Harvest";
            obj.transform.parent = plant.transform.parent;
            obj.transform.localScale = plant.transform.parent.GetComponent<Harvesting>().finalsize;
            obj.transform.localEulerAngles = plant.transform.localEulerAngles;
            obj.transform.localPosition = plant.transform.localPosition;
            for (var i = 0; i <= cropsleft; i++)
                if (plant.gameObject == crops[i])
                {
                    crops[i] = obj;
                    Destroy(plant);
                }
        });
    }

    public int watering()
    {
        DeletePlants();
        // Rebuilds the grid from the unripe prefab and shows every instance at once. The returned
        // count, 49, goes to the caller.
        CreateCrops(crop.unripe);
        for (var i = 0; i < cropsleft; i++) crops[i].GetComponent<MeshRenderer>().enabled = true;
        return cropsleft;
    }

    public int StartHarvesting()
    {
        DeletePlants();
        // Rebuilds from the ripe prefab, shows each crop and grows it to finalsize over 0.5 s. It
        // enables the colliders so Harvester triggers can fire.
        CreateCrops(crop.ripe);
        for (var i = 0; i < cropsleft; i++)
        {
            crops[i].GetComponent<MeshRenderer>().enabled = true;
            crops[i].transform.DOScale(finalsize, 0.5f);
            crops[i].GetComponent<BoxCollider>().enabled = true;
        }

        return cropsleft;
    }
}
