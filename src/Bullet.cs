/*
 * A short-lived projectile that removes itself two seconds after Start, or on its first collision.
 * On collision it leaves a brief impact effect chosen by the tag of the collider it hit.
 */
using UnityEngine;
using PathologicalGames;

public class Bullet : MonoBehaviour {

	public GameObject Water;
	public GameObject Rock;
	public GameObject Meatal;
    
	void Start () {
		Invoke("Destroy_Bullet", 2f);

	}

	void OnEnable()
	{
	}
	
	void OnDisable()
	{
	}
	
	void Update () {
	
	}
	
	void despwan_Bullet () {
		PoolManager.Pools["fly"].Despawn(transform) ;
	}
	void OnCollisionEnter(Collision collision) {
		
		// Road, CITY and Untagged hits spawn Rock, while AICar, Meatal and UserCar hits spawn
		// Meatal. Each effect is placed at the first contact point and rotated so its up axis
		// follows the surface normal.
		if(collision.collider.tag =="Road" || collision.collider.tag =="CITY")
		{
			ContactPoint contact = collision.contacts[0];
			ContactPoint contact2 = collision.contacts [0];
			
			Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact2.normal);
			Vector3 position =contact2.point;
			GameObject hole4 = Instantiate (Rock, position, rotation) as GameObject;
			Destroy (gameObject);
			Destroy (hole4,1.5f);
		}
		else if(collision.collider.tag =="AICar" || collision.collider.tag =="Meatal" || collision.collider.tag=="UserCar")
		{

			ContactPoint contact = collision.contacts[0];
			ContactPoint contact2 = collision.contacts [0];
			
			Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact2.normal);
			Vector3 position =contact2.point;
			GameObject hole4 = Instantiate (Meatal, position, rotation) as GameObject;
			Destroy (gameObject);
			Destroy (hole4,1.2f);
		}
		else if(collision.collider.tag =="Untagged")
		{
				ContactPoint contact = collision.contacts[0];
				ContactPoint contact2 = collision.contacts [0];
				
				Quaternion rotation = Quaternion.FromToRotation (Vector3.up, contact2.normal);
				Vector3 position =contact2.point;
				Destroy (gameObject);
			// Instantiating after Destroy still works because Destroy only takes effect at the end
			// of the frame.
			GameObject hole4 = Instantiate (Rock, position, rotation) as GameObject;
			Destroy(hole4,1.5f);
				
		}
		else{
			
			// Any other tag removes the bullet without spawning an effect.
			Destroy(gameObject);
		}
		
	}
	

	public void Destroy_Bullet()
	{
		Destroy (gameObject);
	}
}
