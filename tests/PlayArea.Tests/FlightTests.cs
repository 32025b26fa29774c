/*
 * Takes the car through flight: wings out with PlaneClick, take-off on the next frame at 12.6 m/s
 * (45.36 km/h), joystick control in the air, then landing or wing damage from the city.
 * DriveMe.IsFlyCar is static, so each test reads it for the current car. Run(3.2) after TakeOff
 * gets past the first three seconds, when the city cannot yet harm the car.
 */
using UnityEngine;
using Xunit;

public class FlightTests : PlayTest
{
	[Fact]
	public void WingsOutAtFortyFiveTheCarTakesOffClimbsUnderTheJoystickAndHidesSettings()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		scene.Hud.PlaneClick();
		Assert.True(drive.IsFan && drive.Booster[0].activeSelf);
		Assert.True(scene.Cars[0].GetComponent<Animation>().IsPlaying("Take 001"));
		Assert.Equal(1, PlayerPrefs.GetInt("plane"));
		Body(scene).velocity = new Vector3(0, 0, 12.6f);
		Engine.Frame(0.02f);
		Assert.True(DriveMe.IsFlyCar);
		Assert.False(Body(scene).useGravity);
		scene.Knob.transform.localPosition = new Vector3(0, 3, 0);
		Run(2);
		Assert.True(scene.Cars[0].transform.position.y > 5);
		scene.Cars[0].transform.position = new Vector3(0, 50, 0);
		Engine.Frame(0.02f);
		// Put at 50 m, one frame brings the car down to 40, the ceiling of flight.
		Assert.Equal(40f, scene.Cars[0].transform.position.y);
		scene.Hud.SettingGearDisable();
		Assert.False(scene.Hud.setting123.image.enabled || scene.Hud.gearing123.image.enabled);
	}

	[Fact]
	public void BelowFortyFiveOrWithWingsInTheCarStaysOnTheGround()
	{
		PlayAreaScene scene = Play();
		Body(scene).velocity = new Vector3(0, 0, 12.6f);
		Engine.Frame(0.02f);
		Assert.False(DriveMe.IsFlyCar);
		scene.Hud.PlaneClick();
		// 12 m/s is 43.2 km/h, under 45, so wings out alone are not enough.
		Body(scene).velocity = new Vector3(0, 0, 12);
		Engine.Frame(0.02f);
		Assert.False(DriveMe.IsFlyCar);
		scene.Hud.PlaneClick();
		// Folding the wings plays the unfolding clip backwards from its end: speed -1 and time at
		// the clip's length.
		AnimationState clip = scene.Cars[0].GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, clip.speed);
		Assert.Equal(clip.length, clip.time);
		Assert.False(Drive(scene).IsFan);
		Assert.Equal(0, PlayerPrefs.GetInt("plane"));
	}

	[Fact]
	public void JoystickPitchesYawsAndRollsEachFrameAndGasSpeedsTheFlight()
	{
		PlayAreaScene scene = Play();
		TakeOff(scene);
		Body(scene).velocity = Vector3.zero;
		scene.Knob.transform.localPosition = new Vector3(6, 3, 0);
		Engine.Frame(0.02f);
		Vector3 angles = scene.Cars[0].transform.eulerAngles;
		// With the knob at (6, 3) one frame turns the car one degree about x and three about y and
		// z, with 359 and 357 standing for -1 and -3.
		Assert.True(Vector3.Distance(new Vector3(359, 3, 357), angles) < 0.01f);

		scene.Knob.transform.localPosition = Vector3.zero;
		scene.Cars[0].transform.eulerAngles = Vector3.zero;
		Vector3 before = scene.Cars[0].transform.position;
		Engine.Frame(0.02f);
		// 0.2 m in a 0.02 s frame is 10 m/s of level flight; after 0.1 s of gas, 0.248 m is 12.4
		// m/s.
		Assert.Equal(0.2f, Vector3.Distance(before, scene.Cars[0].transform.position), 3);
		scene.Hud.Liver_Down();
		Run(0.1f);
		before = scene.Cars[0].transform.position;
		Engine.Frame(0.02f);
		Assert.Equal(0.248f, Vector3.Distance(before, scene.Cars[0].transform.position), 3);
	}

	[Theory]
	[InlineData(30f)]
	[InlineData(330f)]
	public void CentredStickLevelsTheRollOnceTheFlightIsUnderWay(float roll)
	{
		PlayAreaScene scene = Play();
		TakeOff(scene);
		Run(3.2f);
		scene.Cars[0].transform.eulerAngles = new Vector3(0, 0, roll);
		Run(0.5f);
		// DeltaAngle wraps, so 330 counts as 30 degrees off level; after 0.5 s the roll must have
		// eased back, but not yet all the way.
		float left = Mathf.Abs(Mathf.DeltaAngle(scene.Cars[0].transform.eulerAngles.z, 0));
		Assert.True(left > 1 && left < 25);
	}

	[Fact]
	public void AfterThreeSecondsAMainWingHittingTheCityBreaksAndRepairRestoresIt()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		TakeOff(scene);
		Run(3.2f);
		// The contact names the main wing as the car's collider; it breaks that wing, ends the
		// flight and spawns one spark and one broken-wing object.
		scene.Touch("City", "MainWing");
		GameObject wing = scene.Cars[0].GetComponent<CarDamage2>().Wings[0];
		Assert.False(wing.activeSelf);
		Assert.True(drive.IsMainFan && Body(scene).useGravity);
		Assert.False(DriveMe.IsFlyCar);
		Assert.Same(drive.planered, drive.planeimg.texture);
		Assert.Equal(1, Count("Sparks"));
		Assert.Equal(1, Count("BrokenWing"));

		scene.Hud.PlaneClick();
		Body(scene).velocity = new Vector3(0, 0, 12.6f);
		Engine.Frame(0.02f);
		Assert.False(DriveMe.IsFlyCar);

		scene.Hud.RepairClick();
		Assert.True(wing.activeSelf && drive.IsFan);
		Assert.False(drive.IsMainFan);
		Assert.Equal(0, wing.GetComponent<Fan>().Check);
		Assert.Same(drive.planegreen, drive.planeimg.texture);
	}

	[Fact]
	public void InTheFirstThreeSecondsTheCityNeitherBreaksAWingNorLandsTheCar()
	{
		PlayAreaScene scene = Play();
		TakeOff(scene);
		Run(1);
		scene.Touch("City", "Wing");
		Assert.True(DriveMe.IsFlyCar);
		Assert.True(scene.Cars[0].GetComponent<CarDamage2>().Wings[1].activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void HittingOrEnteringTheCityLandsTheCar(bool entering)
	{
		PlayAreaScene scene = Play();
		TakeOff(scene);
		Run(3.2f);
		if (entering)
			scene.Cars[0].SendMessage("OnTriggerEnter", scene.City.GetComponent<Collider>());
		else
			scene.Touch("City", null);
		// Either the collision or the trigger lands the car: no flight, wings in, gravity back,
		// and the clip played backwards from its end.
		Assert.False(DriveMe.IsFlyCar || Drive(scene).IsFan);
		Assert.True(Body(scene).useGravity);
		AnimationState clip = scene.Cars[0].GetComponent<Animation>()["Take 001"];
		Assert.Equal(-1f, clip.speed);
		Assert.Equal(clip.length, clip.time);
	}
}
