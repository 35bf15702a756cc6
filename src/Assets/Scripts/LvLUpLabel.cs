/*
 * Keeps a level-up label 0.9 units above the object tagged Hero. Update starts a new timer every
 * frame, so the first timer destroys the label about 1.05 seconds after its first frame.
 */
using UnityEngine;
using System.Collections;

public class LvLUpLabel: MonoBehaviour {
    

  	Hero hero;
    public LvLUpLabel ()
	{
	}



	void Start ()
	{
		GameObject heroGO = GameObject.FindWithTag ("Hero");
		hero = heroGO.GetComponent<Hero> ();
	}

    IEnumerator KillOnAnimationEnd()
	{
        yield return new WaitForSeconds(1.05f);
		Destroy(gameObject);
	}
	
	void Update ()
	{
        StartCoroutine(KillOnAnimationEnd());

        Vector3 curPos = hero.transform.position;
        curPos.y += 0.9f;
		transform.position = curPos;

        
	
	}
}
