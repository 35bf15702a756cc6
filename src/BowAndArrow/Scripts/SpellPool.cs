/*
 * Keeps a pool of inactive spell objects for the currently selected spell type, all cloned from
 * one prefab chosen by WarcherGame.currentSpellId. Start builds the pool once, and changeSpellType
 * rebuilds it for a new type before telling SpellPoolEffect to rebuild its own pools. Callers take
 * an inactive object from getPooledSpell and activate it. An object goes back into use simply by
 * being deactivated again. The instance is published through the static spPool from Awake until it
 * is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SpellPool : MonoBehaviour
{
	public static SpellPool spPool;

	public GameObject spell;

	public GameObject spellBig;

	public GameObject spellDoubleaA;

	public GameObject spellDoubleaB;

	public GameObject spellWave;

	public GameObject spellCross;

	public GameObject spellBlackHole;

	public GameObject spellBubble;

	public GameObject spellTornado;

	public GameObject spellEnergy;

	public GameObject spellBeam;

	/// <summary>
	/// Holds only objects of the current spell type; it is rebuilt from scratch whenever the type
	/// changes.
	/// </summary>
	public List<GameObject> spellList;

	/// <summary>
	/// Number of objects created per fill, which caps how many spells of one type can be active at
	/// once.
	/// </summary>
	public int totSpellsDef = 5;

	private int totSpells = 5;

	private void Awake()
	{
		SpellPool.spPool = this;
	}

	private void Start()
	{
		this.spellList = new List<GameObject>();
		this.totSpells = this.totSpellsDef;
		// On the first level the spell type is forced back to the default before the pool is
		// filled, so a type kept from earlier play is not used there.
		if (WarcherGame.currentLevel == WarcherGame.LEVEL_1)
		{
			WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
		}
		this.fillList();
	}

	private void OnDestroy()
	{
		SpellPool.spPool = null;
	}

	private void fillList()
	{
		// Clones the prefab matching currentSpellId totSpells times. Any id not matched below
		// falls back to the plain spell prefab.
		for (int i = 0; i < this.totSpells; i++)
		{
			this.totSpells = this.totSpellsDef;
			GameObject pooledSpell;
			if (WarcherGame.currentSpellId == WarcherGame.SPELL_BIG)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellBig);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellDoubleaA);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_WAVE)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellWave);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellBlackHole);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellCross);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BUBBLE)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellBubble);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_TORNADO)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellTornado);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellEnergy);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_BEAM)
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spellBeam);
			}
			else
			{
				pooledSpell = UnityEngine.Object.Instantiate<GameObject>(this.spell);
			}
			// Starts inactive so getPooledSpell sees it as free.
			pooledSpell.SetActive(false);
			this.spellList.Add(pooledSpell);
		}
	}

	private void clearList()
	{
		// Only inactive objects are destroyed. Spells still in flight stay in the scene, but the
		// list drops them, so they are never handed out again.
		foreach (GameObject pooledSpell in this.spellList)
		{
			if (!pooledSpell.activeInHierarchy)
			{
				UnityEngine.Object.Destroy(pooledSpell);
			}
		}
		this.spellList.Clear();
	}

	/// <summary>
	/// The order matters: the old objects are removed, the global id is set, and then fillList
	/// reads that id to pick the new prefab. Finally the effect pool is rebuilt for the same id.
	/// </summary>
	public void changeSpellType(int _spellType)
	{
		this.clearList();
		WarcherGame.currentSpellId = _spellType;
		this.fillList();
		SpellPoolEffect.spellPoolEffect.changeSpellType(WarcherGame.currentSpellId);
	}

	/// <summary>
	/// Returns the first inactive object in list order, or null when every object is active (for
	/// example, all 5 in flight), in which case the caller skips the shot.
	/// </summary>
	public GameObject getPooledSpell()
	{
		for (int i = 0; i < this.spellList.Count; i++)
		{
			if (!this.spellList[i].activeInHierarchy)
			{
				return this.spellList[i];
			}
		}
		return null;
	}
}
