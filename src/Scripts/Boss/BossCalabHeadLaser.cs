/*
 * Toggles the laser's polygon collider, playing a sound when it turns on; endLaser also hands
 * control back to BossCalabHead to reopen its gem.
 */
using UnityEngine;

public class BossCalabHeadLaser : MonoBehaviour
{
	
	void Start ()
	{
		
	}

	public void activateLaser ()
	{
		SoundEffects.Instance.playBossCalabLaser ();
		GetComponent<PolygonCollider2D> ().enabled = true;
	}

	public void deactivateLaser ()
	{
		GetComponent<PolygonCollider2D> ().enabled = false;
	}

	public void endLaser ()
	{
		GetComponent<PolygonCollider2D> ().enabled = false;
		BossCalabHead.Instance.deactivateLaser ();
	}

	void Update ()
	{
		
	}
}
