// Stand-in for the engine's UI components (UnityEngine.UI): an image's fill and a text's string.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
