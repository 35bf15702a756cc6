/*
 * A button target that finds the object tagged Hero in Start and forwards activateSoulStrike to
 * that hero's callSoulStrike.
 */
using UnityEngine;

public class SoulStrikeButton : MonoBehaviour {

	private Hero hero;

	private void Start()
	{
		GameObject player=GameObject.FindWithTag("Hero");
		hero=player.GetComponent<Hero>();
	}
	
	private void Update()
	{

	}
	
	public void activateSoulStrike()
	{
		hero.callSoulStrike();
	}
}
