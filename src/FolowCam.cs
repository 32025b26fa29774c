/*
 * Camera that trails the car in LateUpdate, after the car has moved for the frame, easing toward a
 * car-relative offset and turning to face the car.
 */
using UnityEngine;

public class FolowCam : MonoBehaviour {

	// Use this for initialization
	public Transform car;
	public Vector3 distance;
	public float positiondamping;
	public float rotationdamping;
	void Start () {

    }

        // Update is called once per frame
	void Update () {
	
	}

	void LateUpdate() {
		if (!car) {
			return;
		}
		
		// The offset rotates with the car: distance (0, 3, -6) always sits 3 up and 6 behind the
		// car's heading.
		Vector3 wantedposition = car.position + car.rotation * distance;
		// Moving a damping × deltaTime fraction of the gap each frame gives smooth,
		// frame-rate-scaled following.
		Vector3 positon = Vector3.Lerp (transform.position, wantedposition, positiondamping * Time.deltaTime);
		transform.position = positon;


		Quaternion rotation = Quaternion.LookRotation(car.position - transform.position,car.up);

		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * rotationdamping);
	}
}
