// Stand-in for Unity's UI (UnityEngine.UI): no renderer, so graphics only keep what they are told.
namespace UnityEngine.UI {

	public class Graphic : Behaviour {
		// The alpha a graphic is fading to; nothing is drawn.
		public float alpha = 1f;
		public void CrossFadeAlpha(float targetAlpha, float duration, bool ignoreTimeScale) { alpha = targetAlpha; }
	}

	public class Text : Graphic {
		public string text = "";
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}
}
