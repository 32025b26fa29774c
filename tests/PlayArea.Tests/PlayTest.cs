using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh player; the play area comes from the start's scene code.</summary>
public abstract class PlayTest
{
	protected PlayTest()
	{
		Engine.Reset();
	}

	protected static void Run(float seconds)
	{
		for (int frames = (int)Math.Round(seconds * 50); frames > 0; frames--)
			Engine.Frame(0.02f);
	}

	/// <summary>Runs frames until done, giving a web request real time to answer.</summary>
	protected static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Engine.Frame(0.02f);
			Thread.Sleep(5);
		}
	}

	/// <summary>The play area after its first frame, with the given steering scheme.</summary>
	protected static PlayAreaScene Play(int controls = 1)
	{
		PlayerPrefs.SetInt("Input_Controllers", controls);
		PlayAreaScene scene = new PlayAreaScene();
		Engine.Frame(0.02f);
		return scene;
	}

	protected static DriveMe Drive(PlayAreaScene scene) { return scene.Cars[0].GetComponent<DriveMe>(); }

	protected static Rigidbody Body(PlayAreaScene scene) { return scene.Cars[0].GetComponent<Rigidbody>(); }

	protected static int Count(string name) { return Engine.objects.Count(o => o.name == name); }

	/// <summary>Wings out, then 45 km/h: the car takes off on the next frame.</summary>
	protected static void TakeOff(PlayAreaScene scene)
	{
		scene.Hud.PlaneClick();
		Body(scene).velocity = new Vector3(0, 0, 12.6f);
		Engine.Frame(0.02f);
	}
}
