/*
 * Stores the tile's grid coordinates, set by PlaneController.GeneratePlane and matched by
 * DestroyPlane to find which child to destroy.
 */
using UnityEngine;

public class TriggerPlane : MonoBehaviour {

	public Vector2 coords;
    private bool triggered = false;
    private bool plPresent = false;

void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter (Collision collision) {

    }

    void OnCollisionExit (Collision collision)    {
        plPresent = false;
    }

    void GenerateAdjacent () {

    }
    
}
