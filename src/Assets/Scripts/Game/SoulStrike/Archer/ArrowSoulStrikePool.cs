/*
 * Creates totalProjectiles inactive projectiles up front for the archer rain and hands out
 * inactive ones on request. The static arrowssPool is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArrowSoulStrikePool : MonoBehaviour {

	public static ArrowSoulStrikePool arrowssPool;
	
	[Header("Projectile types")]
	public GameObject projectileObjArrow;
	public GameObject projectileObjLance;
	public GameObject projectileObjFork;

	public GameObject projectileObj;
	public List<GameObject> projectileeffectList;

	public int totalProjectiles=500;

	private void Awake()
	{
		arrowssPool=this;
	}

	private void Start () 
	{
		// The projectile prefab follows ARCHER_SS_LEVEL 1, 2 or 3; any other level keeps whatever
		// projectileObj was assigned in the inspector.
		if(WarcherGame.ARCHER_SS_LEVEL==1)
		{
			projectileObj=projectileObjArrow;
		}else if(WarcherGame.ARCHER_SS_LEVEL==2)
		{
			projectileObj=projectileObjLance;
		}else if(WarcherGame.ARCHER_SS_LEVEL==3)
		{
			projectileObj=projectileObjFork;
		}
		projectileeffectList=new List<GameObject>();
		fillList();
	}

	void OnDestroy()
	{
		arrowssPool=null;
	}

	void fillList()
	{
		for(int i=0;i<totalProjectiles;i++)
		{
			GameObject tmp=Instantiate(projectileObj);
			if(tmp!=null)
			{
				tmp.SetActive(false);
				projectileeffectList.Add(tmp);
			}
		}
	}
	
	public GameObject getPooledProjectile()
	{
		// A linear scan from the start, so with the default of 500 one call can check up to 500
		// entries. It returns null when every projectile is active, a case ArcherSSRain.Spawn
		// checks for.
		for(int i=0;i<projectileeffectList.Count;i++)
		{
			if(!projectileeffectList[i].activeInHierarchy)
			{
				return projectileeffectList[i];
			}
		}
		return null;
	}
	
	void clearList()
	{
		projectileeffectList.Clear();
	}

	void Update () 
	{
	
	}
}
