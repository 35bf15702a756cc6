/*
 * Shows or hides the move, shoot and soul strike on-screen buttons together by switching their
 * GameObjects. Awake stores the object in Instance.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour {

	public static ButtonControl Instance;

	[Header("On-screen buttons")]
	public MoveButtons moveButtons;
	public ShootButton shootButton;
	public SoulStrikeBtn soulStrikeButton;

	void Awake(){
		Instance = this;
	}

	public void activateButtonControl(bool _active){
		moveButtons.gameObject.SetActive(_active);
		shootButton.gameObject.SetActive(_active);
		soulStrikeButton.gameObject.SetActive(_active);
	}
}
