/*
 * Streams the ground as a grid of tiles around the player. Each frame it turns the player's
 * position into grid coordinates, spawns missing tiles beside and ahead, and destroys at most one
 * tile that has fallen out of range. Coordinates lists every spawned tile, and each tile's
 * TriggerPlane.coords holds the same value so DestroyPlane can find it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneController : MonoBehaviour {
	public GameObject terrainTemplate;
	GameObject player;
	List<Vector2> Coordinates;

	// Use this for initialization
	void Start () {
		Coordinates = new List<Vector2>();
		Coordinates.Add (new Vector2 (0, 0));
		player = Camera.main.gameObject.GetComponent<myCamera>().Focus.gameObject;
    }
	
	// Update is called once per frame
	void Update () {
		Vector2 curPlane = GetCurrentPlane (player.transform);
		GenerateAdjacent (curPlane);
		DestroyOutdated (curPlane);
	}

	Vector2 GetCurrentPlane (Transform plTransform) {
		Vector3 pos = transform.InverseTransformPoint(plTransform.position);
		// The z axis is negated because GeneratePlane places increasing y toward -forward; with a
		// 10 by 10 tile, local position (23, 0, -14) gives (2, 1).
		float XOffset = Mathf.RoundToInt (pos.x / terrainTemplate.GetComponent<Renderer> ().bounds.size.x);
		float ZOffset = -Mathf.RoundToInt (pos.z / terrainTemplate.GetComponent<Renderer> ().bounds.size.z);
		return new Vector2 (XOffset, ZOffset);
	}

	void DestroyOutdated (Vector2 currentPlane) {
		foreach (Vector2 currentCoord in Coordinates) {
			if (Mathf.Abs(currentCoord.x-currentPlane.x)>2||Mathf.Abs(currentCoord.y-currentPlane.y)>1) {
				DestroyPlane (currentCoord);
				// Stopping after one removal is needed because DestroyPlane removes from
				// Coordinates, which would upset this foreach; stale means more than 2 columns or
				// 1 row away.
				break;
			}
		}
	}

/// <summary>
/// Makes left, right and the three tiles at y + 1; tiles behind are never made here, so they age
/// out through DestroyOutdated.
/// </summary>
void GenerateAdjacent (Vector2 origin) {
   Vector2   left; 
   Vector2   right;
   Vector2   front;
   Vector2   FrontLeft;
   Vector2   FrontRight;
   left =  new Vector2(origin.x - 1,origin.y);
   right =  new Vector2(origin.x + 1,origin.y);
   front =  new Vector2(origin.x,origin.y +1);
   FrontLeft =  new Vector2(origin.x - 1,origin.y+1);
   FrontRight =  new Vector2(origin.x + 1,origin.y+1);

		if (!Coordinates.Contains (left))
			GeneratePlane (left);
		
		if (!Coordinates.Contains (right))
			GeneratePlane (right);
		
		if (!Coordinates.Contains (FrontLeft))
			GeneratePlane (FrontLeft);
		
		if (!Coordinates.Contains (FrontRight))
			GeneratePlane (FrontRight);
		
		if (!Coordinates.Contains (front))
			GeneratePlane (front);
}	
	void DestroyPlane (Vector2 coords) {
		foreach (Transform plane in transform) {
			// Every child of this object is expected to carry a TriggerPlane.
			if (plane.GetComponent<TriggerPlane>().coords==coords) {
				Destroy (plane.gameObject);
				break;
            }
		}
		Coordinates.Remove (coords);
    }


	void GeneratePlane (Vector2 coordinates) {
        // For coordinates (1, 2) and a 10 by 10 tile, the new tile sits 10 units right and 20
        // units along -forward.
        Vector3 newPos = transform.position + Vector3.right * (coordinates.x * terrainTemplate.GetComponent<Renderer>().bounds.size.x)  - transform.forward * coordinates.y * terrainTemplate.GetComponent<Renderer>().bounds.size.z;
        GameObject newTerrain = (GameObject) Instantiate(terrainTemplate,newPos,transform.rotation);
		newTerrain.transform.parent = transform;
		newTerrain.GetComponent<TriggerPlane>().coords = coordinates;
        Coordinates.Add(coordinates);
	}
}
