using UnityEngine;

public class SpriteHit : MonoBehaviour {

	/// <summary>
	/// Unlike Tower, this class never reads these hit fields itself.
	/// </summary>
	public Sprite hitSpr;
	
	public bool hitted;
	public float hitTime = 0.1f;
	private float lastHitTime;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
