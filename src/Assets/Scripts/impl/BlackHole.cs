/*
 * Hides this object two seconds after each time it is enabled.
 */
using UnityEngine;
using System.Collections;

public class BlackHole : MonoBehaviour {
    IEnumerator KillOnAnimationEnd() {
        yield return new WaitForSeconds(2);
        gameObject.SetActive(false);
    }

    void OnEnable() {
        StartCoroutine(KillOnAnimationEnd());
    }
}
