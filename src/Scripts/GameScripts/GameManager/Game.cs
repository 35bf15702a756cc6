/*
 * Stores the instance that woke last in the static game field.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	public static Game game;

	private void Awake() {
		game = this;
	}

	private void Update() {
	}
}
