using UnityEngine;

public class MagicAttack : MonoBehaviour {

    private float speed = 4.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
    void FixedUpdate () {
     
	}

    /// <summary>
    /// Sets the horizontal velocity to +4, so the attack always moves in the positive x direction.
    /// The vertical velocity is left as it is. This needs a Rigidbody2D on the same object.
    /// </summary>
    public void move() {
        Vector2 temp = new Vector2(speed, GetComponent<Rigidbody2D>().velocity.y);
        GetComponent<Rigidbody2D>().velocity = temp;
    }
}
