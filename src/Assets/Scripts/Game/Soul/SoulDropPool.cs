/*
 * A fixed-size pool of soul objects, reached through the static soulDropPool field. Start creates
 * totalIndDrops inactive copies of soulObj, and dropSoul enables the first inactive one at a given
 * position. A soul returns to the pool simply by becoming inactive again.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulDropPool : MonoBehaviour {

	public static SoulDropPool soulDropPool;

	public GameObject soulObj;

	public List<GameObject> soulList;

	public int totalIndDrops=15;

	private void Awake()
	{
		soulDropPool=this;
	}

	private void Start()
	{
		soulList=new List<GameObject>();
		fillList();
	}

	public void fillList()
	{
		for(int i=0;i<totalIndDrops;i++)
		{
			GameObject obj=Instantiate(soulObj);
			obj.SetActive(false);
			soulList.Add(obj);
		}
	}
	
	public void dropSoul(Vector2 _position)
	{
		GameObject newSoul=getPooledSoul();
		// When all totalIndDrops souls are active, the drop is skipped silently.
		if(newSoul==null)
			return;
		// Enabling runs the soul's OnEnable before its position is set on the next line.
		newSoul.SetActive(true);
		newSoul.transform.position=_position;
	}

	public GameObject getPooledSoul()
	{
		for(int i=0;i<soulList.Count;i++)
		{
			if(!soulList[i].activeInHierarchy)
			{
				return soulList[i];
			}
		}
		return null;
	}
}
