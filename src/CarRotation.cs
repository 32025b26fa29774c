/*
 * Spins the object about its own up axis at rotationDegreesAmount degrees per second while rotate1
 * is true. Start also resets Time.timeScale to 1.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour
{
	public float	rotationDegreesPerSecond = 10f;
	public float	rotationDegreesAmount = 20f;
	private float	totalRotation = 10f;
	private float	degreesPerSecond = 20f;
	public bool rotate1=true;
	void Start ()
	{

		Time.timeScale = 1;
	}
	
	void Update ()
	{

		if (rotate1) {
			SwingOpen ();
		}
	
	}
        
	void SwingOpen()
	{
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * rotationDegreesAmount);
		totalRotation += Time.deltaTime * degreesPerSecond;
	}
}
