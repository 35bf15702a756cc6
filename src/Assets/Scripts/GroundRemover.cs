/*
 * Brings a digger up through a ground opening. After 1.5 s it plays the opening animation, moves
 * the chosen child to its own position, activates it and pushes it upward. Once that child is
 * inactive again, it deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class GroundRemover : MonoBehaviour {

	private Transform enemyToShow;
	private bool enemySpawn;
	public int zombieType;

	void Start () {
		if (zombieType == 1){
			enemyToShow = transform.Find("zombieA1");
		}else{
			enemyToShow = transform.Find("zombieB1");
		}
	}
	
	void OnEnable () {
		StartCoroutine("moveGround");
		Utils.DebugLog("Calling Zombie");
		enemySpawn = false;
	}
	
	void Update () {
		// enemySpawn is cleared on enable, so the opening is not hidden before its enemy has come
		// out.
		if (!enemyToShow.gameObject.activeInHierarchy && enemySpawn){
			gameObject.SetActive(false);
		}
	}
	
	public IEnumerator moveGround(){
		yield return new WaitForSeconds(1.5f);
		GetComponent<Animator>().Play("GroundRmvOut");
		enemyToShow.transform.position = transform.position;
		enemyToShow.gameObject.SetActive(true);
		enemySpawn = true;
		enemyToShow.GetComponent<Digger>().exitToSurface();
	}
}
