// The start: builds the play area from the real scripts and does the host's part, running the
// player loop at 50 frames a second under the commands read from standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Run(Console.In, Console.Out);
	}

	/// <summary>Runs each line as a command and prints a status line after it; returns the scene.</summary>
	public static PlayAreaScene Run(TextReader input, TextWriter output)
	{
		// The invariant culture makes float.Parse read "0.5" and ToString write "12.3" with a
		// point, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayAreaScene scene = new PlayAreaScene();
		for (string line; (line = input.ReadLine()) != null;)
		{
			// Blank lines are skipped and print no status line.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			try
			{
				scene = Command(scene, words);
				output.WriteLine(Status(scene));
			}
			catch (Exception e)
			{
				// Handlers run through MethodInfo.Invoke, which wraps their exceptions, so the
				// inner message is the one printed.
				output.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
		return scene;
	}

	static PlayAreaScene Command(PlayAreaScene scene, string[] words)
	{
		switch (words[0])
		{
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
				break;
			case "wait":
				// Frames are 0.02 s each, so "wait 2" runs 100 frames. Math.Round picks the
				// nearest whole count.
				for (int frames = (int)Math.Round(float.Parse(words[1]) * 50); frames > 0; frames--)
				{
					Engine.Frame(0.02f);
					// Lets a web request answer while the frames run.
					Thread.Sleep(1);
					// A level load removes the camera along with the rest of the scene. Once the
					// level is Play_Area2 again, a new scene is built so later commands have live
					// objects to work on.
					if (Application.loadedLevelName == "Play_Area2" && !scene.Camera)
						scene = new PlayAreaScene();
				}
				break;
			case "joy":
				scene.Knob.transform.localPosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "pointer":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				break;
			case "touch":
				scene.Touch(words[1], words.Length > 2 ? words[2] : null);
				break;
			default:
				// Any other word is taken as a method name and looked up on Hud, then Cam, then
				// Wheel. The first script that declares a public parameterless instance method of
				// that name runs it.
				MonoBehaviour script = new MonoBehaviour[] { scene.Hud, scene.Cam, scene.Wheel }
					.FirstOrDefault(s => Handler(s, words[0]) != null) ?? throw new ArgumentException("unknown command " + words[0]);
				Handler(script, words[0]).Invoke(script, null);
				break;
		}
		return scene;
	}

	static MethodInfo Handler(MonoBehaviour script, string name)
	{
		return script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
	}

	static string Status(PlayAreaScene scene)
	{
		// Before any level load the name is null, and it shows as Play_Area2.
		string level = "level " + (Application.loadedLevelName ?? "Play_Area2");
		if (!scene.Camera)
			return "timeScale " + Time.timeScale + ", " + level;
		GameObject car = scene.Cam.PlayerF ?? scene.Cars[0];
		// Lists the names of the HUD's Canvas fields whose canvas is enabled.
		string[] open = typeof(playarea).GetFields().Where(f => f.FieldType == typeof(Canvas) && ((Canvas)f.GetValue(scene.Hud)).enabled).Select(f => f.Name).ToArray();
		return "speed " + car.GetComponent<DriveMe>().speed.ToString("F1") + " km/h, height " + car.transform.position.y.ToString("F1")
			+ ", flying " + (DriveMe.IsFlyCar ? "yes" : "no") + ", fuel " + (scene.Hud.Timer.text ?? "--:--")
			+ ", open " + (open.Length == 0 ? "none" : string.Join(" ", open)) + ", timeScale " + Time.timeScale + ", " + level;
	}
}
