/*
 * Drives the first car of the play area and checks its wheels, body and HUD after set numbers of
 * frames. Play runs one 0.02 s frame before a test starts, and Run(seconds) adds round(seconds ×
 * 50) frames, so Run(1.9) is 95 frames. A single Engine.Frame is used where one input must show at
 * once.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : PlayTest
{
	[Fact]
	public void GasDrivesForwardAndReverseBrakesBeforeItBacksUp()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		scene.Hud.Liver_Down();
		Run(2);
		Assert.True(drive.speed > 0 && scene.Cars[0].transform.position.z > 0);
		scene.Hud.Liver_Up();
		scene.Hud.Break_Down();
		Engine.Frame(0.02f);
		Assert.Equal(drive.brakeTorque, drive.RearLeftWheel.brakeTorque);
		Assert.True(drive.brakelight[0].activeSelf);
		// The physics step never lets brake torque carry speed past zero, so a negative z velocity
		// after three seconds can only come from the reversed motor torque.
		Run(3);
		Assert.Equal(-drive.maxTroque, drive.RearLeftWheel.motorTorque);
		Assert.True(Body(scene).velocity.z < 0);
		scene.Hud.Braek_UP();
		Engine.Frame(0.02f);
		Assert.Equal(0f, drive.RearLeftWheel.motorTorque);
		Assert.Equal(drive.decellarationSpeed, drive.RearLeftWheel.brakeTorque);
		Assert.False(drive.brakelight[0].activeSelf);
	}

	[Fact]
	public void AboveTopSpeedTheDriveIsCutAndSpeedIsInKilometresPerHour()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		Input.SetKey("up", true);
		// 20 m/s is 72 km/h (20 × 3.6), over the top speed, so the held up key gets no torque
		// until the car is at rest.
		Body(scene).velocity = new Vector3(0, 0, 20);
		Engine.Frame(0.02f);
		Assert.Equal(72, drive.speed, 0);
		Assert.Equal(0f, drive.RearLeftWheel.motorTorque);
		Assert.Equal(drive.decellarationSpeed, drive.RearLeftWheel.brakeTorque);
		Body(scene).velocity = Vector3.zero;
		Engine.Frame(0.02f);
		Assert.Equal(drive.maxTroque, drive.RearLeftWheel.motorTorque);
	}

	[Fact]
	public void BoosterGivesTenSecondsOfFixedTorqueWithTheButtonsLocked()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		scene.Hud.BoosterClick();
		Engine.Frame(0.02f);
		Assert.Equal(1500f, drive.RearLeftWheel.motorTorque);
		Assert.True(drive.particle[0].activeSelf);
		Assert.False(scene.Hud.gas123.interactable || scene.Hud.BoosterB.interactable);
		// These 500 frames end the boost: both buttons unlock and the booster image returns to its
		// first texture.
		Run(10);
		Assert.False(drive.booster);
		Assert.True(scene.Hud.gas123.interactable && scene.Hud.BoosterB.interactable);
		Assert.Same(scene.Hud.BoosterT[0], scene.Hud.BoosterImg.texture);
	}

	[Fact]
	public void SchemeOneSteersNarrowerWithSpeed()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		// At 10 m/s (36 km/h) a left press steers to about -16 degrees, against 30 for the right
		// key at rest; left angles are negative.
		Body(scene).velocity = new Vector3(0, 0, 10);
		scene.Hud.Left_Down_Click();
		Engine.Frame(0.02f);
		Assert.Equal(-16, drive.FrontLeftWheel.steerAngle, 0);
		scene.Hud.left_Up_click();
		Body(scene).velocity = Vector3.zero;
		Input.SetKey("right", true);
		Engine.Frame(0.02f);
		Assert.Equal(30, drive.FrontRightWheel.steerAngle, 3);
		Input.SetKey("right", false);
		Engine.Frame(0.02f);
		Assert.Equal(0f, drive.FrontRightWheel.steerAngle);
	}

	[Fact]
	public void SchemeThreeSteersWithTheJoystickKnob()
	{
		PlayAreaScene scene = Play(3);
		scene.Knob.transform.localPosition = new Vector3(1.5f, 0, 0);
		Engine.Frame(0.02f);
		Assert.Equal(30, Drive(scene).FrontLeftWheel.steerAngle, 3);
	}

	[Theory]
	[InlineData(4, true)]
	[InlineData(1, false)]
	public void SteeringWheelTurnedClockwiseSteersRightAndComesBack(int controls, bool steers)
	{
		PlayAreaScene scene = Play(controls);
		DriveMe drive = Drive(scene);
		Run(0.1f);
		// From (900, 250) to (1000, 150) is a clockwise drag. Scheme four steers right from it,
		// while scheme one leaves the wheels straight and still has them centred after release.
		Input.mousePosition = new Vector3(900, 250, 0);
		scene.Wheel.Steer_Down_Click();
		Engine.Frame(0.02f);
		Input.mousePosition = new Vector3(1000, 150, 0);
		Run(0.1f);
		Assert.Equal(steers, drive.FrontLeftWheel.steerAngle > 0 && drive.rightCheck);
		Assert.False(drive.leftCheck);
		scene.Wheel.Steer_Up_Click();
		Run(1);
		Assert.Equal(0f, drive.FrontLeftWheel.steerAngle);
		Assert.False(drive.rightCheck);
	}

	[Fact]
	public void ResetPutsTheCarStoppedOnTheNearestResetPoint()
	{
		PlayAreaScene scene = Play();
		// The nearest reset point to (190, 0, 5) is (200, 0, 0); the car is put there and stopped
		// without any frame.
		scene.Cars[0].transform.position = new Vector3(190, 0, 5);
		Body(scene).velocity = new Vector3(5, 0, 0);
		scene.Hud.Reset123Car();
		Assert.Equal(new Vector3(200, 0, 0), scene.Cars[0].transform.position);
		Assert.Equal(Vector3.zero, Body(scene).velocity);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(3, false)]
	public void DustPlaysOnDustGroundAboveFifteenKilometresPerHour(float metresPerSecond, bool plays)
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		// With ground set, each rear wheel reports the dust collider from GetGroundHit while it
		// sits no higher than its radius plus 0.01.
		drive.RearLeftWheel.ground = drive.RearRightWheel.ground = scene.Dust.GetComponent<Collider>();
		// 5 m/s is 18 km/h and 3 m/s is 10.8 km/h, either side of 15.
		Body(scene).velocity = new Vector3(0, 0, metresPerSecond);
		Run(0.1f);
		Assert.Equal(plays, drive.dust.isPlaying);
	}

	[Fact]
	public void WaterUnderTheWheelsEndsTheGame()
	{
		PlayAreaScene scene = Play();
		DriveMe drive = Drive(scene);
		drive.RearLeftWheel.ground = drive.RearRightWheel.ground = scene.Water.GetComponent<Collider>();
		// Game over comes between 1.9 and 2.1 seconds of water under the wheels; for a collision
		// with the water, in the next test, it comes between 5.9 and 6.1.
		Run(1.9f);
		Assert.False(scene.Hud.GameOverCanvas.enabled);
		Run(0.2f);
		Assert.True(scene.Hud.GameOverCanvas.enabled && Body(scene).isKinematic);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void DrivingIntoWaterEndsTheGameSixSecondsLater()
	{
		PlayAreaScene scene = Play();
		scene.Touch("waterrrr", null);
		Run(5.9f);
		Assert.False(scene.Hud.GameOverCanvas.enabled);
		Run(0.2f);
		Assert.True(scene.Hud.GameOverCanvas.enabled);
	}

	[Fact]
	public void CheckpointVanishesWhenTouched()
	{
		PlayAreaScene scene = Play();
		scene.Touch("CheckPoint", null);
		Engine.Frame(0.02f);
		Assert.False(scene.CheckPoint);
	}
}
