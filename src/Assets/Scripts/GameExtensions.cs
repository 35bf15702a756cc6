/*
 * Helpers for lists, transforms and particle systems: a list used as a menu stack, an in-place
 * shuffle, a position setter that keeps z, and an emission rate setter.
 */
using System.Collections.Generic;
using UnityEngine;

public static class GameExtensions {

	// Top of a menu stack.
	public static T Last<T>(this List<T> _list){
		// An empty stack gives default(T), which is null for reference types, instead of throwing.
		return _list.Count > 0 ? _list[_list.Count - 1] : default(T);
	}

	// Removes and returns the top of a menu stack.
	public static T PopLast<T>(this List<T> _list){
		// Unlike Last, there is no empty check: on an empty list the index is -1 and the call
		// throws.
		T last = _list[_list.Count - 1];
		_list.RemoveAt(_list.Count - 1);
		return last;
	}

	public static void Shuffle<T>(this IList<T> _list){
		// Fisher–Yates: each index from the end swaps with a random index at or below it.
		// Random.Range's int upper bound is exclusive, hence i + 1.
		for (int i = _list.Count - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			T temp = _list[i];
			_list[i] = _list[j];
			_list[j] = temp;
		}
	}

	public static void changeXY(this Transform _transform, float _x, float _y){
		_transform.position = new Vector3(_x, _y, _transform.position.z);
	}

	public static void SetEmissionRate(this ParticleSystem _particles, float _rate){
		_particles.emissionRate = _rate;
	}
}
