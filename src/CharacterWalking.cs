/*
 * Walks a character in a loop along waypoints taken from pathGroup. When a UserCar trigger hits
 * it, the character falls, and the man voice plays through the BGSound on the object named
 * forSound. The Reset flag lets only one hit count until ResetMe runs. AccidentCheck triggers that
 * restore once the fallen character has stayed still.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterWalking : MonoBehaviour {
	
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
		// GetComponentsInChildren includes pathGroup's own transform, so it becomes waypoint 0.
		// The path needs at least one entry, or the indexing in GetSteer fails.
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
		
		// Wraps back to the first waypoint after the last one, so the walk loops.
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
		StopCoroutine ("AccidentCheck");
	}
	
	IEnumerator AccidentCheck()
	{
		while (true) 
		{
						yield return new WaitForSeconds (ResetTime);
						// Start saves the starting position as the last position. After a hit, the
						// first check usually sees movement, so the restore comes on the next
						// check, about 20 seconds after the hit.
						if (MyLastPosition == this.transform.position) {
								ResetMe ();
						}
						MyLastPosition = this.transform.position;
				}
	}
	
	
	void OnTriggerEnter(Collider other)
	{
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
                    sab.CharacteManON();
                }
            }
			Reset=false;
			
			
		}
		
	}
	
}
