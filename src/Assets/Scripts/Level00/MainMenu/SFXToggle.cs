using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds only a Toggle reference set in the Inspector; Start and Update do nothing.
/// </summary>
public class SFXToggle : MonoBehaviour {

    public Toggle SfxButton;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
