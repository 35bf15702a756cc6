/*
 * Keeps three pools of hit effects, for the Jaghon, Gharia and Death summons, and fills each with
 * totalEffects hidden copies in Start. A pooled object counts as free while it is inactive. The
 * getters return the first free one, and the caller claims it by activating it. The static
 * summonPool is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SummonAttackPool : MonoBehaviour {

	public static SummonAttackPool summonPool;

	public GameObject 	attackEffect;
	public GameObject 	attackEffectGharia;
	public GameObject 	attackEffectDeath;

	public List<GameObject>	effectList;
	public List<GameObject>	effectListGharia;
	public List<GameObject>	effectListDeath;

	public int totalEffects = 10;

	void Awake () {
		summonPool = this;
	}
	void Start () {
		effectList 		= new List<GameObject>();
		effectListGharia = new List<GameObject>();
		effectListDeath = new List<GameObject>();
		fillList ();			
	}

	void OnDestroy () {
		summonPool = null;
	}
	private void fillList(){
		// With the default of 10, this creates 30 objects, 10 for each kind.
		for (int i = 0; i < totalEffects; i++) {
			

			GameObject effect = Instantiate(attackEffect);
			
			if(effect != null){
				effect.SetActive(false);
				effectList.Add(effect);
			}
			GameObject effectGharia = Instantiate(attackEffectGharia);
			
			if(effectGharia != null){
				effectGharia.SetActive(false);
				effectListGharia.Add(effectGharia);
			}
			GameObject effectDeath = Instantiate(attackEffectDeath);
			
			if(effectDeath != null){
				effectDeath.SetActive(false);
				effectListDeath.Add(effectDeath);
			}
		}
	}

	public GameObject getPooledEffect(){
		for (int i = 0; i < effectList.Count; i++) {
			// This is a linear scan; if all ten are active, the method returns null.
			if (!effectList[i].activeInHierarchy) {
				return effectList[i];
			}
		}
		return null;
	}
	public GameObject getPooledEffectGharia(){
		for (int i = 0; i < effectListGharia.Count; i++) {
			if (!effectListGharia[i].activeInHierarchy) {
				return effectListGharia[i];
			}
		}
		return null;
	}
	public GameObject getPooledEffectDeath(){
		for (int i = 0; i < effectListDeath.Count; i++) {
			if (!effectListDeath[i].activeInHierarchy) {
				return effectListDeath[i];
			}
		}
		return null;
	}

	private void clearList(){
		// This empties the Jaghon and Gharia lists without destroying their objects.
		effectList.Clear ();
		effectListGharia.Clear ();
	}

	void Update () {
		
	}
}
