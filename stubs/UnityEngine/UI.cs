// Stand-in for Unity's UI (UnityEngine.UI): a text label and an image, holding what they show.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}
