using UnityEngine;

public class BossGiantCalabHand : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Forwards to the static boss instance, so a BossGiantCalab must have awoken first.
	/// </summary>
	public void attack(){
		BossGiantCalab.bossGiantCalab.hitGround ();
	}
}
