// Stand-in for the ad script and the ad network behind it, which are not rebuilt: nothing is shown
// and no address is opened. Each call writes one log line; the rewarded video counts as watched
// to its end, so its reward refills the fuel.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public bool bannerShown;

	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}

	public void ShowBannerAds()
	{
		Debug.Log("Ad: banner shown");
		bannerShown = true;
	}

	public void HideBannerAds()
	{
		Debug.Log("Ad: banner hidden");
		bannerShown = false;
	}

	public void Show_I()
	{
		Debug.Log("Ad: interstitial");
	}

	/// <summary>
	/// The reward is owed while "Refual" is 1: it is paid once, to the playarea on the MainCamera.
	/// </summary>
	public void Show_R()
	{
		Debug.Log("Ad: rewarded video");
		if (PlayerPrefs.GetInt("Refual") == 1)
		{
			PlayerPrefs.SetInt("Refual", 0);
			GameObject.FindWithTag("MainCamera").GetComponent<playarea>().Refuel_Add();
		}
	}

	public void MoreGames()
	{
		Debug.Log("Ad: more games");
	}

	public void RateUs()
	{
		Debug.Log("Ad: rate us");
	}
}
