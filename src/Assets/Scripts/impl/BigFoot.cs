/*
 * Replays the Big Foot animation on a timer, first ten seconds after start, then every fifteen
 * seconds.
 */
using UnityEngine;

public class BigFoot : MonoBehaviour {

    void Start () {
        InvokeRepeating("appear", 10, 15);
	}

    public void appear()
    {
        gameObject.GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<Animator>().Play(string.Empty);
    }

}
