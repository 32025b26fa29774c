/*
 * Fires the car's guns and missiles and keeps track of a missile target. While Fire_On has set
 * FireC and Fire_OFF has not yet cleared it, Update sends a volley from every gun end each
 * FireRate seconds. Missile_Fire lets Fire_Missile run at most once per 1.3 seconds. Missiles are
 * given Shoot_Target when the renderer of the object tagged AI_R is visible; otherwise they get a
 * Rigidbody and are pushed straight ahead. FindAi refreshes that renderer every 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class weapons : MonoBehaviour
{
	/// <summary>
	/// nxt holds the Time.time at which the next gun volley is allowed.
	/// </summary>
	public Transform[] GunEnd_position;	 float nxt;
	public Transform Missile;
	public float FireRate = 0.1f;
	public float ForceShoot = 8000;
	public GameObject Muzzle;
	public float MuzzleLifeTime = 0.2f;
		public bool FireC;
	
	public Transform[] Missile_End_Position;
	public Transform Missile_Object;
	public float Missile_Shoot = 3500;
	public GameObject Missile_Muzzle;
	public GameObject Shoot_Target;
	public MeshRenderer bodyRenderer;
	/// <summary>
	/// Time.time at which Missile_Fire next lets missiles go.
	/// </summary>
	float Next;

	public BGSound Sound;

	void Start ()
	{
		GameObject GO;
		GO = GameObject.FindWithTag ("AI_R");
		bodyRenderer =GO.GetComponent<MeshRenderer> ();

		StartCoroutine ("FindAi");
		GameObject sound_manager2 = GameObject.Find ("forSound");
		BGSound sound = sound_manager2.GetComponent<BGSound> ();
		Sound = sound;
	}
	/// <summary>
	/// If no AI_R object is found, the previous renderer is kept.
	/// </summary>
	IEnumerator FindAi()
	{
		while (true) {
			yield return new WaitForSeconds (0.3f);
			GameObject GO;
			GO = GameObject.FindWithTag ("AI_R");
			if (GO)
				bodyRenderer =GO.GetComponent<MeshRenderer> ();
		}
		}

	void Update ()
	{
		// While the fire button is held, a volley goes out every FireRate seconds.
		if (FireC && nxt <= Time.time)
		{
			// With FireRate 0.1, a volley at Time.time 2.00 sets nxt to 2.10. The check runs once
			// per frame, so frames longer than FireRate limit fire to one volley per frame.
			nxt = Time.time + FireRate;
			Fire_Bullet ();
		}

		// isVisible is true while a camera renders the mesh, so a target exists only while the AI
		// object is being rendered.
		if (bodyRenderer && bodyRenderer.isVisible) {
		
			Shoot_Target = bodyRenderer.gameObject;

		}
		else {
			Shoot_Target = null;
		}
	
	}

	/// <summary>
	/// Each gun end gets its own muzzle flash, bullet and gun sound. A bullet without a Rigidbody
	/// gets no force and no timed destroy.
	/// </summary>
	public void Fire_Bullet()
	{
		for (int i = 0; i < GunEnd_position.Length; i++)
		{		
			GameObject Muzzles = Instantiate(Muzzle,GunEnd_position[i].position, GunEnd_position[i].rotation) as GameObject;
			Transform Bullet = Instantiate(Missile, GunEnd_position[i].position, GunEnd_position[i].rotation) as Transform;
			Sound.Fire_Gun ();

			if (Bullet.GetComponent<Rigidbody>())
			{
				Bullet.GetComponent<Rigidbody> ().AddForce (GunEnd_position [i].forward * ForceShoot);
				Destroy (Bullet.gameObject, 2f);
			}

			if (Muzzles)
			{
				Destroy (Muzzles, MuzzleLifeTime);
			}		
		}
	}

	public void Fire_On()
	{
		FireC = true;
	}
	public void Fire_OFF()
	{
		FireC = false;
	}

	public void Fire_Missile()
	{
		for (int i = 0; i < Missile_End_Position.Length; i++)
			{
				GameObject Muzzles = Instantiate(Missile_Muzzle, Missile_End_Position[i].position, Missile_End_Position[i].rotation) as GameObject;
				Sound.missile_Fire_Sound();

			if(Muzzles){
				Destroy (Muzzles, MuzzleLifeTime);
			}
			}
		// Target_AI is set on the Missile_Object prefab before each Instantiate, so each missile
		// is created from a prefab holding the current target.
		if(Shoot_Target != null){
		for (int i = 0; i < Missile_End_Position.Length; i++)
		{
				Missile_Object.GetComponent<MissileShoot>().Target_AI = Shoot_Target;		
				Transform MissileShoot = Instantiate(Missile_Object, Missile_End_Position[i].position, Missile_End_Position[i].rotation) as Transform;
		}
		}
		else{
			// With no target, the prefab's target is cleared and each missile gets a Rigidbody
			// with continuous collision, pushed along its spawn point's forward direction.
			for (int i = 0; i < Missile_End_Position.Length; i++)
			{
				Missile_Object.GetComponent<MissileShoot>().Target_AI = null;					
				Transform MissileShoot = Instantiate(Missile_Object, Missile_End_Position[i].position, Missile_End_Position[i].rotation) as Transform;
				MissileShoot.gameObject.AddComponent<Rigidbody> ();
				if (MissileShoot.GetComponent<Rigidbody> ()) {
					MissileShoot.GetComponent<Rigidbody> ().collisionDetectionMode = CollisionDetectionMode.Continuous;
					MissileShoot.GetComponent<Rigidbody> ().AddForce (Missile_End_Position[i].forward * Missile_Shoot);
				}
			}
		}
	}
	public void Missile_Fire()
	{
		// For example, a launch at Time.time 5.0 sets Next to 6.3, and presses before then are
		// ignored.
		if (Next <= Time.time) {
			Next = Time.time + 1.3f;
			Fire_Missile ();
		}
	}
}
