/*
 * Fills its Text once, on the first LateUpdate, with Credits.Instance.setLabelText(identifier); a
 * null identifier or null result leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsLabel : MonoBehaviour {

    public string identifier;

    bool setted;


    //component to change text in inspector easier
    void LateUpdate()
    {
        if (!setted)
        {

            setText();
            setted = true;
        }
    }

    //set text
    public void setText()
    {
        if (identifier == null)
            return;
        string text = Credits.Instance.setLabelText(identifier);
            if (text != null)
                GetComponent<Text>().text = text;

    }
}
