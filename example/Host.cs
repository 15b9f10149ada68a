// The start: does Unity's part for the scripts. It builds the scenes, runs the frames, and passes on
// touches, tilt, UI calls and contacts typed as commands (README.md lists them).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	// Loads scene 0 (main menu) or the game scene (1 run, 2 training: the same scene).
	public static void Load (int level)
	{
		Engine.Clear ();
		// Clearing the pending request before building means AfterFrame sees -1 and does not load
		// the same scene again after the next frame; any level other than 0 builds the game scene.
		Application.levelToLoad = -1;
		if (level == 0) {
			Scenes.MainMenu ();
		} else {
			Scenes.Game ();
		}
	}

	// Runs one command; false once the game has quit.
	public static bool Run (string line)
	{
		// Splitting with RemoveEmptyEntries lets words be separated by several spaces; only the
		// space character separates words here.
		string[] w = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with '#' are skipped and report the game
		// as still running.
		if (w.Length == 0 || w [0].StartsWith ("#")) {
			return true;
		}
		switch (w [0]) {
		case "frames":
			int n = int.Parse (w [1]);
			// The quit check comes before each frame, so "frames 100" stops right after the frame
			// in which the game quit; a count of zero or less runs no frame.
			for (int i = 0; i < n && !Application.quit; i++) {
				Engine.Frame ();
				// A load requested during a frame is done before the next one, so the following
				// frame already runs in the new scene.
				AfterFrame ();
			}
			break;
		case "call":
			// Words after the method name become the arguments, so their count decides which
			// method matches.
			Call (w [1], w [2], w.Skip (3).ToArray ());
			break;
		case "touch":
			Input.SetTouch (new Vector2 (F (w [1]), F (w [2])), TouchPhase.Began);
			break;
		case "drag":
			Input.SetTouch (new Vector2 (F (w [1]), F (w [2])), TouchPhase.Moved);
			break;
		case "lift":
			// A lift ends the touch at its last known position, or at the origin when no touch is
			// down.
			Input.SetTouch (Input.touchCount > 0 ? Input.GetTouch (0).position : Vector2.zero, TouchPhase.Ended);
			break;
		case "tilt":
			Input.acceleration = new Vector3 (F (w [1]), 0, 0);
			break;
		case "hit":
			Hit (w [1], w [2]);
			break;
		case "screen":
			Console.Write (Screen ());
			break;
		case "world":
			Console.Write (World ());
			break;
		default:
			Console.WriteLine ("unknown command: " + w [0]);
			break;
		}
		return !Application.quit;
	}

	static void AfterFrame ()
	{
		// Loading is skipped once the game has quit, even if a level was requested in that same
		// frame.
		if (Application.levelToLoad >= 0 && !Application.quit) {
			Load (Application.levelToLoad);
		}
	}

	static float F (string s)
	{
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	// The K-th active object of that name ("Name#K", K from 1).
	public static GameObject Find (string name)
	{
		int k = 1;
		int hash = name.LastIndexOf ('#');
		// Requiring hash > 0 keeps a name that starts with '#' whole, and LastIndexOf lets names
		// contain '#': "A#B#3" finds the third active "A#B", and a plain "Slot" means "Slot#1".
		// The text after the last '#' must parse as an integer.
		if (hash > 0) {
			k = int.Parse (name.Substring (hash + 1));
			name = name.Substring (0, hash);
		}
		// Inactive objects are dropped before counting, so K counts only active namesakes in the
		// order Engine.objects yields them; a K beyond that count gives null.
		return Engine.objects.Where (o => o.activeInHierarchy && o.name == name).Skip (k - 1).FirstOrDefault ();
	}

	// What a UI control does: calls METHOD on the object's component that has it.
	public static void Call (string objectName, string method, params string[] args)
	{
		GameObject go = Find (objectName);
		if (go == null) {
			Console.WriteLine ("no active object " + objectName);
			return;
		}
		foreach (Component c in go.GetComponents<Component> ()) {
			// Components are tried in GetComponents order, and the first method with the right
			// name and parameter count is used, public or not; parameter types play no part in the
			// choice.
			MethodInfo m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
			if (m != null) {
				ParameterInfo[] p = m.GetParameters ();
				// Each word is converted to its parameter's declared type, so "call X M 0.5"
				// passes 0.5f to a float parameter.
				m.Invoke (c, Enumerable.Range (0, args.Length).Select (i => Arg (args [i], p [i].ParameterType)).ToArray ());
				return;
			}
		}
		Console.WriteLine ("no method " + method + " on " + objectName);
	}

	static object Arg (string s, Type t)
	{
		// This branch needs the GameController-tagged object with an InventoryManager, which only
		// the game scene builds; an ItemID with no weapon passes null.
		if (typeof(Item).IsAssignableFrom (t)) {
			// the inspector's part: a weapon given by its ItemID
			InventoryManager im = GameObject.FindGameObjectWithTag ("GameController").GetComponent<InventoryManager> ();
			return im.GetWeaponFromId (int.Parse (s));
		}
		if (t == typeof(string)) {
			return s;
		}
		// Other types go through Convert.ChangeType with invariant culture, so numbers and bools
		// parse the same on any locale.
		return Convert.ChangeType (s, t, CultureInfo.InvariantCulture);
	}

	// A contact: each gets OnTriggerEnter with the other's collider.
	public static void Hit (string a, string b)
	{
		GameObject ga = Find (a);
		GameObject gb = Find (b);
		if (ga == null || gb == null) {
			Console.WriteLine ("no active object " + (ga == null ? a : b));
			return;
		}
		Collider ca = ga.GetComponent<Collider> ();
		Collider cb = gb.GetComponent<Collider> ();
		ga.SendMessage ("OnTriggerEnter", cb);
		// The check on gb skips the second message if gb no longer counts as alive after ga's
		// handler has run.
		if (gb) {
			gb.SendMessage ("OnTriggerEnter", ca);
		}
	}

	public static string Screen ()
	{
		StringBuilder sb = new StringBuilder ();
		foreach (GameObject root in Engine.objects.Where (o => o.transform.parent == null)) {
			Tree (root.transform, 0, sb, true);
		}
		return sb.ToString ();
	}

	public static string World ()
	{
		StringBuilder sb = new StringBuilder ();
		foreach (GameObject root in Engine.objects.Where (o => o.transform.parent == null)) {
			Tree (root.transform, 0, sb, false);
		}
		return sb.ToString ();
	}

	static void Tree (Transform t, int depth, StringBuilder sb, bool ui)
	{
		GameObject go = t.gameObject;
		// Returning here drops the whole subtree, since children of an inactive object are not
		// active in the hierarchy either.
		if (!go.activeInHierarchy) {
			return;
		}
		bool isUi = t is RectTransform;
		// The filter applies only to printing: children are still visited, and depth counts
		// unprinted ancestors, so a UI object under a world object is printed indented.
		if (isUi == ui) {
			sb.Append (new string (' ', depth * 2)).Append (go.name).Append (ui ? UiState (go) : WorldState (go)).Append ('\n');
		}
		for (int i = 0; i < t.childCount; i++) {
			Tree (t.GetChild (i), depth + 1, sb, ui);
		}
	}

	static string UiState (GameObject go)
	{
		string s = "";
		Text text = go.GetComponent<Text> ();
		if (text != null) {
			// Line breaks become " | " so each object stays on one dump line.
			s += " \"" + text.text.Replace ("\n", " | ").Trim () + "\"";
		}
		Image img = go.GetComponent<Image> ();
		if (img != null) {
			Sprite sp = img.overrideSprite != null ? img.overrideSprite : img.sprite;
			if (sp != null) {
				s += " sprite=" + sp.name;
			}
		}
		Graphic g = go.GetComponent<Graphic> ();
		// Alpha is printed only below 1, with two decimals: 0.5 gives "alpha=0.50".
		if (g != null && g.color.a < 1) {
			s += " alpha=" + g.color.a.ToString ("0.00", CultureInfo.InvariantCulture);
		}
		if (go.GetComponent<RectTransform> ().localScale != Vector3.one) {
			s += " scale=" + go.GetComponent<RectTransform> ().localScale;
		}
		Slider slider = go.GetComponent<Slider> ();
		if (slider != null) {
			// "0.##" drops trailing zeros: 0.5 prints "0.5" and 1 prints "1".
			s += " value=" + slider.value.ToString ("0.##", CultureInfo.InvariantCulture);
		}
		Toggle toggle = go.GetComponent<Toggle> ();
		if (toggle != null) {
			s += toggle.isOn ? " on" : " off";
		}
		Selectable sel = go.GetComponent<Selectable> ();
		if (sel != null && !sel.interactable) {
			s += " disabled";
		}
		return s;
	}

	static string WorldState (GameObject go)
	{
		string s = " " + go.transform.position;
		Animator anim = go.GetComponent<Animator> ();
		if (anim != null && anim.TrueBools.Any ()) {
			s += " [" + string.Join (" ", anim.TrueBools) + "]";
		}
		foreach (AudioSource a in go.GetComponents<AudioSource> ()) {
			if (a.isPlaying && a.clip != null) {
				s += " playing " + a.clip.name;
			}
			if (a.lastOneShot != null) {
				s += " played " + a.lastOneShot.name;
			}
			// Mute wins over volume, so a muted source prints "muted" whatever its volume; an
			// unmuted source at full volume adds nothing.
			if (a.mute || a.volume < 1) {
				s += a.mute ? " muted" : " volume=" + a.volume.ToString ("0.##", CultureInfo.InvariantCulture);
			}
		}
		return s;
	}
}
