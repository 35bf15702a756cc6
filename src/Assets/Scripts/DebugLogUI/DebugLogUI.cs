/*
 * Log panel reached through the static Instance: showDebug and hideDebug toggle the panel object,
 * writeLog appends each message on a new line, and clearLog empties the text.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugLogUI : MonoBehaviour
{
    public static DebugLogUI Instance;

    public Text textArea;
    public GameObject panel;

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void showDebug()
    {
        panel.SetActive(true);
    }

    public void hideDebug()
    {
        panel.SetActive(false);
    }

    public void writeLog(string _text)
    {
        // Without a textArea, messages are dropped silently.
        if (!textArea)
            return;
        textArea.text += "\n";
        textArea.text += _text; 
    }

    public void clearLog()
    {
       textArea.text = string.Empty;
    }
}
