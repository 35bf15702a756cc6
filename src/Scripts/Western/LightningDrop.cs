/*
 * Each time it is enabled, the lightning snaps to height 4.3 at its current x. KillOnAnimationEnd
 * deactivates its object.
 */
using UnityEngine;

public class LightningDrop : MonoBehaviour {

	private void KillOnAnimationEnd()
    {
        this.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        // Going through a Vector2 also sets z to 0 when the position is written back.
        Vector2 lightningPositionY = transform.position;
        lightningPositionY.y = 4.3f;
        transform.position = lightningPositionY;

    }
}
