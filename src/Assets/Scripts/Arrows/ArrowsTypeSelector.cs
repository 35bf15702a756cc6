using UnityEngine;

public class ArrowsTypeSelector : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D _col) {
		if (_col.gameObject.tag == "Ground") {
            // Stops further downward acceleration on Ground contact. Existing velocity is kept.
            GetComponent<Rigidbody2D>().gravityScale	= 0;
		}
	}
	
}
