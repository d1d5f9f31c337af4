// Stand-in for the Unity engine's UI, which can't be had here: texts and images keep what a host can show.
namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
	}
}
