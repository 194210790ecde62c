// The host's part: loads the loading screen (level 0), which goes on to the game (level 1) by
// itself, runs frames at 60 a second and takes typed commands, one a line:
//   wait S | tap X Y | send OBJECT METHOD | key escape | look | quit
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Host.AddLevel(0, Scenes.Level0);
		Host.AddLevel(1, Scenes.Level1);
		Host.Platform = RuntimePlatform.Android;
		Host.LoadLevel(0);
		for (int i = 0; i < 5; i++) Host.Frame();
		string line;
		while (!Host.QuitRequested && (line = System.Console.ReadLine()) != null)
		{
			string[] w = line.Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			if (w[0] == "quit") break;
			try { System.Console.WriteLine("> " + Do(w)); }
			catch (System.Exception e) when (e is System.FormatException || e is System.IndexOutOfRangeException) { System.Console.WriteLine("> bad arguments"); }
		}
		if (Host.QuitRequested) System.Console.WriteLine("> the game quit");
		PlayerPrefs.Save();
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static string Do(string[] w)
	{
		switch (w[0])
		{
			case "wait": Host.Run(F(w[1])); return "ok";
			case "tap": Host.Tap(F(w[1]), F(w[2])); Host.Frame(); return "ok";
			case "key":
				if (w[1] != "escape") return "unknown key " + w[1];
				Host.PressKey(KeyCode.Escape); Host.Frame(); return "ok";
			case "send": // send OBJECT METHOD; the object's name or path may hold spaces ("UI Root (2D)/Anchor/PanelGun")
				string path = string.Join(" ", w, 1, w.Length - 2);
				GameObject go = w.Length < 3 ? null : FindAny(path);
				if (go == null) return "no object " + path;
				go.SendMessage(w[w.Length - 1], SendMessageOptions.DontRequireReceiver); // what an NGUI button does
				Host.Frame(); return "ok";
			case "look": Look(); return "ok";
		}
		return "unknown command " + w[0];
	}

	// GameObject.Find (active objects, by path or name); else any object of that name, inactive ones included.
	static GameObject FindAny(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go != null) return go;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		foreach (Transform t in Object.FindObjectsOfType<Transform>())
			if (t.parent == null && Search(t, name) is Transform found) return found.gameObject;
		return null;
	}

	static Transform Search(Transform t, string name)
	{
		for (int i = 0; i < t.childCount && t.name != name; i++)
			if (Search(t.GetChild(i), name) is Transform found) return found;
		return t.name == name ? t : null;
	}

	static bool InView(Vector3 p) { return System.Math.Abs(p.x) <= 400 && System.Math.Abs(p.y) <= 240; }

	// The screen as text: panels on screen, buttons, targets in view, then the state.
	static void Look()
	{
		GameObject root = GameObject.Find("UI Root (2D)");
		if (root != null)
			foreach (UIPanel panel in Object.FindObjectsOfType<UIPanel>())
			{
				Vector3 p = root.transform.InverseTransformPoint(panel.transform.position);
				if (!panel.gameObject.activeInHierarchy || System.Math.Abs(p.x) >= 400 || System.Math.Abs(p.y) >= 240) continue;
				List<string> items = new List<string>();
				foreach (UIWidget w in panel.GetComponentsInChildren<UIWidget>())
					if (InView(root.transform.InverseTransformPoint(w.transform.position)))
						items.Add(w is UILabel ? w.name + "=\"" + ((UILabel)w).text + "\"" : w.name + "=" + w.width);
				if (items.Count > 0) System.Console.WriteLine(panel.name + ": " + Compact(items));
			}
		// The buttons a tap can press (widgets with an enabled collider) with their screen points.
		if (root != null)
			foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
			{
				Vector3 p = root.transform.InverseTransformPoint(c.transform.TransformPoint(c.center));
				if (c.enabled && c.GetComponent<UIWidget>() != null && InView(p))
					System.Console.WriteLine("  button " + c.name + " " + (int)System.Math.Round(p.x + 400) + "," + (int)System.Math.Round(p.y + 240));
			}

		GameObject player = GameObject.FindWithTag("Player");
		Camera cam = player != null ? player.GetComponentInChildren<Camera>() : null;
		if (cam != null)
		{
			HashSet<GameObject> seen = new HashSet<GameObject>();
			foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
				if (c.enabled) Target(cam, seen, c.gameObject, c.transform.TransformPoint(c.center));
			foreach (CharacterController c in Object.FindObjectsOfType<CharacterController>())
				Target(cam, seen, c.gameObject, c.transform.TransformPoint(c.center));
		}

		string[] states = { "Run", "Pause", "GameOver", "Success" };
		System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"level {0} time {1:F2} state {2} playing {3} health {4} ammo {5}/{6} score {7} coins {8} exceptions {9}",
			Host.Level, Time.time, GameManager.State >= 0 && GameManager.State < 4 ? states[GameManager.State] : "" + GameManager.State,
			GameManager.isplaying, playerstate.health, playerstate.ammoleft, playerstate.ammo, playerstate.missionfenshu,
			playerstate.jinqian, Host.Exceptions));
	}

	// One shootable object (layers 10, 11, 14; not the floor) whose collider centre is on screen.
	static void Target(Camera cam, HashSet<GameObject> seen, GameObject go, Vector3 centre)
	{
		if (!go.activeInHierarchy || go.tag == "Floor" || (go.layer != 10 && go.layer != 11 && go.layer != 14) || !seen.Add(go)) return;
		Vector3 s = cam.WorldToScreenPoint(centre);
		if (s.z <= 0 || s.x < 0 || s.x > 800 || s.y < 0 || s.y > 480) return;
		System.Console.WriteLine("  target " + go.name + " " + go.tag + " " + (int)System.Math.Round(s.x) + "," + (int)System.Math.Round(s.y));
	}

	// Runs of the same entry are written once with a count: "onebullet_1(Clone)=26 x6".
	static string Compact(List<string> items)
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < items.Count; )
		{
			int n = 1;
			while (i + n < items.Count && items[i + n] == items[i]) n++;
			sb.Append(sb.Length > 0 ? " " : "").Append(items[i]).Append(n > 1 ? " x" + n : "");
			i += n;
		}
		return sb.ToString();
	}
}
