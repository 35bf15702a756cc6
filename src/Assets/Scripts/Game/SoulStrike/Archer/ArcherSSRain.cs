/*
 * Drives the archer's soul-strike rain. While SoulStrike.soulStrk.isActive, each frame it spawns a
 * pooled projectile at its own position, steps 1.5 units right and shakes the camera, wrapping
 * back to the left once past x=10. Start picks stopTimer from ARCHER_SS_LEVEL, and that value sets
 * how long the rain lasts before Stop ends the strike and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArcherSSRain : MonoBehaviour {
	[Header("Soul Strike Rain Timers")]
	public float arrowRainTimer;
	public float lanceRainTimer;
	public float forkRainTimer;
	private float stopTimer;

	private Hero hero;

	[Space(20f)]
	public Transform arrowForRain;

	public GameObject enemies;
	
	bool ChangePos;
	private bool StopRain;
	Vector2 StartPosition = new Vector2 (-15, 9);
	private int StartPos = -15;
	private int MovedPos= -30;
	
	private bool SSstopped=true;
	
	private void Start () 
	{
		GameObject player=GameObject.FindWithTag("Hero");
		hero=player.GetComponent<Hero>();
		if(WarcherGame.ARCHER_SS_LEVEL==1)
		{
			stopTimer=arrowRainTimer;
		}else if(WarcherGame.ARCHER_SS_LEVEL==2)
		{
			stopTimer=lanceRainTimer;
		}else if(WarcherGame.ARCHER_SS_LEVEL==3)
		{
			stopTimer=forkRainTimer;
		}
	}

	public void reset()
	{
		transform.position= StartPosition;
	}
	
	void Update () 
	{
		// The wrap target alternates with ChangePos between x=-15 and x=-30, so successive sweeps
		// are offset. From -15, seventeen steps of 1.5 reach 10.5, and the wrap happens on the
		// next frame.
		if(transform.position.x > 10)
		{
			if(ChangePos)
				transform.position= new Vector2(StartPos, 9);
			else
				transform.position= new Vector2(MovedPos, 9);	
		}
		
		if(SoulStrike.soulStrk.isActive)
		{
			SSstopped=false;
			if(!StopRain)
			{
				Spawn();
				MoveSpawner();
				CameraShake.camShk.start2Shake();
			}
			// A new timer coroutine starts on every active frame. The first one to finish calls
			// Stop, whose SSstopped guard lets the teardown run only once, and Destroy ends the
			// coroutines still waiting.
			StartCoroutine(MakeItRainTimer());
		}
	}
	
	void Spawn()
	{
		GameObject projectile=ArrowSoulStrikePool.arrowssPool.getPooledProjectile();
		if(projectile!=null)
		{
			projectile.SetActive(true);
			projectile.transform.position=transform.position;
		}
	}

	public void Stop()
	{
		if(SSstopped)
			return;
		StopRain =true;
		// Order matters here: setStopSS clears isActive and returns the hero to idle before the
		// object is destroyed.
		SoulStrike.ActivateArrowsRain=false;
		SoulStrike.soulStrk.setStopSS();
		SSstopped=true;
		hero.deactivateSoulStrike();
		reset();
		Destroy(gameObject);
	}
	
	public void MoveSpawner()
	{
		ChangePos =! ChangePos;
		Vector2 newPos=transform.position;
		newPos.x +=1.5f;
		transform.position=newPos;
	}
	
	IEnumerator MakeItRainTimer()
	{
		yield return new WaitForSeconds(stopTimer);
		Stop();
	}
	
	private void OnCollisionEnter2D(Collision2D _col)
	{
		// A collision with any object not tagged ArrowHit moves the spawner to the origin.
		if(_col.gameObject.tag != "ArrowHit")
		{
			transform.position = new Vector2(0,0);
		}
	}
}
