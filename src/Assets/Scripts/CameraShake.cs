/*
 * Shakes the camera for shakeTime seconds after start2Shake. Each frame offsets x and y by random
 * values within ±shakeAmount (±0.1 by default), then returns to zero offset.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public static CameraShake camShk;

	public float shakeTime = 0.25f;
	public float shakeAmount = 0.1f;

	private float shakeLeft;
	private Vector3 shakeOffset = Vector3.zero;

	void Awake(){
		camShk = this;
	}

	public void start2Shake(){
		shakeLeft = shakeTime;
		enabled = true;
	}

	void Update(){
		if (shakeLeft <= 0f) {
			return;
		}
		shakeLeft -= Time.deltaTime;
		// The frame on which time runs out removes the offset instead of adding a new one.
		if (shakeLeft > 0f) {
			setOffset(new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f));
		} else {
			setOffset(Vector3.zero);
		}
	}

	void OnDisable(){
		// Disabling mid-shake stops it and takes the offset back out.
		shakeLeft = 0f;
		setOffset(Vector3.zero);
	}

	// moves the camera by the new offset only, so other moves of the camera are kept
	void setOffset(Vector3 _offset){
		transform.position = transform.position - shakeOffset + _offset;
		shakeOffset = _offset;
	}
}
