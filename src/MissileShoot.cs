using UnityEngine;

/// <summary>
/// A missile fired by weapons. With a Target_AI it flies itself to the target; without one the
/// Rigidbody that weapons adds carries it. It explodes on its first collision, or on reaching its
/// target.
/// </summary>
public class MissileShoot : MonoBehaviour {

	public GameObject Target_AI;
	public float speed = 40f;
	public GameObject Explosion;
	private bool exploded = false;

	void Start () {
		// Lifetime cap for missiles that hit nothing.
		Invoke("Destroy_Missile", 5f);
	}

	void Update () {
		if (Target_AI) {
			// Facing the target first makes the local forward step fly straight at it.
			transform.LookAt (Target_AI.transform);
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
			if (Vector3.Distance (transform.position, Target_AI.transform.position) <= speed * Time.deltaTime) {
				Explode ();
			}
		}
	}

	void OnCollisionEnter(Collision collision) {
		Explode ();
	}

	void Explode()
	{
		if (exploded) {
			return;
		}
		exploded = true;
		Instantiate (Explosion, transform.position, transform.rotation);
		GameObject SoundForg = GameObject.Find ("forSound");
		if (SoundForg) {
			BGSound sab = SoundForg.GetComponent<BGSound> ();
			if (sab) {
				sab.Expode ();
			}
		}
		Destroy (gameObject);
	}

	public void Destroy_Missile()
	{
		Destroy (gameObject);
	}
}
