// Stand-in for the Unity engine: sound, animation, camera, particles, renderers, canvases and
// textures. It is not Unity: nothing is heard or drawn; each keeps the state that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1, minDistance = 1, dopplerLevel = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
	}

	/// <summary>Playing a clip stops the others, as clips on one layer do.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public void Play() { Play(""); }
		public void Play(string animation) { playing = animation; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	/// <summary>isVisible is the host's to set, as if a camera rendered the object.</summary>
	public class MeshRenderer : Component
	{
		public bool isVisible = true;
	}

	public class Canvas : Behaviour { }

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect(sizeDelta.x, sizeDelta.y); } }
	}

	public class Texture : Object { }
}
