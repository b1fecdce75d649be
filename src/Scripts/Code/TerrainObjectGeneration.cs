/*
 * When a terrain tile starts, it scatters Density copies of each obstacle prefab at random points
 * within the tile's renderer extents. Each copy gets a whole-degree yaw from 0 to 359, is raised
 * by the prefab's half height, and is parented to the tile, so it goes when PlaneController
 * destroys that tile.
 */
using UnityEngine;

public class TerrainObjectGeneration : MonoBehaviour
{
    public GameObject[] objects;

    // Use this for initialization
    void Start()
    {
        foreach (GameObject g in objects)
        {
            for (int i = 0; i < g.GetComponent<Obstacle>().Density; i++)
            {
                Vector3 spawnPosition = transform.position + Random.Range(-1f, 1f) * GetComponent<Renderer>().bounds.extents.x * Vector3.right +
                    Random.Range(-1f, 1f) * GetComponent<Renderer>().bounds.extents.z * transform.forward;
                Quaternion spawnRotation = Quaternion.identity;
                spawnRotation.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
                GameObject obj = (GameObject) Instantiate(g, spawnPosition + Vector3.up*g.GetComponent<Renderer>().bounds.extents.y, spawnRotation);
                obj.transform.parent = transform;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
