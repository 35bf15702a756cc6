using UnityEngine;

public class MovementArrowRain : MonoBehaviour {

	//Lances and forks pierce: they are not removed when they hit
	public bool dontRemove;
	public float speedX = 4f;
	public float speedY = -16f;
	public float lifeTime = 2f;

	private void OnEnable(){
		GetComponent<Rigidbody2D>().velocity = new Vector2(speedX, speedY);
		Invoke("Delete", lifeTime);
	}

	private void OnDisable(){
		CancelInvoke("Delete");
	}

	private void Delete(){
		gameObject.SetActive(false);
	}
}
