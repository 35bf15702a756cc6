// Stands in for Unity's UI types (UnityEngine.UI): plain value holders, nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public abstract class Graphic : UIBehaviour {
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic {}

	public class Image : MaskableGraphic {
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
	}

	public class Text : MaskableGraphic {
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Selectable : UIBehaviour {
		Image _image;
		public bool interactable { get; set; } = true;
		// the target graphic: unless set, the Image on the same GameObject (as the editor wires it)
		public Image image { get { return _image != null ? _image : GetComponent<Image>(); } set { _image = value; } }
	}

	public class Button : Selectable {}

	public class Toggle : Selectable {
		bool on;
		// as in Unity, a change of isOn (a tap or the scripts) calls the listeners the scene wired
		public ToggleEvent onValueChanged = new ToggleEvent ();
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke (value); } }
		public class ToggleEvent : UnityEngine.Events.UnityEvent<bool> {}
	}

	public class Slider : Selectable {
		float _value;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		// clamped to [minValue, maxValue] as Unity's slider does
		public float value { get { return _value; } set { _value = Math.Max(minValue, Math.Min(maxValue, value)); } }
	}

	public class InputField : Selectable {
		string _text = "";
		// as in Unity, the Text that shows what is typed
		public Text textComponent { get; set; }
		public string text { get { return _text; } set { _text = value ?? ""; if (textComponent != null) textComponent.text = _text; } }
	}

	public class ScrollRect : UIBehaviour {
		public float verticalNormalizedPosition { get; set; }
	}
}
