/*
 * Pays out score, XP, combo and drops for a killed enemy, in a normal form and a special form.
 */
using UnityEngine;

public class EnemyLoot : MonoBehaviour {

	public int scoreValue;
	public int xpValue;
	public int comboValue;
	
	public void giveLoot(){
		// Example: scoreValue 10 with modifierScore 2 adds 12 to the score; XP is held back while
		// checkBossCall is set.
		ScoreManager.Instance.increaseScore(scoreValue + LootManager.Instance.modifierScore);
		if (!LvLManager.Instance.checkBossCall){
			LvLManager.Instance.increaseXp(xpValue + LootManager.Instance.modifierXp);
		}
		ComboManager.Instance.increseCombo(comboValue + LootManager.Instance.modifierCombo);
		GoldDrop.goldDrop.dropLoot(transform.position);
		SoulStrikeGems.Instance.checkGemDrop(transform.position);
	}
	
	public void giveLootSpecial(){
		ScoreManager.Instance.increaseScore(scoreValue);
		LvLManager.currentXP += xpValue;
		ComboManager.Instance.increseCombo(comboValue);
		GoldDrop.goldDrop.dropGoldChest(transform.position);
	}
	
}
