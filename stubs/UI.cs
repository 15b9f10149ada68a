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

	// As in Unity, setting the value from code to a new one fires onValueChanged.
	public class Slider : Selectable
	{
		float valueSet;
		public event System.Action<float> onValueChanged;
		public float value { get => valueSet; set { if (valueSet == value) return; valueSet = value; onValueChanged?.Invoke (value); } }
	}

	public class Toggle : Selectable
	{
		bool isOnSet = true;
		public event System.Action<bool> onValueChanged;
		public bool isOn { get => isOnSet; set { if (isOnSet == value) return; isOnSet = value; onValueChanged?.Invoke (value); } }
	}
}
