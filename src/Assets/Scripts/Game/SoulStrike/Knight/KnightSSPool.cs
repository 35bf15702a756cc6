/*
 * A pool of totalEffects inactive copies of the knight soul-strike attack effect, reached through
 * the static ssKnightPool that Awake sets and OnDestroy clears. Start fills the list, and
 * getPooledEffect returns the first inactive copy, or null when all of them are in use.
 */
using UnityEngine;
using System.Collections.Generic;

public class KnightSSPool : MonoBehaviour {

	public static KnightSSPool ssKnightPool;

	public GameObject attackEffect;
	public List<GameObject> effectList;
	
	public int totalEffects=10;

	private void Awake()
	{
		ssKnightPool=this;
	}

	private void Start () 
	{
		effectList=new List<GameObject>();
		fillList();
	}

	void OnDestroy()
	{
		ssKnightPool=null;
	}

	void fillList()
	{
		for(int i=0;i<totalEffects;i++)
		{
			GameObject tmp=Instantiate(attackEffect);
			if(tmp!=null)
			{
				tmp.SetActive(false);
				effectList.Add(tmp);
			}
		}
	}
	
	public GameObject getPooledEffect()
	{
		for(int i=0;i<effectList.Count;i++)
		{
			if(!effectList[i].activeInHierarchy)
			{
				return effectList[i];
			}
		}
		return null;
	}

}
