/*
 * Chooses which hero object is active and grants starting gold on the first level. Awake publishes
 * the instance in hLdr and calls loadAll: in test mode it forces WarcherGame.characterSelected
 * from TestConfigLoader and disables the other two prefab references, and otherwise it disables
 * every child and enables the selected character's object. Start adds that character's gold only
 * on LEVEL_1.
 */
using UnityEngine;

public class HeroLoader : MonoBehaviour {

	public static HeroLoader hLdr;

	private GameObject curHero;
	private bool testMode = true;
	private int charSelected = WarcherGame.ARCHER;

	[Header("Starting Gold")]
	public int archerGold;
	public int mageGold;
	public int kinaGold;

	[Header("Prefab reference")]
	public GameObject archer;
	[Header("Prefab reference")]
	public GameObject wizard;
	[Header("Prefab reference")]
	public GameObject knight;


	// Use this for initialization
	void Awake(){
		hLdr = this;
		loadAll();
	}

	void Start () {

		if(WarcherGame.currentLevel != WarcherGame.LEVEL_1){
			return;
		}


		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			GoldManager.Instance.addGold(archerGold);
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			GoldManager.Instance.addGold(mageGold);
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			GoldManager.Instance.addGold(kinaGold);
		}
	}

	public void loadAll(){
		//TEST CHARACTER
		testMode = TestConfigLoader.testConf.getTestMode();
		charSelected = TestConfigLoader.testConf.getCharacterSelected();
		
		if(testMode){
			//HERO TEST
			WarcherGame.characterSelected = charSelected;
			if(charSelected == WarcherGame.ARCHER){
				if(wizard != null){
					wizard.SetActive(false);
				}
				if(knight != null){
					knight.SetActive(false);
				}
			}else if(charSelected == WarcherGame.WIZARD){
				if(archer != null){
					archer.SetActive(false);
				}
				if(knight != null){
					knight.SetActive(false);
				}
			}else if(charSelected == WarcherGame.KNIGHT){
				if(archer != null){
					archer.SetActive(false);
				}
				if(wizard != null){
					wizard.SetActive(false);
				}
			}
			return;
		}

		// Disabling all children first leaves only the selected character enabled among them.
		for(int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		} 

		if(WarcherGame.characterSelected == WarcherGame.ARCHER){
			archer.SetActive(true);
		}else if(WarcherGame.characterSelected == WarcherGame.WIZARD){
			wizard.SetActive(true);
		}else if(WarcherGame.characterSelected == WarcherGame.KNIGHT){
			knight.SetActive(true);
		}
	}

	/// <summary>
	/// Cleared so the static reference does not outlive this object.
	/// </summary>
	void OnDestroy(){
		hLdr = null;
	}
}
