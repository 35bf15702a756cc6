/*
 * Holds five inspector-assigned sprites, p1 to p5, for other code to read.
 */
using UnityEngine;

public class ArrowPosContainer : MonoBehaviour {
	public Sprite p1;
	public Sprite p2;
	public Sprite p3;
	public Sprite p4;
	public Sprite p5;
}
