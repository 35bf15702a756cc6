/*
 * Sets this object's sprite color to white with the alpha passed in, so a tweened value fades the
 * sprite in or out.
 */
using UnityEngine;

public class IntroImage : MonoBehaviour {
    void Start()
    {
    }

    public void OnColorUpdated(float _val)
    {
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, _val);
    }
}
