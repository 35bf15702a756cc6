/*
 * Plays the magic sound on Start and branches on two flags. A plain door plays the door sound and
 * summons, hides or sends on Coronya's hero. An Otylea door hides that boss, and an intro door
 * hides the intro heroes. If both flags are set, teleportHero takes the Otylea branch.
 */
using UnityEngine;

public class MagicDoor : MonoBehaviour {

    public bool isOtyleaDoor;
    public bool isIntroDoor;

	// Use this for initialization
	void Start () {
        SoundEffects.Instance.playCoronyaMagic();
	}

    public void summonHero () {
        if(!isOtyleaDoor && !isIntroDoor) {
            Coronya.Instance.summonHero();
            SoundEffects.Instance.playCoronyaDoor();
        }
    }

    public void teleportHero () {
        if(isOtyleaDoor) {
            BossOtylea.Instance.hide();
        }
        else if(isIntroDoor) {
            IntroManager.Instance.hideHeroes();
        }
        else {
            SoundEffects.Instance.playCoronyaDoor();
            Coronya.Instance.hideHero();
        }
    }

    public void coronyaExit () {
        if(!isOtyleaDoor && !isIntroDoor) {
            Coronya.Instance.goToNextLevelExit();
        }
    }
}
