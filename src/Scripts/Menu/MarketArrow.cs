/*
 * Bobs a UI arrow up and down without end and, when hideOnLimit is set, makes it transparent once
 * the linked scroll view reaches the end the arrow points to. goUp picks which half of the cycle
 * runs first. Each tween's completion callback calls the opposite method, so moveUp and moveDown
 * keep alternating.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketArrow : MonoBehaviour {
    public bool goUp;
    public bool hideOnLimit = true;
    public ScrollRect panelRect;

    private Vector3 amount;
    private Image image;
    private Color onAlpha;
    private Color offAlpha;

	// Use this for initialization
	void Start () {
        image = GetComponent<Image>();        
        onAlpha = new Color(255, 255, 255, 255);
        offAlpha = new Color(255, 255, 255, 0);
        if (goUp)
        {
            moveUp();
        }
        else
        {
            moveDown();
        }
	}
    public void startMovement()
    {
        if (goUp)
        {
            moveUp();
        }
        else
        {
            moveDown();
        }
    }
    public void moveUp()
    {

        // The target is read from the current position at call time, so each leg moves 0.4 units
        // from wherever the last leg ended. When the half-second tween finishes, iTween calls
        // "moveDown" by name on this object.
        iTween.MoveTo(gameObject, iTween.Hash(
            "y", transform.position.y + 0.4f,
            "oncomplete", "moveDown",
            "easetype", iTween.EaseType.easeInOutSine,
            "time", 0.5f
            ));
    }

    public void moveDown()
    {
        iTween.MoveTo(gameObject, iTween.Hash(
            "y", transform.position.y - 0.4f,
            "oncomplete", "moveUp",
            "easetype", iTween.EaseType.easeInOutSine,
            "time", 0.5f
            ));
    }

	// Update is called once per frame
	void Update () {
        if (!hideOnLimit) return;

        if(goUp){
            // verticalNormalizedPosition runs from 1 at the top to 0 at the bottom. The up arrow
            // hides anywhere in the top tenth, for example at 0.95. The down arrow hides only at 0
            // or below.
            if (panelRect.verticalNormalizedPosition >= 0.9f)
            {
                image.color = offAlpha;
            }
            else
            {
                image.color = onAlpha;
            }
        }
        if (!goUp)
        {
            if (panelRect.verticalNormalizedPosition <= 0.0f)
            {
                image.color = offAlpha;
            }
            else
            {
                image.color = onAlpha;
            }
        }
	}
}
