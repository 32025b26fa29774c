// Stand-in for the Unity engine's UI: texts, images and buttons that keep what the scripts set.
// It is not Unity: nothing is drawn; the host calls the buttons' handlers.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Image : Behaviour { }

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
}
