/*
 * Shows only the in-game shop that matches the current hero: archer, wizard or knight. Awake
 * stores this component in the static inShopLoader and calls loadAll at once, so
 * TestConfigLoader.testConf must already be set by then. OnDestroy clears the static field again.
 * loadAll takes the character from the test config when test mode is on, and from
 * WarcherGame.characterSelected otherwise.
 */
using UnityEngine;

public class IngameShopLoader : MonoBehaviour {

	public static IngameShopLoader inShopLoader;
	public GameObject archerShop;
	public GameObject wizardShop;
	public GameObject knightShop;

	private bool testMode=true;
	private int charSelected=WarcherGame.ARCHER;

	private void Awake()
	{
		inShopLoader=this;
		loadAll();
	}

	public void loadAll()
	{
		testMode=TestConfigLoader.testConf.getTestMode();
		charSelected=TestConfigLoader.testConf.getCharacterSelected();
		// Test mode only hides the two shops that do not match, each behind a null check. The
		// matching shop stays in whatever state the scene gave it, and a character that matches no
		// constant changes nothing.
		if(testMode)
		{
			if(charSelected==WarcherGame.ARCHER)
			{
				if(wizardShop!=null)
					wizardShop.SetActive(false);
				if(knightShop!=null)
					knightShop.SetActive(false);
			}else if(charSelected==WarcherGame.WIZARD)
			{
				if(archerShop!=null)
					archerShop.SetActive(false);
				if(knightShop!=null)
					knightShop.SetActive(false);
			}else if(charSelected==WarcherGame.KNIGHT)
			{
				if(archerShop!=null)
					archerShop.SetActive(false);
				if(wizardShop!=null)
					wizardShop.SetActive(false);
			}
		}else{
			// Outside test mode every child of this object is switched off first, so a
			// characterSelected that matches none of the three constants leaves no shop visible.
			for(int i=0;i<transform.childCount;i++)
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
			
			if(WarcherGame.characterSelected==WarcherGame.ARCHER)
			{
				archerShop.SetActive(true);
				wizardShop.SetActive(false);
				knightShop.SetActive(false);
			}else if(WarcherGame.characterSelected==WarcherGame.WIZARD)
			{
				archerShop.SetActive(false);
				wizardShop.SetActive(true);
				knightShop.SetActive(false);
			}else if(WarcherGame.characterSelected==WarcherGame.KNIGHT)
			{
				archerShop.SetActive(false);
				wizardShop.SetActive(false);
				knightShop.SetActive(true);
			}
		}
	}

	public void activateHeroShop(int _hero)
	{

	}

	private void Update () {
	
	}

	void OnDestroy()
	{
		inShopLoader=null;
	}
}
