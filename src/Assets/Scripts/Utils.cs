/*
 * Static helpers for distance, zero-padded labels, screen-scaled font sizes, blinking renderers
 * and legacy GUI elements, GUITexture resizing and a square proximity test.
 */
using UnityEngine;

public class Utils : MonoBehaviour {

	public bool inGame;
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKey("escape")) {
		}
		
	}
	
	/// <summary>
	/// Same result as Vector2.Distance.
	/// </summary>
	public static float DistanceBetween (Vector2 _a, Vector2 _b) {
		return Mathf.Sqrt( (Mathf.Pow(_b.x - _a.x ,2) + Mathf.Pow(  _b.y - _a.y  , 2))); 
	}
	
	/// <summary>
	/// Pads with leading zeros, e.g. 42 with 5 digits gives "00042"; longer numbers come back
	/// unchanged.
	/// </summary>
	public static string FormatScoreTxt(int _score, int _totDigits) {
		string result = _score.ToString();
		int length = result.Length;
		string zeros = string.Empty;
		
		if(length >= _totDigits) {
        	return result;	
		}
		
        for(int i = 0; i < ((_totDigits - length)); i++) {
        	zeros += '0';
        }
        
        zeros += result;
		
		return zeros;
	}
		
	public static int ScaledFontSize(int _fontSize) {
		float smallest;
		if(Screen.height < Screen.width) {
			smallest = Screen.height;
		} else {
			smallest = Screen.width;
		}
		
		// Scales relative to the smaller screen side, e.g. size 20 on 1080 by 1920 gives
		// 20*1080/337 ≈ 64.
		return Mathf.RoundToInt( _fontSize * smallest/337 );
	}
	
	/// <summary>
	/// Must be called every frame. While blinking, the renderer is off for the first 0.2 s of each
	/// 0.5 s cycle, so fixedTime 1.1 hides it and 1.3 shows it; when not blinking it is set to
	/// _state.
	/// </summary>
	public static void Blink(Transform _transform, bool _blink, bool _state) {
		if(_blink) {
			if(Time.fixedTime%0.5f < 0.2f ) {
				_transform.GetComponent<Renderer>().enabled = false;
			}  else {
				_transform.GetComponent<Renderer>().enabled = true;
			}
		} else {
			_transform.GetComponent<Renderer>().enabled = _state;
		}
	}
	
	public static void Blink(GUIText _guiText, bool _blink, bool _state) {
		if(_blink) {
			if(Time.fixedTime%0.5f < 0.2f ) {
				_guiText.enabled = false;
			}  else {
				_guiText.enabled = true;
			}
		} else {
			_guiText.enabled = _state;
		}
	}
	
	public static void Blink(GUITexture _guiTexture, bool _blink, bool _state) {
		if(_blink) {
			if(Time.fixedTime%0.5f < 0.2f ) {
				_guiTexture.enabled = false;
			}  else {
				_guiTexture.enabled = true;
			}
		} else {
			_guiTexture.enabled = _state;
		}
	}


	public static void HideGUITexturesInGroup(GameObject _group) {

		if(_group == null) {
			return;
		}

		GUITexture[] textures = _group.GetComponentsInChildren<GUITexture>();
		foreach(GUITexture texture in textures) {
			texture.enabled = false;
		}
	}

	public static void ResizeGUITexturesInGroup(GameObject _group, int designHeight) {

		if(_group == null) {
			return;
		}

		GUITexture[] textures = _group.GetComponentsInChildren<GUITexture>();
		float curHeight, escaleHeight, newHeight, newWidth;


		foreach(GUITexture texture in textures) {
			
			curHeight = texture.pixelInset.height;
			// Height scales by Screen.height/designHeight and width by the same factor, keeping x
			// and y, e.g. 30x50 with design 480 on a 960-high screen becomes 60x100.
			newHeight = curHeight * Screen.height / designHeight;	

			escaleHeight = newHeight / curHeight;
			
			newWidth = texture.pixelInset.width * escaleHeight;

			texture.pixelInset = new Rect(texture.pixelInset.x, texture.pixelInset.y, newWidth, newHeight);
		}
	}

	
	public static bool isCloseToPos(Vector2 _pos, Vector2 _location, float _offset) {
		// The comparisons are strict, so a point exactly offset away on either axis is not close.
		if(_pos.y < _location.y + _offset && _pos.y > _location.y - _offset && _pos.x < _location.x + _offset && _pos.x > _location.x - _offset) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns only the padding, not the value, e.g. 7 with 3 digits gives "00"; a value with more
	/// digits than _maxDigits gives an empty string.
	/// </summary>
	public static string fillZerosLabel(int _value, int _maxDigits) {
		string str = string.Empty;
		int actualDigits = _value.ToString().Length;
		
		if(_maxDigits == actualDigits) {
			return str;
		}
		
		for(int i=0; i < (_maxDigits - actualDigits); i++) {
			str += "0";
		}
		
		return str;
	}
	
	public static void DebugLog(string _text) {
		
	}
	
}
