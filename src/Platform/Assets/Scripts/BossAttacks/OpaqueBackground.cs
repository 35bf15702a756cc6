/*
 * A full-screen fade overlay. Start makes it transparent at once, and turnOn and turnOff fade it
 * in or out over fadeTime seconds.
 */
using UnityEngine;

public class OpaqueBackground : MonoBehaviour
{
	public static OpaqueBackground Instance;
	public float fadeTime = 2.5f;

	void Awake()
	{
		Instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		iTween.FadeTo(gameObject, 0, 0f);
	}

	void Update ()
	{

	}

	public void turnOn()
	{
		iTween.FadeTo(gameObject, 1, fadeTime);
	}

	public void turnOff()
	{
		iTween.FadeTo(gameObject, 0, fadeTime);
	}
}
