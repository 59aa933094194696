// Stand-in for NGUI 2.x (UIWidget, UISprite, UISlicedSprite, UILabel, UITexture, UIPanel, UISlider, UIDraggablePanel,
// UIButtonMessage, UIImageButton, UILocalize): the widgets keep what the scripts set (text, sprite name, colour, fill, slider value);
// nothing is drawn. UISlider sends OnSliderChange(float) when its value changes; UIDraggablePanel moves its children.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	// Sizes the widget to its art in NGUI; there is no art here.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public string spriteName;
	public float fillAmount = 1f;

	public virtual Type type { get { return Type.Simple; } }
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
	public float alpha = 1f;
}

public class UISlider : MonoBehaviour
{
	public string functionName = "OnSliderChange";
	public float rawValue = 1f;

	// Setting a new value (clamped to 0..1) sends functionName(value) to this object.
	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == rawValue) return;
			rawValue = v;
			if (!string.IsNullOrEmpty(functionName)) gameObject.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	public void MoveRelative(Vector3 relative)
	{
		foreach (Transform child in transform) child.localPosition += relative;
	}
}

// Sends functionName to target (or this object) when the button is clicked.
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		(target != null ? target : gameObject).SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIImageButton : MonoBehaviour
{
	public string normalSprite, hoverSprite, pressedSprite;

	void OnPress(bool isPressed)
	{
		UISprite sprite = GetComponentInChildren<UISprite>();
		string spriteName = isPressed ? pressedSprite : normalSprite;
		if (sprite != null && !string.IsNullOrEmpty(spriteName)) sprite.spriteName = spriteName;
	}
}

// There is no localisation table here, so a label shows its key.
public class UILocalize : MonoBehaviour
{
	public string key;
	static System.Collections.Generic.Dictionary<string, string> entries;

	/// The label shows the key's text from the localization data file (Resources/Localization.txt,
	/// "key = value" lines), or the key itself where the file has no entry.
	public void Localize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null || string.IsNullOrEmpty(key)) return;
		if (entries == null)
		{
			entries = new System.Collections.Generic.Dictionary<string, string>();
			string file = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization.txt");
			if (System.IO.File.Exists(file))
				foreach (string line in System.IO.File.ReadAllLines(file))
				{
					int equals = line.IndexOf('=');
					if (equals > 0) entries[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
		}
		string text;
		label.text = entries.TryGetValue(key, out text) ? text : key;
	}
}
