/*
 * Checks the sound manager, the play area's start-up, the control schemes and the fuel timer with
 * its refuel buttons. The refuel tests point the http_proxy variable at a loopback port, so WWW's
 * real GET either gets an answer or fails. Tests never run in parallel, and each of those tests
 * clears the variable again in finally before the next test.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class SoundAndFuelTests : PlayTest
{
	[Fact]
	public void SoundManagerIsKeptAcrossLoadsAndTheEngineFollowsTheSpeed()
	{
		PlayAreaScene scene = Play();
		BGSound copy = UnityEngine.Object.Instantiate(scene.Sound, Vector3.zero, Quaternion.identity) as BGSound;
		Application.LoadLevel("Main");
		Engine.Frame(0.02f);
		// After the load the copy and the HUD are gone but the first sound manager lives, so only
		// one is kept across levels.
		Assert.False(copy);
		Assert.False(scene.Hud);
		Assert.True(scene.Sound);

		scene.Sound.MAXSPEED = 270;
		// 135 is half of the 270 top speed.
		scene.Sound.CurentSpeed = 135;
		Engine.Frame(0.02f);
		Assert.Equal(2.5f, scene.Sound.LowAcc.pitch, 3);
		Assert.Equal(0.5f, scene.Sound.HighAcc.pitch, 3);
		Assert.Equal(0.5f, scene.Sound.HighAcc.volume, 3);
		Assert.Equal(0.5f, scene.Sound.HighDicc.volume, 3);
	}

	[Fact]
	public void LowLayersCrossfadeOnlyWhileAcceleratingUpToAFifthOfTheTopSpeed()
	{
		BGSound sound = Play().Sound;
		Application.LoadLevel("Main");
		sound.MAXSPEED = 270;
		sound.IsACCELARATING = true;
		// 27 is half of 54, which is a fifth of 270, so both low layers sit at 0.5. At 100, beyond
		// a fifth, the volume is expected to stay at 0.5, and once the car stops accelerating it
		// drops to 0.
		sound.CurentSpeed = 27;
		Engine.Frame(0.02f);
		Assert.Equal(0.5f, sound.LowAcc.volume, 3);
		Assert.Equal(0.5f, sound.LowDicc.volume, 3);
		sound.CurentSpeed = 100;
		Engine.Frame(0.02f);
		Assert.Equal(0.5f, sound.LowAcc.volume, 3);
		sound.IsACCELARATING = false;
		Engine.Frame(0.02f);
		Assert.Equal(0f, sound.LowAcc.volume);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void ButtonEffectIsSkippedWhenSound2IsOne(int sound2, bool plays)
	{
		BGSound sound = Play().Sound;
		PlayerPrefs.SetInt("sound2", sound2);
		sound.BTEffect();
		Assert.Equal(plays, sound.BTSound.isPlaying);
	}

	[Fact]
	public void PlayAreaStartResetsTogglesHidesPanelsStartsSoundAndShowsTheWheel()
	{
		PlayerPrefs.SetInt("plane", 1);
		PlayAreaScene scene = Play(4);
		Assert.Equal(0, PlayerPrefs.GetInt("plane"));
		Assert.False(scene.Hud.pause.enabled || scene.Hud.LowFuelAlert.enabled || scene.Hud.GameOverCanvas.enabled || scene.Hud.NoInternetAlert.enabled);
		Assert.True(scene.Sound.PlayAreaSound.isPlaying && scene.Sound.HighAcc.isPlaying && scene.Sound.PoliceCarSironSound.isPlaying);
		Assert.True(scene.Ads.bannerShown);
		Assert.True(scene.Hud.steer.enabled && scene.Wheel.enabled);
		Assert.False(scene.Hud.left.enabled || scene.Hud.Joystick.activeSelf);
		// One second of frames takes one from the starting fuel.
		Run(1);
		Assert.Equal(PlayAreaScene.Fuel - 1, scene.Hud.TimeS);
	}

	[Fact]
	public void SoundImageOneStartsThePlayAreaSilentButForTheSiren()
	{
		PlayerPrefs.SetInt("soundImage", 1);
		PlayAreaScene scene = Play();
		Assert.False(scene.Sound.PlayAreaSound.isPlaying || scene.Sound.HighAcc.isPlaying);
		Assert.True(scene.Sound.PoliceCarSironSound.isPlaying);
	}

	[Theory]
	[InlineData(1, true, false)]
	[InlineData(2, false, false)]
	[InlineData(3, false, true)]
	public void ControlSchemesShowTheirOwnControls(int controls, bool buttons, bool joystick)
	{
		PlayAreaScene scene = Play(controls);
		Run(0.1f);
		Assert.Equal(buttons, scene.Hud.left.enabled && scene.Hud.right.enabled);
		Assert.Equal(joystick, scene.Hud.Joystick.activeSelf);
		Assert.False(scene.Hud.steer.enabled || scene.Wheel.enabled);
	}

	[Fact]
	public void FuelTimerShowsMinutesAndSecondsAndFreezesTimeAtZero()
	{
		PlayAreaScene scene = Play();
		// 125 seconds reads as 2 minutes and 5 seconds.
		scene.Hud.TimeS = 125;
		Engine.Frame(0.02f);
		Assert.Equal("02:05", scene.Hud.Timer.text);
		scene.Hud.TimeS = 2;
		// Two seconds use up the fuel: the low-fuel alert shows and time stops.
		Run(2);
		Assert.True(scene.Hud.LowFuelAlert.enabled);
		Assert.Equal(0f, Time.timeScale);
		Run(2);
		Assert.Equal("00:00", scene.Hud.Timer.text);
	}

	/// <summary>A proxy on 127.0.0.1 that answers every request with 200 OK.</summary>
	static TcpListener Responder()
	{
		// Port 0 lets the system pick a free port, which LocalEndpoint then gives for the proxy
		// address.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Task.Run(async () =>
		{
			while (true)
			{
				using (TcpClient client = await listener.AcceptTcpClientAsync())
				{
					NetworkStream stream = client.GetStream();
					// The request is read only far enough to know that one arrived. The fixed 200
					// answer with Connection: close makes each proxied GET succeed.
					await stream.ReadAtLeastAsync(new byte[4096], 1);
					byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
					await stream.WriteAsync(answer, 0, answer.Length);
				}
			}
		});
		return listener;
	}

	static PlayAreaScene OutOfFuel(string proxy)
	{
		Environment.SetEnvironmentVariable("http_proxy", proxy);
		PlayAreaScene scene = Play();
		scene.Hud.TimeS = 1;
		Run(1);
		Assert.Equal(0f, Time.timeScale);
		return scene;
	}

	[Theory]
	[InlineData("ReFuel", 90)]
	[InlineData("DoubleFuel", 180)]
	public void RefuelWithAConnectionResumesAndTheRewardRefillsTheFuel(string button, int fuel)
	{
		TcpListener responder = Responder();
		try
		{
			PlayAreaScene scene = OutOfFuel("http://" + responder.LocalEndpoint);
			// Both buttons are public methods of playarea invoked by name, so one theory covers
			// the 90 and 180 second refills.
			typeof(playarea).GetMethod(button).Invoke(scene.Hud, null);
			Assert.False(scene.Hud.LowFuelAlert.enabled);
			// RunUntil gives the request real time to answer. Time resumes once it does, and one
			// more second takes one second of fuel.
			RunUntil(() => Time.timeScale == 1);
			Assert.Equal(fuel, scene.Hud.TimeS);
			Run(1);
			Assert.Equal(fuel - 1, scene.Hud.TimeS);
			Assert.False(scene.Hud.NoInternetAlert.enabled);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
			responder.Stop();
		}
	}

	[Fact]
	public void RefuelWhoseRewardNeverComesRunsOutAgainAtTheNextTick()
	{
		TcpListener responder = Responder();
		try
		{
			PlayAreaScene scene = OutOfFuel("http://" + responder.LocalEndpoint);
			// Without the ads object no reward refills the fuel, so time resumes at zero and the
			// next tick freezes it again.
			UnityEngine.Object.Destroy(scene.Ads.gameObject);
			Engine.Frame(0.02f);
			scene.Hud.ReFuel();
			RunUntil(() => Time.timeScale == 1);
			Run(1);
			Assert.True(scene.Hud.LowFuelAlert.enabled);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("00:00", scene.Hud.Timer.text);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
			responder.Stop();
		}
	}

	[Fact]
	public void RefuelWithoutAConnectionShowsTheAlertAndStaysFrozen()
	{
		// Starting and stopping a listener yields a loopback port with nothing behind it. The
		// proxy connection fails, WWW reports an error and the no-internet alert shows.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		string proxy = "http://" + closed.LocalEndpoint;
		closed.Stop();
		try
		{
			PlayAreaScene scene = OutOfFuel(proxy);
			scene.Hud.ReFuel();
			RunUntil(() => scene.Hud.NoInternetAlert.enabled);
			Assert.True(scene.Hud.NoInternetAlert.enabled);
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal(0, scene.Hud.TimeS);
		}
		finally
		{
			Environment.SetEnvironmentVariable("http_proxy", null);
		}
	}
}
