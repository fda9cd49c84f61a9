// Stand-in for the Unity engine's UI, not Unity itself: the members that the game's scripts call.
namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public float fillAmount = 1;
	}

	public class Text : Component
	{
		public string text = "";
	}
}
