// Stands in for Unity's UnityEngine.Events namespace, which one script imports and none uses; the delegate gives it a type.
namespace UnityEngine.Events {
	public delegate void UnityAction();
}
