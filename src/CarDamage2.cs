/*
 * Undoes damage on this object: it replays the Take 001 animation forward at normal speed and
 * reactivates every Wings object. It then resets the DriveMe fan flags, zeroes Check on each child
 * Fan and refreshes the plane image.
 */
using UnityEngine;

public class CarDamage2 : MonoBehaviour {

	public GameObject[] Wings;
		public void RepairCAR()
	{
		GetComponent<Animation> ()["Take 001"].speed = 1f;
		GetComponent<Animation> ().Play ("Take 001");
		foreach(GameObject item in Wings)
		{
			item.SetActive(true);
		}
		GetComponent<DriveMe> ().IsMainFan = false;
        GetComponent<DriveMe>().IsFan = true ;

        Fan[] MyFans = GetComponentsInChildren<Fan>();


        foreach (Fan Fin in MyFans)
        {
            Fin.Check = 0;
        }
        GetComponent<DriveMe>().ResetPlaneImage();

	}
}
