// Stands in for Unity's UnityEngine.EventSystems (UI base behaviour and the event system holding the selection).
namespace UnityEngine.EventSystems {
	public abstract class UIBehaviour : MonoBehaviour {}

	public class EventSystem : UIBehaviour {
		GameObject selected;
		public static EventSystem current { get; set; }
		void OnEnable(){ current = this; }
		public void SetSelectedGameObject(GameObject selected){ this.selected = selected; }
	}
}
