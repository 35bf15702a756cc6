using UnityEngine;

//On the explosion arrow's blast: Enemy and EnemyBitRunner give it double damage
public class ExplotionScript : MonoBehaviour {

	public float explotionTime = 0.5f;

	void OnEnable () {
		Invoke("Delete", explotionTime);
	}

	void OnDisable () {
		CancelInvoke("Delete");
	}

	private void Delete(){
		gameObject.SetActive(false);
	}
}
