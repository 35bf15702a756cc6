using UnityEngine;

public class HeroWeapon : MonoBehaviour {

	//Weapon in hand (only the Knight has one, set by Knight.changeWeapon); it hits only in the attack pose
	private GameObject weapon;

	public float idleAngle = 30f;
	public float atkAngle = -60f;
	public float airAngle = 90f;

	public void setWeapon(GameObject _weapon){
		weapon = _weapon;
		setIdle();
	}

	public void setIdle(){
		setPose(idleAngle, false);
	}

	public void setAtk(){
		setPose(atkAngle, true);
	}

	public void setAir(){
		setPose(airAngle, false);
	}

	private void setPose(float _angle, bool _canHit){
		if(weapon == null){
			return;
		}
		weapon.transform.eulerAngles = new Vector3(0, 0, _angle);
		weapon.GetComponent<BoxCollider2D>().enabled = _canHit;
	}
}
