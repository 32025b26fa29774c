/*
 * On spawn, pushes every Rigidbody found within radius away from this point with an upward
 * modifier of 3, then destroys its own object after 2 s.
 */
using UnityEngine;

public class Expoed_Car : MonoBehaviour {

	// Use this for initialization
	public float radius = 30.0f;
	public float power = 100.0f;
	void Start () {

		Vector3 explosionPos = transform.position;
		// Colliders without a Rigidbody are skipped; a body with several colliders in range is
		// pushed once per collider.
		Collider[] colliders = Physics.OverlapSphere(explosionPos, radius);
		foreach (Collider hit in colliders) {
			Rigidbody rb = hit.GetComponent<Rigidbody>();
			
			if (rb != null)
                
				rb.AddExplosionForce(power, explosionPos, radius, 3.0f);
		}

		Destroy (this.gameObject, 2f);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
