/*
 * Spins a ring of three orbs and shows the first N of them. setToActiveOrbs hides all three,
 * rebuilds the list in the order orb1, orb2, orb3, then enables the first _activeOrbs entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulCatcher : MonoBehaviour {

	public GameObject orb1;
	public GameObject orb2;
	public GameObject orb3;
	
	private List<GameObject> orbsList;
	
	private void Start () {
		
	}
	
	private void Update () {
	
		transform.Rotate(0,0,-300*Time.deltaTime);
	}

	public void initList()
	{
		orbsList=new List<GameObject>();
		orbsList.Clear();
		orbsList.Add(orb1);
		orbsList.Add(orb2);
		orbsList.Add(orb3);
	}

	public void setToActiveOrbs(int _activeOrbs)
	{
		deactivate();
		initList();
		// For _activeOrbs 2 this runs with i=0 and 1, enabling orb1 and orb2; a value of 0 or less
		// enables none. The truth test skips a slot whose orb reference is null or destroyed.
		for(int i=0;i<=_activeOrbs-1;i++)
		{
			if(orbsList[i])
			{
				orbsList[i].SetActive(true);
			}
		}
	}

	public void activate()
	{
		orb1.SetActive(true);
		orb2.SetActive(true);
		orb3.SetActive(true);
	}

	public void deactivate()
	{
		orb1.SetActive(false);
		orb2.SetActive(false);
		orb3.SetActive(false);
	}
}
