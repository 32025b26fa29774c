/*
 * Uses the same looping waypoint walk and knock-down as the man character, but a hit plays
 * BGSound's girl voice instead. Each frame the character faces the current waypoint and steps
 * forward at speed units per second. It moves on to the next waypoint once within distance and
 * starts over after the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterWalkinggirl : MonoBehaviour {
	
	public float speed = 2;
	public float distance;
	public bool Walk = true;
	private List<Transform> path;
	public Transform pathGroup;
	public int curentObj;
	private Vector3 MyLastPosition;
	private Vector3 MyStartPosition;
	private Quaternion MyStartRotation ;
	private bool death =false;
	private float ResetTime=10f;
	private bool Reset=true;
	// Use this for initialization
	
	void Start(){
		GetPath();
		MyStartPosition = transform.position;
		MyStartRotation =transform.rotation;
		MyLastPosition = transform.position;
	}
	
	void GetPath(){
		Transform[] AllChildren = pathGroup.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach(Transform PathObj in AllChildren){
			if(PathObj != this.transform){
				path.Add(PathObj);
			}
		}
	}
	
	void GetSteer(){
		float dist = Vector3.Distance(transform.position,path[curentObj].position );
		if(dist<distance){
			curentObj++;
		}
		
		if(curentObj >= path.Count){
			curentObj =0 ;
		}
	}
	
	void Update(){
		
		if (Walk) {
			GetSteer ();
			
			transform.LookAt (path [curentObj].transform);
			
			transform.Translate(Vector3.forward * Time.deltaTime * speed);
			
		}
	}

	public void ResetMe()
	{
		transform.position = MyStartPosition ;
		transform.rotation = MyStartRotation ;
		curentObj = 0 ;
		GetComponent<Animation> ().Play ("walk");
		GetComponent<Animation> ().Stop ("death");
		Walk = true ;
        Reset=true;
		// Stopping by name matches the string-based StartCoroutine, so the stillness check ends
		// once the character is back on its path.
		StopCoroutine ("AccidentCheck");
	}
	
	IEnumerator AccidentCheck()
	{
		while (true) 
		{
			yield return new WaitForSeconds (ResetTime);
			// Exact Vector3 equality holds only while nothing moves the fallen character. Each
			// check compares against the position saved ResetTime (10) seconds earlier.
			if (MyLastPosition == this.transform.position) {
				ResetMe ();
			}
			MyLastPosition = this.transform.position;
		}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
		// Reset drops to false after the first hit, so further car contacts are ignored until
		// ResetMe sets it back.
		if (Reset && other.gameObject.tag == "UserCar" ) {
			Walk = false ;
			death=true;
			StartCoroutine("AccidentCheck");
			GetComponent<Animation>().Stop("C1");
			GetComponent<Animation>().Play("death");
			GameObject SoundForg= GameObject.Find("forSound");
			if (SoundForg)
			{
				BGSound sab = SoundForg.GetComponent<BGSound>();
				if(sab)
				{
					sab.CharacteGirlON();
				}
			}
			Reset=false;
			
			
		}
		
	}
	
}
