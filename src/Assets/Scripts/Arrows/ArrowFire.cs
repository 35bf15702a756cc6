/*
 * Turns an arrow into fire: a collision, a trigger with an Enemy-tagged object, or an
 * afterHitEnemy call hides the arrow and spawns a fireDrop copy where it was.
 */
using UnityEngine;

public class ArrowFire : MonoBehaviour {

	public Transform fireDrop;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D _col) {
		// Pins the body so it stops rotating and being moved by physics once it has hit something.
		GetComponent<Rigidbody2D>().freezeRotation	= true;
		GetComponent<Rigidbody2D>().isKinematic		= true;
        Utils.DebugLog("ARROW Collision Fire");
        invokeFire();
	}

    void OnTriggerEnter2D(Collider2D _col) {
        Utils.DebugLog("ARROW Trigger Fire");
        if (_col.gameObject.tag == "Enemy") {
            invokeFire();
        }
    }

    private void invokeFire() {
        Utils.DebugLog("");
        gameObject.SetActive(false);
        dropFire();
    }
    
	public void afterHitEnemy() {
        Utils.DebugLog("AFTER HIT FIRE");
        invokeFire();
	}

	public void dropFire() {
		// The arrow is already inactive here, but its transform still gives the hit point.
		Transform fDrop = Instantiate(fireDrop);
		fDrop.position = transform.position;
	}
	
}
