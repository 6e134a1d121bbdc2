// Stand-in for NGUI's widgets and containers: components holding what the game sets and reads (sprite name, text,
// colour, alpha, depth, fill amount, checked state, value, clip range). Nothing is drawn.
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
}

public class UISlider : MonoBehaviour {
	public float sliderValue;
}

public class UIInput : MonoBehaviour {
	public string text = "";
}

public class UIImageButton : MonoBehaviour {
	public UISprite target;
	public string normalSprite = "", hoverSprite = "", pressedSprite = "";
}

public class UIDraggablePanel : MonoBehaviour {
	public void ResetPosition() { }
}

/// <summary>Lays its active children out in rows of maxPerLine (0: one line), cellWidth by cellHeight apart, in name order when sorted.</summary>
public class UIGrid : MonoBehaviour {
	public enum Arrangement { Horizontal, Vertical }
	public Arrangement arrangement;
	public int maxPerLine;
	public float cellWidth = 200, cellHeight = 200;
	public bool sorted, hideInactive = true;
	public void Reposition() {
		var list = new System.Collections.Generic.List<Transform>();
		foreach (Transform t in transform) if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
		if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		int x = 0, y = 0;
		foreach (var t in list) {
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z) : new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}
