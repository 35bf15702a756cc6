/*
 * Turns player input into Hero actions: keyboard keys and the Fire1, Fire2 or Jump buttons outside
 * device mode, and touch taps and swipes on any device. Nothing runs under button controls or once
 * the hero is dead or defeated. The start of a touch prepares an attack, and a swipe longer than
 * minSwipeDist either attacks or moves the hero. A touch that ends without such a swipe counts as
 * a tap attack, with moved and fingerStartPos carrying state from Began through Moved to Ended.
 */
using UnityEngine;

public class TouchControls : MonoBehaviour {

	private Hero hero;
	private Vector2 fingerStartPos = Vector2.zero;
	private bool moved = false;
	private bool isSwipe = false;
	private float minSwipeDist;
	private bool ssActived = false;
	
	public bool touchSimulation = true; //Set to TRUE to simulate touches on mouse.
	
	// Use this for initialization
	void Start () {
		GameObject heroGO = GameObject.FindWithTag("Hero");
		hero = heroGO.GetComponent<Hero>();
		// The threshold is a fortieth of the screen height, e.g. 1080 pixels gives 27.
		minSwipeDist = Screen.height / 2f / 2f / 10f;
	}

	private void attack() {
		hero.attack();
	}
	
	private void prepareAttack() {
		hero.prepareAttack();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(WarcherGame.currentControlType == WarcherGame.BUTTON_CONTROL) {
			return;
		}
		
		if(hero.isDead || hero.isDefeated) {
			return;
		}
		
		//--------------------------------------------
		// Find Keystokes or MouseControls or a Touches...
		//--------------------------------------------
		
		
		//--------------------------------------------
		// Test for Keystokes
		//--------------------------------------------
		if(!TestConfigLoader.testConf.deviceMode) {
		// Key presses only wind up the attack when touchSimulation is on; key releases then move
		// up, move down (also attacking if on the floor) or call Soul Strike.
		if(Input.GetKeyDown("up") || Input.GetKeyDown("down")) {
			if(touchSimulation) {
				prepareAttack();
			}
		} else if(Input.GetKeyUp("up")) {
			hero.moveUp();
		} else if(Input.GetKeyUp("down")) {
			hero.moveDown();
			if(touchSimulation && hero.isOnFloor) {
				attack();
			}
		} else if(Input.GetKeyUp("right")) {
			hero.callSoulStrike();
		}
		
		
		// GetButton is true every frame a button is held, so prepareAttack repeats until the
		// release frame triggers attack.
		bool buttonDown = Input.GetButton("Fire1");
        buttonDown |= Input.GetButton("Fire2");
        buttonDown |= Input.GetButton("Jump");
        
        bool buttonUp = Input.GetButtonUp("Fire1");
        buttonUp  |= Input.GetButtonUp("Fire2");
        buttonUp  |= Input.GetButtonUp("Jump");
        
        if(buttonDown) {
        	prepareAttack();
		} else if(buttonUp) {
			attack();	
		}
		
		
		}
		//--------------------------------------------
		// Test for Touches
		//--------------------------------------------
		if (Input.touchCount > 0) 
		{
			foreach(Touch touch in Input.touches)  
			{
				switch (touch.phase) 
				{
					//----------------------------------
					// Touch Began
					//----------------------------------
					case TouchPhase.Began:
						if(ssActived) {
							break;
						}
						// All touches share one start point, so a second finger overwrites the
						// first one's origin.
						fingerStartPos = touch.position;
						prepareAttack();
					break;
					//----------------------------------
					// Touch Canceled
					//----------------------------------
					case TouchPhase.Canceled:
						if(ssActived) {
							break;
						}
						isSwipe = false;
						moved = false;
					break;	
					//----------------------------------
					// Touch Moved
					//----------------------------------
					case TouchPhase.Moved:
						if(ssActived) {
							break;
						}
						isSwipe = true;
						
						// Once a swipe has fired, later Moved phases do nothing until Ended clears
						// moved.
						if(moved) {
							break;
						}
						float distance = (touch.position - fingerStartPos).magnitude;
						
		            	if (distance > minSwipeDist)
		            	{
		            		moved = true;
			                Vector2 direction = touch.position - fingerStartPos;
			                Vector2 swipeType = Vector2.zero;
							
			                // E.g. start (100,100) and now (140,110): a distance of about 41
			                // exceeds a 27 threshold and |40| > |10|, so the swipe is horizontal
			                // and attacks in either direction.
			                if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y)) { // the swipe is horizontal:
			                    swipeType = Vector2.right * Mathf.Sign(direction.x);
			                } else { // the swipe is vertical:
			                    swipeType = Vector2.up * Mathf.Sign(direction.y);
			                }
			                
			                if(swipeType.x != 0.0f) {
			                	if(swipeType.x > 0.0f) {
									attack();
								} else {
									attack();
								}
			                } else if(swipeType.y != 0.0f) {
			                    if(swipeType.y > 0.0f) {
			                    	hero.moveUp();
			                    } else {
				                    // The floor check comes before moveDown so it reflects where
				                    // the hero was before the move.
				                    if(hero.isOnFloor) {
				                    	attack();
				                    }
		                    		hero.moveDown();
			                    }
							}
			            } 
					break;
					//----------------------------------
					// Touch Ended
					//----------------------------------
					case TouchPhase.Ended:
						ssActived = false;
						// A touch that never passed the swipe threshold is a tap and attacks;
						// otherwise moved is reset for the next touch.
						if(!moved) { // Just one touch.
							attack();
		            	} else {
		            		moved = false;
		            	}
					break;
				}	
			}
		}
	}
}
