/*
 * A breakable fan part: the first ItsMe call marks the owning DriveMe as main-fan if Imain is 1,
 * spawns the Wings prefab for 5 s, then hides itself.
 */
using UnityEngine;

public class Fan : MonoBehaviour {

	public DriveMe DM;
	public int Imain = 0;
	public int Check = 0;
	public GameObject Wings;

	public void ItsMe()
	{
		// Check makes the break one-shot, so repeat hits do nothing.
		if (Check == 0) {
			Check = 1;
			if (Imain == 1) {
				DM.IsMainFan = true;
			}


			GameObject awsd;
			awsd = Instantiate (Wings, transform.position, transform.rotation) as GameObject;

			Destroy (awsd, 5f);
			gameObject.SetActive (false);

		}
	}

}
