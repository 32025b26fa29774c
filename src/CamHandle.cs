using UnityEngine;

public class CamHandle : MonoBehaviour
{
	public GameObject[] UserCar;
	private Vector3 rotationVector;
    private int k;
	private int camint;
    public GameObject PlayerF;
    public static CamHandle instance;
	// The distance in the x-z plane to the target
	public float distance = 6.4f;
	// the height we want the camera to be above the target
	public float height = 1.4f;

	public float rotationDamping = 1f;
	public float heightDamping = 2f;

	// how much do we zoom out depending on speed
	private float zoomRacio = 0.5f;
	
	// Original zoom amount
	private float DefaultFOV = 60;
	
	void Start ()
	{
        instance = this;
		// The saved index picks the one active car, so it must be within UserCar.
		k = PlayerPrefs.GetInt ("UserCar");
        foreach (var item in UserCar)
        {
            item.SetActive(false);
        }
        UserCar[k].SetActive(true);
        PlayerF = UserCar [k];
		// Starts at the car's pose so the first damping step begins there.
		transform.position = UserCar [k].transform.position;
		transform.rotation = UserCar [k].transform.rotation;


		SetCam ();
	}
	
	/// <summary>
	/// Runs after the car has moved this frame. Each lerp closes damping × deltaTime of the gap; at
	/// 60 fps and rotationDamping 1 that is about a sixtieth per frame.
	/// </summary>
	void LateUpdate ()
	{
		float wantedRotationAngle = rotationVector.y;
		float wantedHeight = UserCar [k].transform.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = UserCar [k].transform.position;
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (UserCar [k].transform);
	}
	
	void FixedUpdate ()
	{
		
		
		// A local backward speed past 0.3 counts as reversing and swings the wanted heading by 140
		// degrees.
		if (UserCar [k].transform.InverseTransformDirection (UserCar [k].GetComponent<Rigidbody> ().velocity).z < -0.3)
			rotationVector.y = UserCar [k].transform.eulerAngles.y + 140;
		else
			rotationVector.y = UserCar [k].transform.eulerAngles.y;
		// Adjust the field of view depending on the speed
		float currentSpeed = UserCar [k].GetComponent<Rigidbody> ().velocity.magnitude;
		// Widens with speed: 20 m/s gives 60 + 10 = 70 degrees.
		GetComponent<Camera>().fieldOfView = DefaultFOV + currentSpeed * zoomRacio;
	}
	public void CamClick()
	{

		// Cycles three presets: the per-car default, then 1.1/4, then 1.5/4.5.
		if (camint == 0) 
		{
			SetCam ();
			camint = 1;
		} 
		else if(camint == 1) 
		{
			height = 1.1f;
			distance = 4f;
			camint = 2;
		}
		else if(camint == 2) 
		{
			height = 1.5f;
			distance = 4.5f;
			camint = 0;
		}

	}

	public void SetCam()
	{
		// Indices other than 0 to 2 keep the current distance and height.
		if (PlayerPrefs.GetInt ("UserCar") == 0) 
		{
			distance = 4.5f;
			height = 2;
		} 
		else if (PlayerPrefs.GetInt ("UserCar") == 1) 
		{
			distance = 4.5f;
			height = 2.3f;
		}
		else if(PlayerPrefs.GetInt("UserCar") == 2)
		{
			distance = 3.5f;
			height = 1.5f;
		}

	}
}
