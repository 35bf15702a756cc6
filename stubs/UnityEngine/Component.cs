// Stands in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke by name) and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject go;
		internal bool awoke, live, started;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public T GetComponent<T>(){ return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>(){ return go.GetComponentInChildren<T>(); }
		public T[] GetComponents<T>(){ return go.GetComponents<T>(); }
	}

	public class Behaviour : Component {
		internal bool en = true;
		public bool enabled { get { return en; } set { if (en == value) return; en = value; Loop.Refresh(go, false); } }
		public bool isActiveAndEnabled { get { return en && go.activeInHierarchy; } }
		// the engine's own behaviours react to becoming live (active and enabled) or not
		internal virtual void Live(bool on, bool active) {}
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine){ return Loop.Start(this, routine, null); }
		// a target that is not a coroutine is called once, at once
		public Coroutine StartCoroutine(string methodName, object value = null){
			var m = Loop.Method(GetType(), methodName);
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Loop.Call(this, m, value) is IEnumerator e ? Loop.Start(this, e, methodName) : null;
		}
		// only coroutines started by name
		public void StopCoroutine(string methodName){ foreach (Coroutine c in Loop.cos) if (c.owner == (object)this && c.name == methodName) c.done = true; }
		public void StopAllCoroutines(){ foreach (Coroutine c in Loop.cos) if (c.owner == (object)this) c.done = true; }

		public void Invoke(string methodName, float time){ InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate){
			Loop.invokes.Add(new Loop.Inv { m = this, name = methodName, due = Time.t + time, rep = repeatRate });
		}
		public void CancelInvoke(){ foreach (var v in Loop.invokes) if (v.m == (object)this) v.gone = true; }
		public void CancelInvoke(string methodName){ foreach (var v in Loop.invokes) if (v.m == (object)this && v.name == methodName) v.gone = true; }
		public bool IsInvoking(string methodName){ return Loop.invokes.Exists(v => v.m == (object)this && !v.gone && v.name == methodName); }
	}

	public class YieldInstruction {}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> st = new Stack<IEnumerator>();
		internal object wait;
		internal double due;
		internal int ready;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float s;
		public WaitForSeconds(float seconds){ s = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction {
		internal float s;
		public WaitForSecondsRealtime(float time){ s = time; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {}

	/// <summary>
	/// Only isDone is offered here, set by the loop; Unity's AsyncOperation also has progress,
	/// priority, allowSceneActivation and a completed event.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal bool done;
		public bool isDone { get { return done; } }
	}
}
