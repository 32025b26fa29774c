/*
 * Loading screen that starts loading the scene chosen by PlayerPrefs "Scene" without activating
 * it, counts a percentage label from 1 to 100, and then lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	private AsyncOperation ASY;
	private float COUNTER;
	public Text countertxt;


	void Start ()
	{


        // Restores timeScale, since game over sets it to 0 and WaitForSeconds uses scaled time.
        Time.timeScale = 1;

        GameObject ADS = GameObject.Find("Add");
        GoogleMobileAdsDemoScript Ad = ADS.GetComponent<GoogleMobileAdsDemoScript>();
        Ad.HideBannerAds();

        GameObject Add = GameObject.Find("Add");
        GoogleMobileAdsDemoScript gm = Add.GetComponent<GoogleMobileAdsDemoScript>();


        // Only Scene values 1 and 2 start a load; any other value leaves ASY null, and the
        // coroutine throws at 100.
        if (PlayerPrefs.GetInt("Scene") == 1)
		{
			ASY	= Application.LoadLevelAsync("Main");
			ASY.allowSceneActivation = false;
		}
        else if(PlayerPrefs.GetInt("Scene") == 2)
		{
			ASY	= Application.LoadLevelAsync("Play_Area2");
			ASY.allowSceneActivation = false;
		}
			
		StartCoroutine ("StartCounter");
	}

	IEnumerator StartCounter()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.1f);
			// One step per 0.1 s, so the label takes at least 10 s to reach 100, whatever the real
			// load progress.
			COUNTER++;
			countertxt.text =string.Empty + COUNTER +"%";
			if(COUNTER >=100)
			{
				StopCoroutine("StartCounter");
				ASY.allowSceneActivation = true;
			}
		}
	}
}
