/*
 * Shows the arrow sprite held by the archer. Awake publishes the instance through the static
 * arPos, and OnDestroy clears it. Start clears the sprite, resets the arrow id to default on level
 * 1, and maps the shared WarcherGame.currentArrowId to one of the prefab fields. changeArrowType
 * updates both the id and the prefab. setAtkPos and setIncl read sprites from that prefab's
 * ArrowPosContainer, while hideArrow and setIdle clear the sprite.
 */
using UnityEngine;

public class ArrowsPos : MonoBehaviour {

	/// <summary>
	/// Static handle set in Awake and cleared in OnDestroy. It is null when no instance exists.
	/// </summary>
	public static ArrowsPos			arPos;

	private SpriteRenderer			sprFace;

	private	GameObject				curArrowObj;

	//ARROW OBJECTS
	public GameObject				arrow;
	public GameObject				arrowBigA;
	public GameObject				arrowBigB;
	public GameObject				arrowBigC;
	public GameObject				arrowLuckA;
	public GameObject				arrowLuckB;
	public GameObject				arrowLuckC;
	public GameObject				arrowDance;
	public GameObject				arrowDouble;
	public GameObject				arrowLight;
	public GameObject				arrowExp;
	public GameObject				arrowFire;

	void Awake () {
		arPos	= this;
	}

	// Use this for initialization
	void Start () {
		sprFace			    = GetComponent<SpriteRenderer>();
		sprFace.sprite      = null;

		// Only level 1 resets the shared arrow id. Other levels keep whatever value it already
		// holds.
		if (WarcherGame.currentLevel == WarcherGame.LEVEL_1) {
			WarcherGame.currentArrowId	= WarcherGame.ARROW_DEFA;
		}
		
		curArrowObj		= arrow;
		changeArrowObj();
	}

	void OnDestroy () {
		arPos	= null;
	}
	
	/// <summary>
	/// Any id not matched below, including ARROW_DEFA, falls through to the plain arrow.
	/// </summary>
	private void changeArrowObj() {
		// FIRE
		if (WarcherGame.currentArrowId	== WarcherGame.ARROW_FIRE) {
			curArrowObj			= arrowFire;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_EXP) {
			// EXP
			curArrowObj			= arrowExp;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_BIG1) {
			// BIG 1
			curArrowObj			= arrowBigA;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_BIG2) {
			// BIG 2
			curArrowObj			= arrowBigB;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_BIG3) {
			// BIG 3
			curArrowObj			= arrowBigC;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_LUCK1) {
			// LUCK 1
			curArrowObj			= arrowLuckA;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_LUCK2) {
			// LUCK 2
			curArrowObj			= arrowLuckB;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_LUCK3) {
			// LUCK 3
			curArrowObj			= arrowLuckC;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_DOUBLE) {
			// DOUBLE
			curArrowObj			= arrowDouble;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_DANCE) {
			// DANCE
			curArrowObj			= arrowDance;
		} else if (WarcherGame.currentArrowId	== WarcherGame.ARROW_LIGHT) {
			// LIGHTNING
			curArrowObj			= arrowLight;
		} else {
			curArrowObj			= arrow;
		}
	}

	/// <summary>
	/// Writes the id to shared game state first, since changeArrowObj reads it from there rather
	/// than from the argument.
	/// </summary>
	public void changeArrowType(int _arrowType) {
		WarcherGame.currentArrowId	= _arrowType;
		changeArrowObj();
	}

	public void hideArrow() {
		sprFace.sprite	                    = null;
	}

	public void setAtkPos() {
		ArrowPosContainer	arrWorks		= curArrowObj.gameObject.GetComponent<ArrowPosContainer>();
		// Prefabs without an ArrowPosContainer leave the current sprite unchanged.
		if (arrWorks == null) {return;}
        sprFace.sprite		    = arrWorks.p1;
	}
	
	public void setIdle() {
		sprFace.sprite	                    = null;
	}

	public void setIncl(int _incl) {
		ArrowPosContainer	arrWorks		= curArrowObj.gameObject.GetComponent<ArrowPosContainer>();
		if (arrWorks == null) {return;}
		
		// _incl picks a pose from 1 to 5. For example, 3 shows p3, while 0 or 6 clears the sprite.
		if (_incl == 1) {
			sprFace.sprite		= arrWorks.p1;
		} else if (_incl == 2) {
			sprFace.sprite		= arrWorks.p2;
		} else if (_incl == 3) {
			sprFace.sprite		= arrWorks.p3;
		} else if (_incl == 4) {
			sprFace.sprite		= arrWorks.p4;
		} else if (_incl == 5) {
			sprFace.sprite		= arrWorks.p5;
		} else {
			sprFace.sprite		= null;
		}
	}
}
