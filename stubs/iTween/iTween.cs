// Stand-in for iTween: MoveTo, ScaleTo, RotateTo and ColorTo move the value linearly over "time" seconds of frames,
// honour "islocal", then send "oncomplete" to "oncompletetarget" (keys are matched case-insensitively). A new tween of
// one kind on an object replaces the running one of that kind.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutBack }

	string kind;
	Hashtable args;
	float duration, elapsed;
	Vector3 from, to;
	Color colorFrom, colorTo;
	bool local;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", args); }

	static void Launch(GameObject target, string kind, Hashtable args) {
		foreach (var old in target.GetComponentsInChildren<iTween>())
			if (old.gameObject == target && old.kind == kind) Destroy(old);
		var t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.local = args.ContainsKey("islocal") && (bool)args["islocal"];
		t.from = t.Current();
		if (kind == "move") t.to = (Vector3)args["position"];
		else if (kind == "scale") t.to = (Vector3)args["scale"];
		else if (kind == "rotate") t.to = (Vector3)args["rotation"];
		else {
			// iTween's ColorTo changes a renderer's material, a GUIText or a GUITexture, but this
			// one lerps the color of the UIWidgets on the target object.
			var w = target.GetComponent<UIWidget>();
			t.colorFrom = w != null ? w.color : Color.white;
			t.colorTo = (Color)args["color"];
		}
	}

	Vector3 Current() {
		switch (kind) {
			case "move": return local ? transform.localPosition : transform.position;
			case "scale": return transform.localScale;
			case "rotate": return local ? transform.localEulerAngles : transform.eulerAngles;
		}
		return Vector3.zero;
	}

	void Apply(float k) {
		Vector3 v = from + (to - from) * k;
		switch (kind) {
			case "move": if (local) transform.localPosition = v; else transform.position = v; break;
			case "scale": transform.localScale = v; break;
			case "rotate":
				Vector3 d = to - from;
				Vector3 r = from + new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z)) * k;
				if (local) transform.localEulerAngles = r; else transform.eulerAngles = r;
				break;
			case "color":
				foreach (var w in GetComponentsInChildren<UIWidget>()) if (w.gameObject == gameObject) w.color = Color.Lerp(colorFrom, colorTo, k);
				break;
		}
	}
	static float Shortest(float d) => Mathf.Repeat(d + 180, 360) - 180;

	void Update() {
		elapsed += Time.deltaTime;
		// k grows linearly with time, and "easetype" and "delay" are never read, whereas iTween
		// waits out any delay and applies the named easing, easeOutExpo by default.
		float k = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
		Apply(k);
		if (k < 1) return;
		Destroy(this);
		enabled = false;
		if (args.ContainsKey("oncomplete")) {
			var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			if (target) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		}
	}
}
