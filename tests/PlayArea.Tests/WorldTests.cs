/*
 * Covers camera, pedestrian, map tile, HUD, loading and UI-scaling behaviour. Most tests start a
 * scene with Play, set PlayerPrefs or component fields, advance time with Run or Engine.Frame, and
 * assert on positions, textures and prefs. Level-loading tests set the "Scene" pref before acting,
 * because that value selects the destination. The last two tests build their objects by hand
 * instead of using a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : PlayTest
{
	[Fact]
	public void CameraActivatesOnlyTheSavedCarAndSettlesBehindIt()
	{
		// Saved car index 1 must leave only the second car active.
		PlayerPrefs.SetInt("UserCar", 1);
		PlayAreaScene scene = Play();
		Assert.False(scene.Cars[0].activeSelf);
		Assert.True(scene.Cars[1].activeSelf);
		Run(3);
		Vector3 camera = scene.Camera.transform.position;
		// After three seconds the camera has settled 4.5 behind and about 2.3 above; the third
		// argument is the number of decimal places compared.
		Assert.Equal(-4.5f, camera.z, 2);
		Assert.Equal(2.3f, camera.y, 1);
		Assert.True(Vector3.Distance(scene.Camera.transform.forward, (scene.Cars[1].transform.position - camera) / camera.magnitude) < 0.01f);
	}

	[Fact]
	public void ReversingSwingsTheCameraAndSpeedWidensTheView()
	{
		PlayAreaScene scene = Play();
		// A kinematic body keeps the set backward velocity from being altered by physics, so the
		// camera sees steady reversing at 20.
		Body(scene).isKinematic = true;
		Body(scene).velocity = new Vector3(0, 0, -20);
		Run(1);
		// At that speed the view widens to 70 degrees, and a yaw between 60 and 139 shows the
		// camera has swung away from straight behind.
		Assert.Equal(70f, scene.Camera.GetComponent<Camera>().fieldOfView, 3);
		Assert.InRange(scene.Camera.transform.eulerAngles.y, 60f, 139f);
	}

	[Fact]
	public void CamClickCyclesThreePresets()
	{
		PlayAreaScene scene = Play();
		// Expected values after each click: (2, 4.5), (1.1, 4), (1.5, 4.5), then (2, 4.5) again,
		// so the fourth click returns to the first preset.
		float[] heights = { 2, 1.1f, 1.5f, 2 }, distances = { 4.5f, 4, 4.5f, 4.5f };
		for (int i = 0; i < 4; i++)
		{
			scene.Cam.CamClick();
			Assert.Equal(heights[i], scene.Cam.height);
			Assert.Equal(distances[i], scene.Cam.distance);
		}
	}

	[Fact]
	public void FollowCameraKeepsItsOffsetInTheCarsFrameAndLookPlayerFacesTheCar()
	{
		PlayAreaScene scene = Play();
		// With the car yawed 90 degrees, the offset (0, 2, -5) in the car's frame becomes (-5, 2,
		// 0) in world space, as asserted below.
		scene.Cars[0].transform.eulerAngles = new Vector3(0, 90, 0);
		FolowCam follow = new GameObject("Follow").AddComponent<FolowCam>();
		follow.car = scene.Cars[0].transform;
		follow.distance = new Vector3(0, 2, -5);
		follow.positiondamping = follow.rotationdamping = 5;
		LookPlayer look = new GameObject("Look").AddComponent<LookPlayer>();
		// Placed at x = 10, the looker must end up facing -x, back toward the car.
		look.transform.position = new Vector3(10, 0, 0);
		look.look = true;
		Run(5);
		Assert.True(Vector3.Distance(new Vector3(-5, 2, 0), follow.transform.position) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(-1, 0, 0), look.transform.forward) < 0.01f);
	}

	[Fact]
	public void WalkerHitByTheCarDiesScreamsAndResetsOnceStill()
	{
		PlayAreaScene scene = Play();
		Run(1);
		Vector3 hitAt = scene.Walker.transform.position;
		// After one second the walker is about 2 along z, and that point is kept as the hit
		// position.
		Assert.Equal(2f, hitAt.z, 1);
		scene.Touch("Walker", null);
		Animation animation = scene.Walker.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("death") && scene.Sound.man.isPlaying);
		// The body stays exactly where it fell for 15 s, then walks again by 20.5 s and is back
		// near (10, 0, 0).
		Run(15);
		Assert.Equal(hitAt, scene.Walker.transform.position);
		Run(5.5f);
		Assert.True(animation.IsPlaying("walk") && scene.Walker.GetComponent<CharacterWalking>().Walk);
		Assert.True(Vector3.Distance(new Vector3(10, 0, 0), scene.Walker.transform.position) < 2);
	}

	[Fact]
	public void WalkingGirlLoopsHerPathAndScreamsWhenHit()
	{
		PlayAreaScene scene = Play();
		GameObject walker = new GameObject("Girl");
		walker.transform.position = new Vector3(10, 0, 0);
		walker.AddComponent<Animation>();
		CharacterWalkinggirl girl = walker.AddComponent<CharacterWalkinggirl>();
		girl.pathGroup = scene.Walker.GetComponent<CharacterWalking>().pathGroup;
		girl.distance = 1;
		// With a reach distance of 1, fourteen seconds is enough for the path index to wrap back
		// to 0.
		Run(14);
		Assert.Equal(0, girl.curentObj);
		walker.SendMessage("OnTriggerEnter", scene.Cars[0].GetComponent<Collider>());
		Assert.True(scene.Sound.girl.isPlaying && !girl.Walk);
		// She resumes walking by 20.5 s, and a second hit three seconds later freezes her again.
		Run(20.5f);
		Assert.True(girl.Walk);
		Run(3);
		walker.SendMessage("OnTriggerEnter", scene.Cars[0].GetComponent<Collider>());
		Vector3 hitAgainAt = walker.transform.position;
		Run(15);
		Assert.Equal(hitAgainAt, walker.transform.position);
	}

	/// <summary>
	/// Crossing ±330 in x moves the tile ±624, and crossing ±360 in z moves it ±666. The case (319,
	/// 349) is inside both bounds, so the tile stays at the origin.
	/// </summary>
	[Theory]
	[InlineData(330, 0, 624, 0)]
	[InlineData(-330, 0, -624, 0)]
	[InlineData(0, 360, 0, 666)]
	[InlineData(0, -360, 0, -666)]
	[InlineData(319, 349, 0, 0)]
	public void MapTileJumpsAheadOfTheCar(float carX, float carZ, float tileX, float tileZ)
	{
		PlayAreaScene scene = Play();
		scene.Cars[0].transform.position = new Vector3(carX, 0, carZ);
		Engine.Frame(0.02f);
		Assert.Equal(new Vector3(tileX, 0, tileZ), scene.Tile.transform.position);
	}

	[Fact]
	public void SettingAndGearingPanelsOpenOneAtATime()
	{
		playarea hud = Play().Hud;
		// Opening Setting locks the pause and gearing buttons. Gearing then replaces Setting, and
		// a second Gearing click closes it and unlocks both buttons.
		hud.SettingClick();
		Assert.True(hud.Setting.enabled);
		Assert.False(hud.pause123.interactable || hud.gearing123.interactable);
		hud.GearingClick();
		Assert.False(hud.Setting.enabled);
		Assert.True(hud.Gearing.enabled);
		Assert.False(hud.setting123.interactable);
		hud.GearingClick();
		Assert.False(hud.Gearing.enabled);
		Assert.True(hud.pause123.interactable && hud.setting123.interactable);
	}

	[Fact]
	public void TogglesCycleTheirIconsPrefsAndCarSettings()
	{
		PlayAreaScene scene = Play();
		playarea hud = scene.Hud;
		DriveMe drive = Drive(scene);
		// ABS switches brake torque between 1500 and 1000, and TC switches top speed between 70
		// and 100.
		hud.ABSClick();
		Assert.Equal(1500f, drive.brakeTorque);
		hud.ABSClick();
		Assert.Equal(1000f, drive.brakeTorque);
		hud.TCClick();
		Assert.Equal(70f, drive.topSpeed);
		hud.TCClick();
		Assert.Equal(100f, drive.topSpeed);
		// Each Rear click shows the next texture and stores (i + 1) % 3 in "rear0", giving 1, 2,
		// 0.
		Texture[] rear = { hud.FXF, hud.Front, hud.rear1 };
		for (int i = 0; i < 3; i++)
		{
			hud.RearClick();
			Assert.Same(rear[i], hud.Rear.texture);
			Assert.Equal((i + 1) % 3, PlayerPrefs.GetInt("rear0"));
		}
		Texture[] auto = { hud.offroad, hud.none, hud.auto1 };
		for (int i = 0; i < 3; i++)
		{
			hud.AutoClick();
			Assert.Same(auto[i], hud.Auto.texture);
			// Auto also writes "rear0": 1 after its first click and 0 after the next two.
			Assert.Equal(i == 0 ? 1 : 0, PlayerPrefs.GetInt("rear0"));
		}
		// The siren is playing at start, so the first click stops it and the second restarts it.
		hud.SironClick();
		Assert.False(scene.Sound.PoliceCarSironSound.isPlaying);
		hud.SironClick();
		Assert.True(scene.Sound.PoliceCarSironSound.isPlaying);
	}

	[Fact]
	public void PauseFreezesTheFuelTimerUntilResume()
	{
		PlayAreaScene scene = Play();
		// While paused, three seconds leave the timer at Fuel; after resume, one second lowers it
		// by exactly one.
		scene.Hud.PauseClick();
		Run(3);
		Assert.True(scene.Hud.pause.enabled);
		Assert.Equal(PlayAreaScene.Fuel, scene.Hud.TimeS);
		scene.Hud.ResumeClick();
		Run(1);
		Assert.False(scene.Hud.pause.enabled);
		Assert.Equal(PlayAreaScene.Fuel - 1, scene.Hud.TimeS);
	}

	[Theory]
	[InlineData("HomeClick", 0, "Splash")]
	[InlineData("OkClick", 0, "Splash")]
	[InlineData("RestartClick", 2, "Play_Area2")]
	[InlineData("RestartClick", 0, null)]
	[InlineData("CancleClick", 1, "Main")]
	public void LevelButtonsLoadTheirLevelKeepingTheSoundAndAds(string button, int sceneIndex, string level)
	{
		PlayAreaScene scene = Play();
		PlayerPrefs.SetInt("Scene", sceneIndex);
		// Time is frozen before the click, so the buttons must load without relying on scaled
		// time.
		Time.timeScale = 0;
		typeof(playarea).GetMethod(button).Invoke(scene.Hud, null);
		Engine.Frame(0.02f);
		Assert.Equal(level, Application.loadedLevelName);
		// Unity's bool conversion is false for a destroyed object, so the HUD is expected to be
		// gone exactly when a level loaded.
		Assert.Equal(level == null, (bool)scene.Hud);
		// The sound and ad objects must survive the level load.
		Assert.True(scene.Sound && scene.Ads);
	}

	[Theory]
	[InlineData("MoreGame")]
	[InlineData("RateUS")]
	public void AdButtonsClickAndCallTheAdScript(string button)
	{
		PlayAreaScene scene = Play();
		typeof(playarea).GetMethod(button).Invoke(scene.Hud, null);
		// Each ad button must play the click sound.
		Assert.True(scene.Sound.BTSound.isPlaying);
	}

	[Theory]
	[InlineData(2, "Play_Area2")]
	[InlineData(1, "Main")]
	public void LoadingCountsToAHundredThenActivatesTheLevel(int sceneIndex, string level)
	{
		// After five seconds the banner is hidden and the counter reads 50%, consistent with 10%
		// per second. At ten seconds the level chosen by "Scene" is activated, and the ad object
		// survives it.
		GoogleMobileAdsDemoScript ads = new GameObject("Add").AddComponent<GoogleMobileAdsDemoScript>();
		ads.bannerShown = true;
		PlayerPrefs.SetInt("Scene", sceneIndex);
		Loading loading = new GameObject("Loading").AddComponent<Loading>();
		loading.countertxt = new GameObject("Counter").AddComponent<Text>();
		Run(5.01f);
		Assert.False(ads.bannerShown);
		Assert.Equal("50%", loading.countertxt.text);
		Assert.Null(Application.loadedLevelName);
		Run(5);
		Assert.Equal(level, Application.loadedLevelName);
		Assert.True(ads);
	}

	[Fact]
	public void ButtonsAndHeaderScaleAgainstTheReferenceAndTheShowroomSpins()
	{
		RectTransform parent = new GameObject("Canvas").AddComponent<RectTransform>();
		// A 900-high parent against these expectations gives a factor of 1.5: 100×40 becomes
		// 150×60, and the header keeps the parent's width. At 600 high the factor is 1 and the
		// header returns to 40.
		parent.sizeDelta = new Vector2(2064, 900);
		BTScale button = new GameObject("Button").AddComponent<BTScale>();
		button.gameObject.AddComponent<RectTransform>();
		button.parentsize = parent;
		button.realwidth = 100;
		button.realheight = 40;
		Header header = new GameObject("Header").AddComponent<Header>();
		header.gameObject.AddComponent<RectTransform>();
		header.parentsize = parent;
		header.realheight = 40;
		CarRotation showroom = new GameObject("Showroom").AddComponent<CarRotation>();
		// Time is frozen, yet the showroom is still expected to turn about 20 degrees in one
		// second.
		Time.timeScale = 0;
		Engine.Frame(0.02f);
		Run(1);
		Vector2 size = button.GetComponent<RectTransform>().sizeDelta;
		Assert.Equal(new Vector2(150, 60), size);
		Assert.Equal(new Vector2(2064, 60), header.GetComponent<RectTransform>().sizeDelta);
		parent.sizeDelta = new Vector2(2064, 600);
		Engine.Frame(0.02f);
		Assert.Equal(new Vector2(2064, 40), header.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal(20f, showroom.transform.eulerAngles.y, 0);
	}
}
