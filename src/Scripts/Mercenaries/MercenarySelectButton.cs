/*
 * Per-entry popup data: name keys text and unlock checks, num is the chosen id, myTransform places
 * the cursor.
 */
using UnityEngine;

public class MercenarySelectButton : MonoBehaviour {

	[Header("Data")]
	public string name;
	public int num;

	private bool isUnlocked;

	public RectTransform myTransform;
	public Animator myAnim;

	void Start () {
	
	}

	public bool getUnlockStatus () {
		return isUnlocked;
	}
}
