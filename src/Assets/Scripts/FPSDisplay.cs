/*
 * Keeps a running average of frame time that moves 10% of the way toward each new frame's time,
 * and getFPS reports it as whole frames per second, or 0 before any frame.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	public static FPSDisplay fpsDisplay;

	private float deltaTime = 0f;

	void Awake(){
		fpsDisplay = this;
	}

	void Update(){
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	public float getFPS(){
		if (deltaTime <= 0f) {
			return 0f;
		}
		return Mathf.RoundToInt(1.0f / deltaTime);
	}
}
