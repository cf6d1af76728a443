// Stand-in for Unity's UI package (UnityEngine.UI): plain holders of what a player would see.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
		public Color color;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Button : Component {
		public bool interactable = true;
		public Image image;
	}
}
