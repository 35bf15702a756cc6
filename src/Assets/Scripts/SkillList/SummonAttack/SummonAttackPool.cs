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
		for (int i = 0; i < totalEffects; i++) {
			

			GameObject output = Instantiate(attackEffect);
			
			if(output != null){
				output.SetActive(false);
				effectList.Add(output);
			}
			GameObject output2 = Instantiate(attackEffectGharia);
			
			if(output2 != null){
				output2.SetActive(false);
				effectListGharia.Add(output2);
			}
			GameObject output3 = Instantiate(attackEffectDeath);
			
			if(output3 != null){
				output3.SetActive(false);
				effectListDeath.Add(output3);
			}
		}
	}

	public GameObject getPooledEffect(){
		for (int i = 0; i < effectList.Count; i++) {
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
		effectList.Clear ();
		effectListGharia.Clear ();
	}

	void Update () {
		
	}
}
