using UnityEngine;

public class LookPlayer : MonoBehaviour {

	// Use this for initialization
    public Transform Target_Player;
	public bool look = false;
	void Start () {
        // The UserCar preference indexes CamHandle.UserCar, so a CamHandle must exist in the
        // scene.
        Target_Player = FindObjectOfType<CamHandle>().UserCar[PlayerPrefs.GetInt("UserCar")].transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (look)
        {
            transform.LookAt(Target_Player);
        }
	}
}
