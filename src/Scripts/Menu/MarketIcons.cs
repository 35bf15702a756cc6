/*
 * Bobs the object without end, starting once from Start. moveUp raises it 0.2 units over 0.3
 * seconds, and its completion callback calls moveDown. moveDown lowers it 0.2 units over 0.5
 * seconds and calls moveUp again.
 */
using UnityEngine;

public class MarketIcons : MonoBehaviour {
	// Use this for initialization
	void Start () {
        moveUp();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//arriba
	public void moveUp(){
		iTween.MoveTo(gameObject, iTween.Hash(
            "y", transform.position.y + 0.2f,
            "oncomplete", "moveDown",
            "easetype", iTween.EaseType.easeInOutSine,
            "time", 0.3f
            ));
	}
	//abajo
	public void moveDown(){
		iTween.MoveTo(gameObject, iTween.Hash(
            "y", transform.position.y - 0.2f,
            "oncomplete", "moveUp",
            "easetype", iTween.EaseType.easeInOutSine,
            "time", 0.5f
            ));
	}
}
