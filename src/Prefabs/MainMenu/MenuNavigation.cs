using UnityEngine;
using UnityEngine.EventSystems;

public class MenuNavigation : MonoBehaviour {
	
	public GameObject defaultButton;
	
	// Use this for initialization
	void Start () {
		// Gives keyboard or controller navigation a starting selection.
		EventSystem.current.SetSelectedGameObject(defaultButton);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
