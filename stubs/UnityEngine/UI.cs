// A plain stand-in for the Unity engine's UI, not Unity itself: widgets that hold what they show.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
	
	public class Slider : Component {
		public float value;
	}
	
	public class Image : Component {
		public Color32 color = new Color32(255, 255, 255, 255);
	}
}
