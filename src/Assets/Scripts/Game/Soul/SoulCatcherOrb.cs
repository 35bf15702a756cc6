/*
 * Spins an orb at 300 degrees per second, the opposite direction to SoulCatcher's -300.
 */
using UnityEngine;

public class SoulCatcherOrb : MonoBehaviour {

	private void Start () {
		
	}
	
	private void Update () {
		transform.Rotate(0,0,300*Time.deltaTime);
	}

	void OnTriggerEnter2D(Collider2D _col)
	{
	}
}
