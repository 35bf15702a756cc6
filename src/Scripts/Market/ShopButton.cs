/*
 * Holds a single integer set in the Inspector; this class itself never reads it.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {

	public int number;
}
