// Stand-in for Unity's UI (UnityEngine.UI): the graphics and controls keep what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		Sprite overrideSpriteSet;
		public Sprite overrideSprite { get => overrideSpriteSet != null ? overrideSpriteSet : sprite; set => overrideSpriteSet = value; }
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
		Image imageSet;
		public Image image { get => imageSet != null ? imageSet : GetComponent<Image> (); set => imageSet = value; }
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public float value;
	}

	public class Toggle : Selectable
	{
		public bool isOn = true;
	}
}
