/*
 * Runs the in-game HUD of a driving scene: it counts down a fuel timer, turns UI button presses
 * into calls on the player's car, and switches panels, sound and ads. Start resets the saved
 * toggle keys, hides the overlays, applies the sound setting, shows the banner, starts the GoTimer
 * countdown and picks the control scheme. When the count reaches zero, GoTimer freezes time and
 * shows the low-fuel alert. DoubleFuel or ReFuel then records a refuel kind and checks
 * connectivity, and on success resumes time and restarts the countdown. The set and gear flags and
 * the buttons' interactable states are shared by the panels, pause and the booster, and state for
 * other scripts passes through PlayerPrefs keys.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class playarea : MonoBehaviour
{ 
	public Canvas Setting , Gearing , pause , GameOverCanvas;
	public RawImage AbsON , TcON , Rear , Auto;
	public Texture abs1 , abs2 , tc1 , tc2 , rear1  , FXF , Front , auto1 , none , offroad;
	/// <summary>
	/// True while the matching panel is closed. SettingClick and GearingClick flip them, and
	/// BoosterStart reads them to decide whether the other panel's button may be unlocked.
	/// </summary>
	private bool set , gear ;
	public Animation settin12 , gearing12 ;
	public Button pause123 , gas123 , brack123 , setting123 , gearing123;


	public RawImage SironImg;
	public Texture[] SironT ;
	public RawImage BoosterImg;
	public Button BoosterB;
	public Texture[] BoosterT;

	public Text Timer;

	/// <summary>
	/// Remaining fuel time in seconds. GoTimer lowers it once per scaled second and Update shows it
	/// as minutes and seconds.
	/// </summary>
	public int TimeS ;
	/// <summary>
	/// Starting value of TimeS, kept so Refuel_Add can refill to it or to twice it.
	/// </summary>
	int temptime ;
	public Canvas LowFuelAlert;

	public GameObject Joystick;

	public Canvas NoInternetAlert;

	public RawImage steer;

	public RawImage left, right;
	/// <summary>
	/// Filled in Start from the CamHandle on this object, replacing any value set in the Inspector.
	/// </summary>
	public GameObject Player  ;

	void Start ()
	{
		NoInternetAlert.enabled =  false;
		Player = gameObject.GetComponent<CamHandle> ().PlayerF;
		// Captured before the countdown begins, so the refill amount is the full starting time.
		temptime = TimeS ;

		// Each toggle key is reset to its first state, so ABSClick, TCClick, RearClick and
		// AutoClick start their cycles from there on every scene load.
		PlayerPrefs.SetInt ("auto0",0);
		PlayerPrefs.SetInt ("tc0",0);
		PlayerPrefs.SetInt ("abs1",0);
		PlayerPrefs.SetInt ("rear0",0);
		PlayerPrefs.SetInt("plane", 0);

		// Both panels start closed.
		set = true;
		gear = true;
		pause.enabled = false;
		LowFuelAlert.enabled = false;
		GameOverCanvas.enabled = false;
		VolumeONOFF ();

		// The ad manager is looked up by object name. If the object or its component is absent, no
		// banner is requested.
		GameObject ADS_manager = GameObject.Find ("Add");
		if (ADS_manager) {
			GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
			if (ADS) {
				ADS.ShowBannerAds();
			}
		}

		StartCoroutine ("GoTimer");
		ChooseControl ();
	}

	/// <summary>
	/// Reads the saved scheme. 1 shows the left and right buttons, 2 hides every steering control,
	/// 3 shows the joystick, and 4 shows the wheel and enables SteeringWheel. Any other value,
	/// including 0 when the key was never saved, leaves the controls as they are in the scene.
	/// </summary>
	public void ChooseControl()
	{
		int keyboardM = PlayerPrefs.GetInt ("Input_Controllers");

		if (keyboardM == 1) {
			steer.enabled = false;			/// Steer

			left.enabled = true;			///Keyboard
			right.enabled = true;

			Joystick.SetActive (false);
			GetComponent<SteeringWheel> ().enabled = false;
		} 


		else if (keyboardM == 2) {
			
			steer.enabled = false;			/// Steer

			left.enabled = false;			///Keyboard
			right.enabled = false;

			Joystick.SetActive (false);
			GetComponent<SteeringWheel> ().enabled = false;
		} 

		else if (keyboardM == 3) {
			steer.enabled = false;			/// Steer

			left.enabled = false;			///Keyboard
			right.enabled = false;

			Joystick.SetActive (true);
			GetComponent<SteeringWheel> ().enabled = false;
			// The joystick is then toggled off and back on by joystrickdelay.
			StartCoroutine ("joystrickdelay");
		} 

		else if (keyboardM == 4) {
			steer.enabled = true;			/// Steer

			left.enabled = false;			///Keyboard
			right.enabled = false;

			Joystick.SetActive (false);
			GetComponent<SteeringWheel> ().enabled = true;
		} 


	}



	/// <summary>
	/// Deactivates the joystick and reactivates it after a 0.01 second scaled wait. If
	/// Time.timeScale is 0, the second step waits until time runs again.
	/// </summary>
	IEnumerator joystrickdelay()
	{
		Joystick.SetActive (false);
		yield return new WaitForSeconds (0.01f);

		Joystick.SetActive (true);
		StopCoroutine ("joystrickdelay");
	}


	/// <summary>
	/// WaitForSeconds uses scaled time, so the countdown stops while Time.timeScale is 0, for
	/// example when paused. The count stops at zero, so a refuel that brings no fuel shows the alert
	/// again at the next tick.
	/// </summary>
	IEnumerator GoTimer()
	{
		while (true) {  
			yield return new WaitForSeconds (1f);
			TimeS = Mathf.Max (TimeS - 1, 0);

			if (TimeS == 0) {
				StopCoroutine ("GoTimer");
				LowFuelAlert.enabled = true;	
				Time.timeScale = 0;
			}
		} 
	
	}

	/// <summary>
	/// With soundImage not equal to 1, it plays the play-area sound and the engine sound; with 1,
	/// it stops both. In both cases the background sound is stopped and the siren is started. If
	/// the forSound object or its BGSound is missing, nothing happens.
	/// </summary>
	void VolumeONOFF()
	{
		int on_off =  PlayerPrefs.GetInt ("soundImage");

		if (on_off != 1) {
			GameObject sound_manager2 = GameObject.Find ("forSound");

			if (sound_manager2) {
				BGSound sound = sound_manager2.GetComponent<BGSound> ();
				if (sound) {
					sound.bgStop ();
					sound.PlayAreaPlay ();
					sound.StartCarEngineSound();
					sound.SironPlay ();
				}
			}

		} else {
			GameObject sound_manager2 = GameObject.Find ("forSound");

			if (sound_manager2)
			{
				BGSound sound = sound_manager2.GetComponent<BGSound> ();
				if (sound)
				{
					sound.bgStop ();
					sound.PlayAreaStop ();
					sound.SironPlay ();
					sound.StopCarEngineSound ();
				}
			}

		}
	}
	/// <summary>
	/// Rebuilds the timer text every frame. For example, TimeS 125 gives 2 and 5, shown as 02:05.
	/// Minutes above 99 print in full, so 6000 shows as 100:00.
	/// </summary>
	void Update ()
	{
		int time = TimeS / 60 ;
		int second = TimeS % 60 ;

		Timer.text = time.ToString ("00")+":"+second.ToString("00");
	}

	/// <summary>
	/// Plays the button effect unless the sound2 key is 1.
	/// </summary>
	void ClickSound()
	{
		int onoff = PlayerPrefs.GetInt ("sound2");
		if (onoff != 1) {
			
			GameObject sound_manager2 = GameObject.Find ("forSound");

			if (sound_manager2) {
				BGSound sound = sound_manager2.GetComponent<BGSound> ();
				if (sound) {
					sound.BTEffect ();
				}
			}

		}
	}


	/// <summary>
	/// Stores Refuel 2, which Refuel_Add reads as twice the starting time. StartCoroutine runs the
	/// check only up to its first yield, so this key is written before the connection result
	/// arrives.
	/// </summary>
	public void DoubleFuel()
	{
		ClickSound ();
		LowFuelAlert.enabled = false;

		StartCoroutine("checkInternetConnection");
		PlayerPrefs.SetInt ("Refuel", 2);
	}

	/// <summary>
	/// Requests a page to test connectivity. On success it resumes time, restarts the countdown,
	/// writes the Refual key and calls Show_R on the ad manager. On failure it shows
	/// NoInternetAlert and leaves Time.timeScale as it was, so a game frozen by the fuel alert
	/// stays frozen.
	/// </summary>
	IEnumerator checkInternetConnection()
	{
		WWW www = new WWW ("http://google.com");
		yield return www;
		if (www.error == null) {
			Time.timeScale = 1;
			// GoTimer called StopCoroutine on itself when it reached zero, so it is started again
			// here.
			StartCoroutine ("GoTimer");
			GameObject ADS_manager = GameObject.Find ("Add");
			if (ADS_manager) {
				GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
				if (ADS) {
					PlayerPrefs.SetInt ("Refual", 1);
					ADS.Show_R ();
				}
			}
		} else {
			NoInternetAlert.enabled = true;
		}
		www.Dispose ();
		StopCoroutine ("checkInternetConnection");
	}


	/// <summary>
	/// Refills from the key written by DoubleFuel or ReFuel. With a starting time of 120, Refuel 2
	/// sets TimeS to 240 and Refuel 1 sets it to 120. Any other value leaves TimeS unchanged.
	/// </summary>
	public void Refuel_Add()
	{
		if (PlayerPrefs.GetInt ("Refuel") == 2) {
			TimeS = temptime * 2;
		} else if (PlayerPrefs.GetInt ("Refuel") == 1) {
			TimeS = temptime;
		}
	}

	/// <summary>
	/// The driving and firing handlers below all index CamHandle.instance.UserCar with the saved
	/// UserCar key and forward to that car's DriveMe, so the key must be a valid index into that
	/// array.
	/// </summary>
	public void Liver_Up()
	{
		CamHandle.instance.UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().LiverUp ();
	}

	public void Liver_Down()
	{
		CamHandle.instance.UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().LiverDown ();
	}


	public void Braek_UP()
	{
		CamHandle.instance.UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().BreakUp ();
	}


	public void Break_Down()
	{
		CamHandle.instance.UserCar[PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().BreakDown ();
	}


	public void Fire_Button()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().Fire.Fire_On ();
	}

	public void Fire_Off()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().Fire.Fire_OFF ();
	}


	public void Fire_Missile()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().Fire.Missile_Fire ();
	}


	public void Left_Down_Click()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().touchDownLeft ();
	}

	public void left_Up_click()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().touchUpLeft ();
	}

	public void Right_Down_Click()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().touchDownRight ();
	}
	public void Right_Up_click()
	{
		CamHandle.instance.UserCar [PlayerPrefs.GetInt ("UserCar")].GetComponent<DriveMe> ().touchUpRight ();
	}


	/// <summary>
	/// Works like DoubleFuel but stores Refuel 1, a refill to the starting time, and runs
	/// checkInternetConnection123, which performs the same check.
	/// </summary>
	public void ReFuel()
	{
		ClickSound ();
		LowFuelAlert.enabled = false;
		StartCoroutine("checkInternetConnection123");
		PlayerPrefs.SetInt ("Refuel", 1);
	}

	IEnumerator checkInternetConnection123()
	{
		WWW www = new WWW ("http://google.com");
		yield return www;
		if (www.error == null) {
			Time.timeScale = 1;
			StartCoroutine ("GoTimer");
			GameObject ADS_manager = GameObject.Find ("Add");
			if (ADS_manager) {
				GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
				if (ADS) {
					PlayerPrefs.SetInt ("Refual", 1);
					ADS.Show_R ();
				}
			}
		} else {
			NoInternetAlert.enabled = true;
		}
		www.Dispose ();
		StopCoroutine ("checkInternetConnection");
	}

	/// <summary>
	/// Sets Home to 1 and restores normal time before leaving. It then asks the ad manager for a
	/// banner and Show_I, and loads Splash.
	/// </summary>
	public void OkClick()
	{
		ClickSound ();
		PlayerPrefs.SetInt ("Home", 1);
		Time.timeScale = 1;
		GameObject ADS_manager = GameObject.Find ("Add");
		if (ADS_manager) {
			GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
			if (ADS) {
				ADS.ShowBannerAds();
				ADS.Show_I ();
			}
		}
		Application.LoadLevel ("Splash");
	}

	public void MoreGame()
	{
		ClickSound ();
		GameObject ADS_manager = GameObject.Find ("Add");
		if (ADS_manager) {
			GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
			if (ADS) {
				ADS.MoreGames ();
			}
		}
	}

	public void RateUS()
	{
		ClickSound ();
		GameObject ADS_manager = GameObject.Find ("Add");
		if (ADS_manager) {
			GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
			if (ADS) {
				ADS.RateUs ();
			}
		}
	}
	/// <summary>
	/// The current texture serves as the state. SironT[0] means the siren is playing, so a click
	/// shows SironT[1] and stops it. Any other texture switches back to SironT[0] and plays it.
	/// </summary>
	public void SironClick()
	{
		ClickSound ();
		if (SironImg.texture == SironT [0]) {
			SironImg.texture = SironT [1];

			GameObject sound_manager2 = GameObject.Find ("forSound");
			if (sound_manager2) {
				BGSound sound = sound_manager2.GetComponent<BGSound> ();
				if (sound) {
					sound.SironStop ();
				}
			}

		} else {
			SironImg.texture = SironT [0];
			GameObject sound_manager2 = GameObject.Find ("forSound");
			if (sound_manager2) {
				BGSound sound = sound_manager2.GetComponent<BGSound> ();
				if (sound) {
					sound.SironPlay();
				}
			}
		}
	}

	/// <summary>
	/// Acts only while the image shows BoosterT[0]. The booster button is then made
	/// non-interactable, so a second boost cannot start before BoosterStart restores it.
	/// </summary>
	public void BoosterClick()
	{
		ClickSound ();
		if (BoosterImg.texture == BoosterT [0]) {
			BoosterImg.texture = BoosterT [1];
			BoosterB.interactable = false;
			GameObject Cars2 ;
			// The car is found by the UserCar tag here, not through the saved index used by the
			// driving buttons.
			Cars2 = GameObject.FindWithTag ("UserCar");
			var DM = Cars2.GetComponent<DriveMe> ();
			DM.booster = true;
			// Gas, brake, settings and gearing are locked for the whole boost and unlocked by
			// BoosterStart, which keeps the other panel's button locked while a panel is open.
			gas123.interactable = false;
			brack123.interactable = false;
			setting123.interactable = false;
			gearing123.interactable = false;
			StartCoroutine ("BoosterStart");
		} 
	}

	/// <summary>
	/// After 10 scaled seconds, or longer if the game is paused, it ends the boost and re-enables
	/// the locked buttons.
	/// </summary>
	IEnumerator BoosterStart()
	{
		yield return new WaitForSeconds (10f);
		BoosterImg.texture = BoosterT [0];
		BoosterB.interactable = true;
		GameObject go;
		go = GameObject.FindWithTag ("UserCar");
		var DM = go.GetComponent<DriveMe> ();
		DM.booster = false;
		gas123.interactable = true;
		brack123.interactable = true;
		setting123.interactable = gear;
		gearing123.interactable = set;
		StopCoroutine ("BoosterStart");
	}

	/// <summary>
	/// Toggles the settings panel using set. Opening it hides the gearing canvas first and locks
	/// the pause and gearing buttons; closing it unlocks them.
	/// </summary>
	public void SettingClick()
	{
		Gearing.enabled = false;
		ClickSound ();
		if (set) {
			Setting.enabled = true;
			settin12.Play ();
			pause123.interactable = false;
			gearing123.interactable = false;
			set = false;
		} 
		else  {
			Setting.enabled = false;
			pause123.interactable = true;
			gearing123.interactable = true;
			set = true;
		}
	}
	/// <summary>
	/// Mirrors SettingClick for the gearing panel, using gear and hiding the settings canvas first.
	/// </summary>
	public void GearingClick()
	{
		Setting.enabled = false;
		ClickSound ();
		if (gear) {
			Gearing.enabled = true;
			gearing12.Play ();
			pause123.interactable = false;
			setting123.interactable = false;
			gear = false;
		} 
		else  {
			Gearing.enabled = false;
			pause123.interactable = true;
			setting123.interactable = true;
			gear = true;
		}
	}
	/// <summary>
	/// Flips abs1 between 0 and 1, setting brake torque to 1500 when on and 1000 when off. A stored
	/// value other than 0 or 1 makes the click only play the sound.
	/// </summary>
	public void ABSClick()
	{
		GameObject Cars2 ;
		Cars2 = GameObject.FindWithTag ("UserCar");
		var DM = Cars2.GetComponent<DriveMe> ();
		ClickSound ();
		int abs = PlayerPrefs.GetInt ("abs1");
		if (abs == 0) {
			AbsON.texture = abs2;
			PlayerPrefs.SetInt ("abs1", 1);
			DM.brakeTorque = 1500;
		} 
		else if (abs == 1) {
			AbsON.texture = abs1;
			PlayerPrefs.SetInt ("abs1",0);
			DM.brakeTorque = 1000;
		}
	}
	/// <summary>
	/// With tc0 at 0, a click turns it on and sets top speed to 70. Any other value turns it off
	/// and restores 100.
	/// </summary>
	public void TCClick()
	{
		GameObject Cars2 ;
		Cars2 = GameObject.FindWithTag ("UserCar");
		var DM = Cars2.GetComponent<DriveMe> ();
		ClickSound ();
		int tc = PlayerPrefs.GetInt ("tc0");
		if (tc == 0) {
			TcON.texture = tc2;
			PlayerPrefs.SetInt ("tc0",1);
			DM.topSpeed = 70;
		} 
		else  {
			TcON.texture = tc1;
			PlayerPrefs.SetInt ("tc0",0);
			DM.topSpeed = 100;
		}
	}
	/// <summary>
	/// Cycles rear0 from 0 to 1 to 2 and back to 0, showing FXF, Front and rear1 in turn. Values
	/// outside 0 to 2 leave it unchanged.
	/// </summary>
	public void RearClick()
	{
		ClickSound ();
		int rear = PlayerPrefs.GetInt ("rear0");
		if (rear == 0) {
			Rear.texture = FXF;
			PlayerPrefs.SetInt ("rear0",1);
		} 
		else if (rear == 1) {
			Rear.texture = Front;
			PlayerPrefs.SetInt ("rear0",2);
		}
		else if (rear == 2) {
			Rear.texture = rear1;
			PlayerPrefs.SetInt ("rear0",0);
		}
	}
	/// <summary>
	/// Cycles auto0 through 0, 1 and 2, and also writes rear0: 1 for the offroad step and 0
	/// otherwise. The Rear image is not updated here, so it keeps its last texture until RearClick
	/// runs.
	/// </summary>
	public void AutoClick()
	{
		ClickSound ();
		int autoMode = PlayerPrefs.GetInt ("auto0");
		if (autoMode == 0) {
			Auto.texture = offroad;
			PlayerPrefs.SetInt ("auto0",1);
			PlayerPrefs.SetInt ("rear0",1);
		} 
		else if (autoMode == 1) {
			Auto.texture = none;
			PlayerPrefs.SetInt ("auto0",2);
			PlayerPrefs.SetInt ("rear0",0);
		}
		else if (autoMode == 2) {
			Auto.texture = auto1;
			PlayerPrefs.SetInt ("auto0",0);
			PlayerPrefs.SetInt ("rear0",0);
		}
	}
	/// <summary>
	/// Resets time first so the reloaded scene runs. The Scene key picks Main for 1 and Play_Area2
	/// for 2; any other value loads nothing.
	/// </summary>
	public void RestartClick()
	{
		Time.timeScale=1;
		if (PlayerPrefs.GetInt ("Scene") == 1) {
			Application.LoadLevel ("Main");
		} 
		else if (PlayerPrefs.GetInt ("Scene") == 2) {
			Application.LoadLevel ("Play_Area2");
		}
	}
	public void Reset123Car()
	{
		ClickSound ();
		GameObject Cars2 ;
		Cars2 = GameObject.FindWithTag ("UserCar");
		var DM = Cars2.GetComponent<DriveMe> ();
		DM.ResetCar ();
	}
	/// <summary>
	/// Loads the same scenes as RestartClick but does not reset Time.timeScale.
	/// </summary>
	public void CancleClick()
	{
		if (PlayerPrefs.GetInt ("Scene") == 1) {
			Application.LoadLevel ("Main");
		} 
		else if (PlayerPrefs.GetInt ("Scene") == 2) {
			Application.LoadLevel ("Play_Area2");
		}
	}
	public void RepairClick()
	{
		ClickSound ();
		GameObject Cars2 ;
		Cars2 = GameObject.FindWithTag ("UserCar");
		var DM = Cars2.GetComponent<CarDamage2> ();
		DM.RepairCAR ();
	}
	public void PlaneClick()
	{
		ClickSound ();
		GameObject Cars2 ;
		Cars2 = GameObject.FindWithTag ("UserCar");
		var DM = Cars2.GetComponent<DriveMe> ();
		DM.PlaneTakeClick ();
	}	
	/// <summary>
	/// Shows or hides only the button images, based on DriveMe.IsFlyCar. Their interactable state
	/// is unchanged.
	/// </summary>
	public void SettingGearDisable()
	{
		if (DriveMe.IsFlyCar) {
			setting123.image.enabled = false;
			gearing123.image.enabled = false;
		}  
		else {
			setting123.image.enabled = true;
			gearing123.image.enabled = true;
		}
	}
	/// <summary>
	/// Freezing time also holds GoTimer and any BoosterStart wait until ResumeClick sets the scale
	/// back to 1.
	/// </summary>
	public void PauseClick()
	{
		ClickSound ();
		Time.timeScale = 0;
		pause.enabled = true;
	}
	/// <summary>
	/// Works like OkClick but does not write the Home key.
	/// </summary>
	public void HomeClick()
	{
		ClickSound ();
		Time.timeScale = 1;
		GameObject ADS_manager = GameObject.Find ("Add");
		if (ADS_manager) {
			GoogleMobileAdsDemoScript ADS = ADS_manager.GetComponent<GoogleMobileAdsDemoScript> ();
			if (ADS) {
				ADS.ShowBannerAds();
				ADS.Show_I ();
			}
		}
		Application.LoadLevel ("Splash");
	}

	public void ResumeClick()
	{
		ClickSound ();
		Time.timeScale = 1;
		pause.enabled = false;
	}
}
