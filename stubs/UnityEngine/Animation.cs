// Stands in for Unity's Animator (state kept; animation events come from the StandIn registry, as the clips would fire them), AudioSource and AudioClip (nothing is heard).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Animator : Behaviour {
		internal class Ev { public GameObject go; public string goName, state, method; public float t; public object arg; }
		internal class Pend { public float left; public Ev e; }
		internal static List<Ev> events = new List<Ev>();

		[NonSerialized] internal string state = "";
		[NonSerialized] internal List<Pend> pend = new List<Pend>();
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public float speed { get; set; } = 1;
		public bool isInitialized { get { return live; } }

		// a new state cancels the events still pending from the last one; the state already playing goes on (as Unity's Play does),
		// one whose events have all fired has ended (its controller moved on) and starts again
		public void Play(string stateName){
			if (stateName != "" && stateName == state && pend.Count > 0) return;
			state = stateName;
			pend = new List<Pend>();
			foreach (Ev e in events) if (e.state == stateName && (e.go != null ? e.go == go : e.goName == Base(go.nm))) pend.Add(new Pend { left = e.t, e = e });
			if (pend.Count > 0 && !Loop.anims.Contains(this)) Loop.anims.Add(this);
		}
		public void SetTrigger(string name){ Play(name); }
		public void SetBool(string name, bool value){ bools[name] = value; }

		static string Base(string n){ while (n.EndsWith("(Clone)")) n = n.Substring(0, n.Length - 7); return n; }

		// deactivation resets the animator; becoming active plays the entry state ""
		internal override void Live(bool on, bool active){
			if (!active) { state = ""; pend.Clear(); }
			else if (on && state == "" && pend.Count == 0) Play("");
		}

		internal void Tick(float dt){
			if (!live || dead) return;
			foreach (Pend p in pend) p.left -= dt * speed;
			for (;;) {
				List<Pend> l = pend;
				int i = l.FindIndex(p => p.left <= 1e-5f);
				if (i < 0 || !live) return;
				Ev e = l[i].e;
				l.RemoveAt(i);
				Loop.SendAll(go, e.method, e.arg);
			}
		}

		internal static void CloneEvents(Dictionary<object, object> map){
			foreach (Ev e in events.ToArray())
				if (e.go != null && map.TryGetValue(e.go, out object g)) events.Add(new Ev { go = (GameObject)g, state = e.state, t = e.t, method = e.method, arg = e.arg });
		}
	}

	public sealed class AudioClip : Object {
		internal float len;
		internal AudioClip() {}
		public float length { get { return len; } }
	}

	public sealed class AudioSource : Behaviour {
		bool on;
		double at;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public float spatialBlend { get; set; }
		// playing until stopped, or until the clip's length (when it has one) has passed
		public bool isPlaying { get { return on && (clip == null || clip.len <= 0 || Time.rt < at + clip.len); } }
		public void Play(){ on = true; at = Time.rt; }
		public void Pause(){ on = false; }
		public void Stop(){ on = false; }
		public void PlayOneShot(AudioClip clip){}
		public void PlayOneShot(AudioClip clip, float volumeScale){}
	}
}
