// Stand-in for NGUI's widgets and containers: components holding what the game sets and reads (sprite name, text,
// colour, alpha, depth, fill amount, checked state, value, clip range). Nothing is drawn. A checkbox flips when tapped
// and sends its functionName with the new state to its eventReceiver, as NGUI's does.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int depth;
	public float alpha { get => color.a; set => color.a = value; }
	public int width = 100, height = 100;
	public Material material;
	public void MarkAsChanged() { }
	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget {
	public string spriteName = "";
}
public class UISlicedSprite : UISprite { }
public class UIFilledSprite : UISprite {
	public float fillAmount = 1;
}

public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
	public int maxLineCount;
	public Effect effectStyle;
	public enum Effect { None, Shadow, Outline }
}

public class UIFont : MonoBehaviour { }

public class UITexture : UIWidget {
	public Texture mainTexture { get => material?.mainTexture; set { if (material == null) material = new Material(null); material.mainTexture = value; } }
}

public class UIPanel : MonoBehaviour {
	public Vector4 clipRange;
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 960;
}

public class UICheckbox : MonoBehaviour {
	public bool isChecked;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	void OnClick() {
		isChecked = !isChecked;
		if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIInput : MonoBehaviour {
	public string text = "";
}

public class UIImageButton : MonoBehaviour { }

public class UIDraggablePanel : MonoBehaviour { }

/// <summary>Lays its active children out in a column, one cell apart.</summary>
public class UIGrid : MonoBehaviour {
	public float cellHeight = 100;
	public void Reposition() {
		int i = 0;
		foreach (Transform t in transform)
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(0, -cellHeight * i++, t.localPosition.z);
	}
}
