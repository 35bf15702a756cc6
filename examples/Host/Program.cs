// The start: plays the engine's part for the game's scripts. Loads "Logos", then reads commands from standard input, one a line:
//   wait S | call Type.method [@Name] [args] | key K | touch X Y | swipe X1 Y1 X2 Y2 | type TEXT | trigger A B | move NAME X Y |
//   background | show | prefs
// Saves last between runs in a file: the first argument, else $WARCHER_PREFS, else warcher-prefs.txt in the working directory.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {
	const float FRAME = 1f / 60;

	public static void Main(string[] args){
		StandIn.PrefsFile = args.Length > 0 ? args [0] : Environment.GetEnvironmentVariable ("WARCHER_PREFS") ?? "warcher-prefs.txt";
		Scenes.Register ();
		SceneManager.LoadScene ("Logos");
		StandIn.Step (FRAME);
		for (string line; (line = Console.ReadLine ()) != null;) {
			string[] w = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) continue;
			try { Command (w); } catch (Exception x) { Console.WriteLine (line + ": " + x.Message); }
		}
	}

	static float F(string s){ return float.Parse (s, CultureInfo.InvariantCulture); }

	static void Command(string[] w){
		switch (w [0]) {
		case "wait": StandIn.Run (F (w [1])); break;
		case "call": Call (string.Join (" ", w.Skip (1))); StandIn.Step (FRAME); break;
		case "key": StandIn.Key (w [1]); StandIn.Run (2 * FRAME); break;
		case "touch": StandIn.Touch (F (w [1]), F (w [2])); StandIn.Run (2 * FRAME); break;
		case "swipe": StandIn.Swipe (F (w [1]), F (w [2]), F (w [3]), F (w [4])); StandIn.Run (3 * FRAME); break;
		case "type":
			InputField field = StandIn.All<InputField> ().FirstOrDefault (Shown);
			if (field == null) { Console.WriteLine ("type: no InputField on screen"); break; }
			field.text = string.Join (" ", w.Skip (1));
			StandIn.Step (FRAME);
			break;
		case "trigger":
			GameObject a = GameObject.Find (w [1]), b = GameObject.Find (w [2]);
			if (a == null || b == null) { Console.WriteLine ("trigger: no active " + (a == null ? w [1] : w [2])); break; }
			StandIn.Trigger (a, b);
			StandIn.Step (FRAME);
			break;
		// where physics would have carried it: the named active object at (X, Y), its body stopped
		case "move":
			GameObject g = GameObject.Find (w [1]);
			if (g == null) { Console.WriteLine ("move: no active " + w [1]); break; }
			g.transform.position = new Vector3 (F (w [2]), F (w [3]), g.transform.position.z);
			if (g.GetComponent<Rigidbody2D> () != null) g.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			StandIn.Step (FRAME);
			break;
		case "background": StandIn.Pause (true); StandIn.Run (2 * FRAME); break;
		case "show": Show (); break;
		case "prefs": foreach (var p in StandIn.Prefs.OrderBy (p => p.Key, StringComparer.Ordinal)) Console.WriteLine ("  " + p.Key + " = " + p.Value); break;
		default: Console.WriteLine ("unknown command: " + w [0]); break;
		}
	}

	// A tap on a UI control (or an animation event): the public method on the active component of that type (with @Name, the
	// one on the object Name or under it), with the arguments converted (objects by name; a locked control, or one not on
	// screen, does nothing; a Toggle flips and so calls its handler); then the control's other onClick entries.
	static void Call(string cmd){
		string[] w = cmd.Split (' ');
		string at = w.Length > 1 && w [1].StartsWith ("@") ? w [1].Substring (1) : null;
		if (at != null) cmd = string.Join (" ", w.Where ((s, i) => i != 1));
		Selectable ctl;
		if (Scenes.Controls.TryGetValue (cmd, out ctl) && at != null) ctl = Target (cmd, at)?.GetComponent<Selectable> () ?? ctl;
		if (ctl != null) {
			if (!ctl.interactable) { Console.WriteLine (cmd + ": the control is disabled"); return; }
			if (!ctl.gameObject.activeInHierarchy || !Shown (ctl)) { Console.WriteLine (cmd + ": the control is not on screen"); return; }
			if (ctl is Toggle) { ((Toggle)ctl).isOn = !((Toggle)ctl).isOn; return; }
		}
		if (Invoke (cmd, at) && Scenes.Also.TryGetValue (cmd, out string also)) Invoke (also, null);
	}

	// the enabled component of the type cmd names, on the object at or under it when at is given
	static MonoBehaviour Target(string cmd, string at){
		string type = cmd.Split (' ') [0];
		type = type.Substring (0, Math.Max (0, type.LastIndexOf ('.')));
		return StandIn.All<MonoBehaviour> ().FirstOrDefault (m => m.GetType ().Name == type && m.enabled && (at == null || Under (m.transform, at)));
	}

	static bool Under(Transform t, string name){
		for (; t != null; t = t.parent) if (t.name == name) return true;
		return false;
	}

	static bool Invoke(string cmd, string at){
		string[] w = cmd.Split (' ');
		string name = w [0].Substring (w [0].LastIndexOf ('.') + 1);
		MonoBehaviour target = Target (cmd, at);
		MethodInfo mi = target?.GetType ().GetMethods ().FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == w.Length - 1);
		if (mi == null) { Console.WriteLine (cmd + ": " + (target == null ? "no active component of that type" : "no such public method")); return false; }
		object[] args = mi.GetParameters ().Select ((p, i) => Arg (w [i + 1], p.ParameterType)).ToArray ();
		try { mi.Invoke (target, args); }
		catch (TargetInvocationException x) { Console.WriteLine (cmd + ": " + x.InnerException.GetType ().Name + ": " + x.InnerException.Message); }
		return true;
	}

	// a GameObject (or its component) by name, else the text converted
	static object Arg(string s, Type t){
		if (t == typeof(GameObject)) return GameObject.Find (s);
		if (typeof(Component).IsAssignableFrom (t)) return GameObject.Find (s)?.GetComponent (t);
		return Convert.ChangeType (s, t, CultureInfo.InvariantCulture);
	}

	// The active scene and every Text on screen (locked buttons named last).
	static void Show(){
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		foreach (Text t in StandIn.All<Text> ())
			if (Shown (t) && t.text != "") Console.WriteLine ("  " + t.name + ": " + t.text.Replace ("\n", " / "));
		string locked = string.Join (", ", StandIn.All<Button> ().Where (b => !b.interactable && Shown (b)).Select (b => b.name));
		if (locked != "") Console.WriteLine ("  locked: " + locked);
	}

	// enabled, with no disabled Canvas or transparent CanvasGroup above it
	static bool Shown(Behaviour b){
		if (!b.enabled) return false;
		for (Transform t = b.transform; t != null; t = t.parent) {
			Canvas c = t.GetComponent<Canvas> ();
			CanvasGroup g = t.GetComponent<CanvasGroup> ();
			if (c != null && !c.enabled || g != null && g.alpha <= 0) return false;
		}
		return true;
	}
}
