/*
 * Keeps a repeating map tile near the car: on each axis, once the car is X_Diference or
 * Z_Diference away, the tile jumps by X_Move or Z_Move toward it.
 */
using UnityEngine;

public class MapSet : MonoBehaviour {

	public GameObject CAR;
	private float X_Diference  = 320f;
	private float Z_Diference = 350f;
	private float X_Move = 624f;
	private float Z_Move = 666f;

	void Start () {

	}

        // Update is called once per frame

	void Update () {
		// For example, with the tile at x 0 and the car at x -330, the gap of 330 reaches 320, so
		// the tile moves to -624 and the gap becomes 294.
		if (transform.position.x >= CAR.transform.position.x)
        {
			float xDefrence = Mathf.Abs(transform.position.x - CAR.transform.position.x);
			if (xDefrence >= X_Diference) {
				transform.position = new Vector3 (transform.position.x - X_Move, transform.position.y, transform.position.z);
			}
		}
		if (transform.position.x < CAR.transform.position.x)
        {
			float xDefrence = Mathf.Abs(CAR.transform.position.x - transform.position.x);
			if (xDefrence >= X_Diference) {
				transform.position = new Vector3 (transform.position.x + X_Move, transform.position.y, transform.position.z);
			}
		}


		// The z axis uses the same rule with a 350 threshold and 666 step; each axis moves at most
		// one step per frame.
		if (transform.position.z >= CAR.transform.position.z)
        {
			float zDefrence = Mathf.Abs(transform.position.z - CAR.transform.position.z);
			if (zDefrence >= Z_Diference) {
				transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z - Z_Move);
			}
		}
		if (transform.position.z < CAR.transform.position.z)
        {
			float zDefrence = Mathf.Abs(CAR.transform.position.z - transform.position.z);
			if (zDefrence >= Z_Diference) {
				transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + Z_Move);
			}
		}
				

	}
}
