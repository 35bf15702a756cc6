/*
 * A floating ally that stays beside the wizard and periodically heals the hero. Start places it at
 * the wizard's summon point and starts two timers: one flips the bob direction every 0.6 seconds,
 * the other calls heal after 15 seconds and then every 15. heal only raises isHealing. FixedUpdate
 * then steers toward a spot offset by (0.8, 0.2) from the summon point, and on arrival plays the
 * heal animation and shows the effect. returnToPos clears the healing state, so FixedUpdate goes
 * back to bobbing or following.
 */
using UnityEngine;

public class MiniSummonHealer : MonoBehaviour {

	public static MiniSummonHealer miniSHealer; //Singleton 

	private Hero hero;
	public bool isDead;
	private Transform healEffect;
	private Transform lifePlus;
	private GameObject ingameShop;

	public bool isHealing;
	public bool isGoingToHeal;
	public bool isOnHealingPos;

	private float speedY = 0.2f;

	void Awake(){
		miniSHealer = this;
	}

	// Use this for initialization
	void Start () {
		// Because speedY flips at once and then every 0.6 seconds, levitate alternates between
		// +0.2 and -0.2 vertical speed, which makes the summon bob.
		InvokeRepeating ("changeDirection", 0, 0.6f);

		GameObject heroOBJ = GameObject.FindWithTag ("Hero");
		hero = heroOBJ.GetComponent<Hero> ();

		ingameShop = GameObject.FindWithTag ("IngameShop");

		healEffect = this.transform.Find ("msHealerPower1");
		lifePlus = transform.Find ("life+1");
		// The life+1 marker stays hidden until increaseLife shows it, and returnToPos hides it
		// again.
		lifePlus.gameObject.SetActive (false);

		this.transform.position = Wizard.wiz.getMiniSumPos();

		InvokeRepeating ("heal", 15, 15);

	}

	public void returnToPos(){
		isOnHealingPos = false;
		lifePlus.gameObject.SetActive (false);
		healEffect.gameObject.SetActive (false);
		GetComponent<Animator> ().Play ("msHealerIdle");
		isHealing = false;
	}

	//INCREASE HERO LIFE
	public void increaseLife(){
		SoundEffects.Instance.playMiniSummonHeal ();
		lifePlus.gameObject.SetActive (true);
		LifeManager.lifeMngr.increceLife ();
	}

	public void heal(){
		// While the in-game shop is open, a scheduled heal is skipped outright rather than
		// deferred to a later tick.
		if (ingameShop.GetComponent<IngameShop> ().isShopOpen) {
			return;
		}
		isHealing = true;
	}
		
	void FixedUpdate(){
		// Only the first step after the hero dies or is defeated plays the summon animation and
		// skips movement; once isDead is set, later steps move as usual.
		if (hero.isDead == true || hero.isDefeated == true) {
			if (isDead == false) {
				isDead = true;
				GetComponent<Animator> ().Play ("msHealerSummon");
				return;
			}
		}

		if(isHealing == true){
			followMageHealing ();
		}
		else if(isOnPlace() == true){
				levitate ();
		}
		else if(isHealing == false){
			followMage ();
		}
	}

	public void levitate(){
		Vector2 speedLeft = new Vector2 (GetComponent<Rigidbody2D>().velocity.x, speedY);
		GetComponent<Rigidbody2D> ().velocity = speedLeft;
	}

	//CHECK IF IS ON PLACE
	public bool isOnPlace(){
		Vector2 pos = Wizard.wiz.getMiniSumPos();
		// In place means x within 0.2 on either side and y strictly between pos.y and pos.y + 0.2,
		// so a summon just below the point counts as away and keeps following.
		if(transform.position.y < pos.y + 0.2f){
			if(transform.position.y > pos.y){
				if(transform.position.x < pos.x + 0.2f){
					if(transform.position.x > pos.x - 0.2f){
						return true;
					}
				}
			}
		}
		return false;
	}

	// FOLLOW
	public void followMage(){
		transform.position += (Wizard.wiz.getMiniSumPos() - transform.position).normalized * 3 * Time.deltaTime;	
	}

	//FOLLOW IF HEALING
	public void followMageHealing(){

		// Once the healing spot is reached, the position is pinned to it on every step, so the
		// summon tracks the wizard while the heal animation plays.
		if(isOnHealingPos == true){
			this.transform.position = Wizard.wiz.getMiniSumPos () + new Vector3 (0.8f, 0.2f);
			GetComponent<Animator>().Play ("msHealerHeal");
			healEffect.gameObject.SetActive (true);
		}
		else if(isOnHealingPos == false){
			transform.position += ((Wizard.wiz.getMiniSumPos() + new Vector3 (0.8f, 0.2f)) - transform.position).normalized * 2 * Time.deltaTime;	

			Vector2 pos = (Vector2)(Wizard.wiz.getMiniSumPos() + new Vector3 (0.8f, 0.2f));
			// Arrival uses a tighter 0.05 box, which again only accepts positions above the target
			// in y.
			if(transform.position.y < pos.y + 0.05f){
				if(transform.position.y > pos.y){
					if(transform.position.x < pos.x + 0.05f){
						if(transform.position.x > pos.x - 0.05f){
							isOnHealingPos = true;
						}
					}
				}
			}
		}

	}

	// DISMISS SUMMON
	public void dismiss(){
		Destroy (gameObject);
	}

	public void changeDirection(){
		speedY *= -1;
	}

	public void Delete(){
		if (hero.isDead == true || hero.isDefeated == true) {
			Destroy (gameObject);
		}
	}

}
