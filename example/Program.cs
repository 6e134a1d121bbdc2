using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

// The host: loads the game's scene, runs the frame loop, and delivers typed commands, one a line:
//   click <path>               tap an object (path in the hierarchy, e.g. UIRoot/MainView/Top/AddLife-Button;
//                              name#k: the k-th of the children so named, e.g. GameEngine/GamePanel/cubePrefab(Clone)#3)
//   press <path> [x y]         touch down on an object (a cube) at a screen position
//   drag <x> <y>               move the held touch
//   release <path>             lift the touch on an object
//   key escape                 press the Escape (back) key
//   frames <n>                 run n frames (30 a second)
//   screen                     print the active labels' texts, sprites and blank buttons by path
//   quit
static class Program {
	static Vector2 touch;

	static void Main() {
		GameScene.Load();
		Engine.Frames(30);
		Console.WriteLine("ready");
		string line;
		while (!Application.Quitted && (line = Console.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try {
				switch (w[0]) {
					case "click": Engine.Click(Find(w[1])); break;
					case "press":
						if (w.Length > 3) touch = new Vector2(Num(w[2]), Num(w[3]));
						Engine.Press(Find(w[1]), true, touch);
						break;
					case "drag": touch = new Vector2(Num(w[1]), Num(w[2])); Engine.Drag(touch); break;
					case "release": Engine.Press(Find(w[1]), false, touch); break;
					case "key": Engine.Key(KeyCode.Escape); break;
					case "frames": Engine.Frames(int.Parse(w[1])); break;
					case "screen": PrintScreen(); break;
					case "quit": return;
					default: Console.WriteLine("unknown command: " + w[0]); break;
				}
			}
			catch (Exception e) when (e is InvalidOperationException || e is IndexOutOfRangeException || e is FormatException) {
				Console.WriteLine(e.Message);
			}
		}
	}

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	// a path of names from a root; "name#k" is the k-th (from 0) of the children so named, as screen prints them
	static GameObject Find(string path) {
		foreach (GameObject root in Engine.Roots()) {
			Transform t = root.transform;
			string[] parts = path.Split('/');
			if (parts[0] != t.name) continue;
			for (int i = 1; i < parts.Length && t != null; i++) {
				string[] nk = parts[i].Split('#');
				int k = nk.Length > 1 ? int.Parse(nk[1]) : 0;
				Transform next = null;
				foreach (Transform c in t) if (c.name == nk[0] && k-- == 0) { next = c; break; }
				t = next;
			}
			if (t != null) return t.gameObject;
		}
		throw new InvalidOperationException("no object " + path);
	}

	static string Path(Transform t) {
		if (t.parent == null) return t.name;
		int k = 0, n = 0;
		foreach (Transform c in t.parent) if (c.name == t.name) { if (c == t) k = n; n++; }
		return Path(t.parent) + "/" + t.name + (n > 1 ? "#" + k : "");
	}

	// a blank sprite still shows where it takes taps (a script of its own has OnClick)
	static bool IsButton(GameObject g) {
		foreach (MonoBehaviour m in g.GetComponentsInChildren<MonoBehaviour>())
			if (m.gameObject == g && m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null) return true;
		return false;
	}

	static void PrintScreen() {
		foreach (GameObject g in Engine.AllObjects()) {
			UIWidget w = g.GetComponent<UIWidget>();
			if (w == null || !g.activeInHierarchy || w.alpha <= 0) continue;
			if (w is UILabel l && l.text != "") Console.WriteLine(Path(g.transform) + ": " + l.text.Replace("\n", "\\n"));
			if (w is UISprite s && s.spriteName != "") Console.WriteLine(Path(g.transform) + " [" + s.spriteName + "]");
			else if (w is UISprite && IsButton(g)) Console.WriteLine(Path(g.transform) + " (button)");
		}
	}
}
