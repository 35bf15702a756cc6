// The start: plays the engine's part for the game's scripts. Loads "Logos", then reads commands from standard input, one a line:
//   wait S | call Type.method [args] | key K | touch X Y | trigger A B | background | show | prefs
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
		case "trigger":
			GameObject a = GameObject.Find (w [1]), b = GameObject.Find (w [2]);
			if (a == null || b == null) { Console.WriteLine ("trigger: no active " + (a == null ? w [1] : w [2])); break; }
			StandIn.Trigger (a, b);
			StandIn.Step (FRAME);
			break;
		case "background": StandIn.Pause (true); StandIn.Run (2 * FRAME); break;
		case "show": Show (); break;
		case "prefs": foreach (var p in StandIn.Prefs.OrderBy (p => p.Key, StringComparer.Ordinal)) Console.WriteLine ("  " + p.Key + " = " + p.Value); break;
		default: Console.WriteLine ("unknown command: " + w [0]); break;
		}
	}

	// A tap on a UI control (or an animation event): the public method on the active component of that type, with the
	// arguments converted (objects by name; a locked control does nothing, a Toggle flips and so calls its handler); then the control's other onClick entries.
	static void Call(string cmd){
		Selectable ctl;
		if (Scenes.Controls.TryGetValue (cmd, out ctl) && ctl != null) {
			if (!ctl.interactable) { Console.WriteLine (cmd + ": the control is disabled"); return; }
			if (ctl is Toggle) { ((Toggle)ctl).isOn = !((Toggle)ctl).isOn; return; }
		}
		if (Invoke (cmd) && Scenes.Also.TryGetValue (cmd, out string also)) Invoke (also);
	}

	static bool Invoke(string cmd){
		string[] w = cmd.Split (' ');
		int dot = Math.Max (0, w [0].LastIndexOf ('.'));
		string type = w [0].Substring (0, dot), name = w [0].Substring (dot + 1);
		MonoBehaviour target = StandIn.All<MonoBehaviour> ().FirstOrDefault (m => m.GetType ().Name == type && m.enabled);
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
