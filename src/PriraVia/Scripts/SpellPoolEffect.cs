using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps pools of secondary spell objects for the current spell type: black hole and energy
/// effects, the second shot of the double spell, and the four cross pieces kept in separate
/// per-direction lists. Start and changeSpellType fill the pools from WarcherGame.currentSpellId,
/// and changeSpellType clears them first. Spell and SpellsShooter take inactive objects from
/// getPooledEffect or getPooledCross and activate them. The static spellPoolEffect holds the
/// instance from Awake until it is destroyed.
/// </summary>
public class SpellPoolEffect : MonoBehaviour
{
	public static SpellPoolEffect spellPoolEffect;

	public GameObject spellBlackHole;

	public GameObject spellEnergy;

	public GameObject spellDoubleB;

	public GameObject spellCrossA;

	public GameObject spellCrossB;

	public GameObject spellCrossC;

	public GameObject spellCrossD;

	public List<GameObject> effectList;

	public List<GameObject> effectListCrossA;

	public List<GameObject> effectListCrossB;

	public List<GameObject> effectListCrossC;

	public List<GameObject> effectListCrossD;

	/// <summary>
	/// Objects made per list on each fill. For the cross type this is the size of each of the four
	/// direction lists.
	/// </summary>
	public int totalEffects = 5;

	private void Awake()
	{
		SpellPoolEffect.spellPoolEffect = this;
	}

	private void Start()
	{
		this.effectList = new List<GameObject>();
		this.effectListCrossA = new List<GameObject>();
		this.effectListCrossB = new List<GameObject>();
		this.effectListCrossC = new List<GameObject>();
		this.effectListCrossD = new List<GameObject>();
		// Repeats SpellPool's first-level reset, so this pool is built for the same default type.
		if (WarcherGame.currentLevel == WarcherGame.LEVEL_1)
		{
			WarcherGame.currentSpellId = WarcherGame.SPELL_DEFA;
		}
		this.fillList();
	}

	private void OnDestroy()
	{
		SpellPoolEffect.spellPoolEffect = null;
	}

	private void fillList()
	{
		for (int i = 0; i < this.totalEffects; i++)
		{
			GameObject effect;
			if (WarcherGame.currentSpellId == WarcherGame.SPELL_BLACK_HOLE)
			{
				effect = UnityEngine.Object.Instantiate<GameObject>(this.spellBlackHole);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_ENERGY)
			{
				effect = UnityEngine.Object.Instantiate<GameObject>(this.spellEnergy);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_CROSS)
			{
				// The cross type fills each direction list with one piece per pass. effectList
				// also gets a crossA clone, so it is not empty for this type.
				GameObject crossA = UnityEngine.Object.Instantiate<GameObject>(this.spellCrossA);
				crossA.SetActive(false);
				this.effectListCrossA.Add(crossA);
				GameObject crossB = UnityEngine.Object.Instantiate<GameObject>(this.spellCrossB);
				crossB.SetActive(false);
				this.effectListCrossB.Add(crossB);
				GameObject crossC = UnityEngine.Object.Instantiate<GameObject>(this.spellCrossC);
				crossC.SetActive(false);
				this.effectListCrossC.Add(crossC);
				GameObject crossD = UnityEngine.Object.Instantiate<GameObject>(this.spellCrossD);
				crossD.SetActive(false);
				this.effectListCrossD.Add(crossD);
				effect = UnityEngine.Object.Instantiate<GameObject>(this.spellCrossA);
			}
			else if (WarcherGame.currentSpellId == WarcherGame.SPELL_DOUBLE)
			{
				effect = UnityEngine.Object.Instantiate<GameObject>(this.spellDoubleB);
			}
			else
			{
				// Types with no secondary effect leave every list empty, so both getters return
				// null for them.
				effect = null;
			}
			if (effect != null)
			{
				effect.SetActive(false);
				this.effectList.Add(effect);
			}
		}
	}

	private void clearList()
	{
		// Inactive objects in all five lists are destroyed. Active ones are left running but are
		// no longer tracked, and every list ends up empty.
		foreach (List<GameObject> list in new List<GameObject>[] { this.effectList, this.effectListCrossA, this.effectListCrossB, this.effectListCrossC, this.effectListCrossD })
		{
			foreach (GameObject effect in list)
			{
				if (!effect.activeInHierarchy)
				{
					UnityEngine.Object.Destroy(effect);
				}
			}
			list.Clear();
		}
	}

	public void changeSpellType(int _spellType)
	{
		this.clearList();
		WarcherGame.currentSpellId = _spellType;
		this.fillList();
	}

	/// <summary>
	/// Returns the first inactive object, or null if all are in use or none exist for this type.
	/// </summary>
	public GameObject getPooledEffect()
	{
		for (int i = 0; i < this.effectList.Count; i++)
		{
			if (!this.effectList[i].activeInHierarchy)
			{
				return this.effectList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Type 1 to 4 selects the A to D list. Any other value returns null.
	/// </summary>
	public GameObject getPooledCross(int _type)
	{
		if (_type == 1)
		{
			for (int i = 0; i < this.effectListCrossA.Count; i++)
			{
				if (!this.effectListCrossA[i].activeInHierarchy)
				{
					return this.effectListCrossA[i];
				}
			}
		}
		else if (_type == 2)
		{
			for (int j = 0; j < this.effectListCrossB.Count; j++)
			{
				if (!this.effectListCrossB[j].activeInHierarchy)
				{
					return this.effectListCrossB[j];
				}
			}
		}
		else if (_type == 3)
		{
			for (int k = 0; k < this.effectListCrossC.Count; k++)
			{
				if (!this.effectListCrossC[k].activeInHierarchy)
				{
					return this.effectListCrossC[k];
				}
			}
		}
		else if (_type == 4)
		{
			for (int l = 0; l < this.effectListCrossD.Count; l++)
			{
				if (!this.effectListCrossD[l].activeInHierarchy)
				{
					return this.effectListCrossD[l];
				}
			}
		}
		return null;
	}

	private void Update()
	{
	}
}
