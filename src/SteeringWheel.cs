using UnityEngine;

/// <summary>
/// The wheel of Input_Controllers 4. While the steer image is held, the touch point turning around
/// its centre turns the wheel; released, the wheel turns back to the centre.
/// </summary>
public class SteeringWheel : MonoBehaviour {

	public float maximumSteeringAngle = 200f;
	public float wheelReleasedSpeed = 200f;
	private float wheelAngle;
	private float wheelPrevAngle;
	private bool wheelBeingHeld;

	public void Steer_Down_Click()
	{
		wheelBeingHeld = true;
		wheelPrevAngle = TouchAngle ();
	}

	public void Steer_Up_Click()
	{
		wheelBeingHeld = false;
	}

	// Update is called once per frame
	void Update () {
		if (wheelBeingHeld) {
			// Screen angles grow anticlockwise, so turning the touch point clockwise turns the
			// wheel right.
			float angle = TouchAngle ();
			wheelAngle = Mathf.Clamp (wheelAngle - Mathf.DeltaAngle (wheelPrevAngle, angle), -maximumSteeringAngle, maximumSteeringAngle);
			wheelPrevAngle = angle;
		} else {
			wheelAngle = Mathf.MoveTowards (wheelAngle, 0, wheelReleasedSpeed * Time.deltaTime);
		}
		GetComponent<playarea> ().steer.transform.rotation = Quaternion.Euler (0, 0, -wheelAngle);

		// The full turn gives the 30 degrees of scheme 1, negative to the left.
		DriveMe DM = CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ();
		DM.currentsteer = wheelAngle / maximumSteeringAngle * 30f;
		DM.leftCheck = wheelAngle < 0;
		DM.rightCheck = wheelAngle > 0;
	}

	float TouchAngle()
	{
		Vector3 fromCentre = Input.mousePosition - GetComponent<playarea> ().steer.transform.position;
		return Mathf.Atan2 (fromCentre.y, fromCentre.x) * Mathf.Rad2Deg;
	}
}
