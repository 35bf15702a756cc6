/*
 * Pools 50 rain projectiles and gives each one the speed when it is created. startRain fires a row
 * every 1.5 seconds, and stopRain cancels the rows after 4 seconds. It then tells Saghot or
 * BossOtylea, chosen by WarcherGame.currentBoss, that the rain is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossWitchRain : MonoBehaviour
{
	public static BossWitchRain bossWitchRain;
	private float offset;
	public GameObject objToThrow;
	public List<GameObject> objList;  //lista con los proyectiles pooled
	private int totObjs = 50; //numero maximo de objetos
	private float initPos = -1.5f;
	public float speed = 3f;
	
	void Awake()
	{
		bossWitchRain = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		fillList();
	}

	public void startRain()
	{
		InvokeRepeating("activateRain", 0.0f, 1.5f);
		StartCoroutine("stopRain");
	}

	public void activateRain()
	{
		// Nine shots per row, with i running from 0 to 8. On the first row x runs -1.5, 1.5, …
		// 22.5. After i == 8 it resets to -3.5, so later rows run -3.5 … 20.5. A shot skipped for
		// an empty pool also skips its step and its reset.
		for (int i = 0; i <= 8; i++)
		{
			GameObject temp = getPooledProjectile();
			if (temp != null)
			{
			temp.SetActive(true);
			temp.transform.position = new Vector2(initPos, 9f);
			initPos = initPos + 3f;
			if (i == 8)
				{
					initPos = -3.5f;
				}
			}
		}
	}

	public IEnumerator stopRain()
	{
		// A 4 second wait with shots at 0, 1.5 and 3 seconds leaves exactly three rows before the
		// cancel.
		yield return new WaitForSeconds(4f);
		CancelInvoke("activateRain");
		if (WarcherGame.currentBoss != WarcherGame.BOSS_SAGHOT)
		{
			BossOtylea.Instance.stopRain();
		} else
		{
			Saghot.Instance.stopRain();
		}
	}

	private void fillList()
	{
		for (int i = 0; i < totObjs; i++)
		{
			GameObject pooledProjectile = Instantiate(objToThrow);
			if (pooledProjectile != null)
			{
				pooledProjectile.SetActive(false);
				pooledProjectile.GetComponent<MovementWitchRain>().setSpeed(speed);
				objList.Add(pooledProjectile);
			}
		}
	}
	
	public GameObject getPooledProjectile()
	{
		for (int i = 0; i < objList.Count; i++)
		{
			if (!objList[i].activeInHierarchy)
			{
				return objList[i];
			}
		}
		return null;
	}
}
