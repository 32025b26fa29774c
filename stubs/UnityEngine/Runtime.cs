// Stand-in for the Unity engine: time, saved preferences, input, logging, level loading, waits,
// web requests and resources. It is not Unity; the host sets what a player's device would.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float time { get { return (float)now; } }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	/// <summary>The host holds keys down and moves the touch point.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>();
		public static Vector3 mousePosition { get; set; }

		public static bool GetKey(string name) { return held.Contains(name); }
		public static void SetKey(string name, bool down) { if (down) held.Add(name); else held.Remove(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Loading a level clears every object not kept by DontDestroyOnLoad and records its
	/// name; scenes are not written, so nothing is built in its place.</summary>
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) { Engine.levelToLoad = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation load = new AsyncOperation { level = name };
			Engine.loads.Add(load);
			return load;
		}
	}

	public class AsyncOperation
	{
		internal string level;
		public bool allowSceneActivation = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A real HTTP GET, through the proxy of the http_proxy setting when one is set.</summary>
	public class WWW : IDisposable
	{
		readonly Task<string> request;

		public WWW(string url) { request = Get(url); }

		static async Task<string> Get(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) };
			try
			{
				using (HttpClient client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
				using (HttpResponseMessage response = await client.GetAsync(url))
					return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		internal bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone ? request.Result : null; } }

		/// <summary>The request's client is released as soon as it answers, so nothing is left to free.</summary>
		public void Dispose() { }
	}

	/// <summary>There are no asset files: a load hands back a blank placeholder prefab of that name.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject placeholder = new GameObject(path);
			Engine.Prefab(placeholder);
			return placeholder;
		}
	}
}
