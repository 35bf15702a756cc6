/*
 * Keeps level-up particles 0.1 units above the object tagged Hero. Start throws if no object has
 * that tag, and the timer started on the first frame destroys the particles after about 0.2
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class LvLUpParticles : MonoBehaviour {

	Hero hero;
    public LvLUpParticles ()
	{
	}

	// Use this for initialization
	void Start ()
	{
		GameObject heroGO = GameObject.FindWithTag ("Hero");
		hero = heroGO.GetComponent<Hero> ();
	}
	
	IEnumerator KillOnAnimationEnd()
	{
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
        StartCoroutine(KillOnAnimationEnd());

        Vector3 curPos = hero.transform.position;
        curPos.y += 0.1f;
		transform.position = curPos;

        
	
	}
}
