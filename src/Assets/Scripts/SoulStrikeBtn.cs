/*
 * Places the soul strike button near the top left with its icon centred on it, and tints the
 * button while pressed. A press over the button clears isReady once per press. isReleased blocks
 * repeats until a release anywhere, which also restores the colour.
 */
using UnityEngine;

public class SoulStrikeBtn : MonoBehaviour
{
	public static SoulStrikeBtn strkBtn;
	GUITexture soulStrk;
	GUITexture soulStrkIco;
	Color curCol;
	Color markedC;

	public bool isReady;
	bool isReleased = true;
	void Awake()
	{
		strkBtn = this;
	}

	void Start()
	{
		soulStrk = GameObject.Find("guiSoulStrk").GetComponent<GUITexture>();
		soulStrkIco = GameObject.Find("guiSoulStrkIco").GetComponent<GUITexture>();
		
		Utils.ResizeGUITexturesInGroup(this.gameObject, WarcherGame.scrHeight);
		float texWd, texHg;
		float xPoz, yPoz;
		
		texWd  = soulStrk.pixelInset.width;
		texHg = soulStrk.pixelInset.height;
		yPoz = Screen.height - 1.8f * texHg;
		xPoz = 0.0f;
		
		soulStrk.pixelInset = new Rect(xPoz, yPoz, texWd, texHg);
		
		// Example of centring the icon: a 200 px button at y 720 has its centre at (100, 820), so
		// an 80 px icon goes to (60, 780).
		yPoz += texHg/2;
		xPoz += texWd/2;
		texWd  = soulStrkIco.pixelInset.width;
		texHg = soulStrkIco.pixelInset.height;
		xPoz -= texWd/2;
		yPoz -= texHg/2;
		
		soulStrkIco.pixelInset = new Rect(xPoz, yPoz, texWd, texHg);

		markedC = Color.white;
		
		curCol = soulStrk.color;
	}

	public void setReady(bool _ready){
		this.isReady = _ready;
	}

	void Update ()
	{
		bool isTchMve;
		bool isTchEnd;

		isTchMve = Input.GetButton ("Fire1");
		isTchMve = isTchMve || Input.GetButton ("Fire2");
		isTchMve = isTchMve || Input.GetButton ("Jump");
		
		isTchEnd = Input.GetButtonUp ("Fire1");
		isTchEnd = isTchEnd || Input.GetButtonUp ("Fire2");
		isTchEnd = isTchEnd || Input.GetButtonUp ("Jump");


		if (soulStrk.HitTest (Input.mousePosition)) {
		
			if( isTchMve && isReleased ){
				isReleased = false;
				soulStrk.color = markedC;
				if( isReady ){
					isReady = false;
				}
			}
		}
		if(isTchEnd){
			soulStrk.color = curCol;
			isReleased = true;
		}
	}

	private void OnDestroy()
	{
		// Clears the static reference when this instance is destroyed.
		strkBtn = null;
	}
}
