// Stands in for Unity's UnityEngine.Events namespace, which one script imports and none uses; the host wires Toggle listeners with it.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> {
		List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();
		public void AddListener(UnityAction<T0> call){ calls.Add (call); }
		public void Invoke(T0 arg0){ foreach (UnityAction<T0> c in calls.ToArray ()) c (arg0); }
	}
}
