/*
 * Hides the explosion by deactivating its own GameObject when killAfterAnim is called.
 */
using UnityEngine;

public class EnergyExplosion : MonoBehaviour {
	
    public EnergyExplosion ()
	{
	}

    public void killAfterAnim() {
        gameObject.SetActive(false);
    }
}
