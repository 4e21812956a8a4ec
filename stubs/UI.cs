// Stand-in for Unity's UI: the widgets hold the values the game sets; nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
	}

	public class Button : Behaviour {
	}

	public class Slider : Behaviour {
		public float value;
	}
}
