/*
 * Holds the culture codes for the seven supported languages and maps the language saved through
 * DataManager to one of them. Awake publishes Instance, subscribes an empty handler to the
 * LanguageManager change event and switches to English as the startup default. The scene
 * localization scripts then call getCurrentLang and switch to the saved language themselves.
 * OnDestroy removes the subscription.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizationManager: MonoBehaviour {

    public static LocalizationManager Instance;

    /// <summary>
    /// These culture codes are passed to LanguageManager.ChangeLanguage; they are static but not
    /// readonly, so any script can reassign them.
    /// </summary>
    public static string english = "en-US";
    public static string spanish = "es";
    public static string portuguese = "pt-BR";
    public static string french = "fr-FR";
    public static string german = "de-DE";
    public static string chinese = "zh-CHS";
    public static string chineseTr = "zh-CHT";

    void Awake () {

        Instance = this;

        LanguageManager languageManager = LanguageManager.Instance;
		languageManager.OnChangeLanguage += OnChangeLanguage; //Subscribes the OnChangeLanguage function to the Change Language event
		
		// English stays active only until a scene script calls getCurrentLang and applies the
		// saved language.
		languageManager.ChangeLanguage(english); // Para el inicio default english

	}
    void Start () {
    }
	
    void OnDestroy() {
		if (LanguageManager.HasInstance) {
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	//Responds to the change language event from LanguageManager
	void OnChangeLanguage(LanguageManager thisLanguageManager) {
	}


    // Analizar variable settings y setear el lenguaje
    public string getCurrentLang () {

        // Loads the saved language data before the comparisons below read it.
        DataManager.Instance.initLanguageData();

        if (DataManager.Instance.getLanguage() == WarcherGame.ENGLISH) {
            WarcherGame.currentLanguage = WarcherGame.ENGLISH;
            return english;
        }    
        else if (DataManager.Instance.getLanguage() == WarcherGame.SPANISH) {
            WarcherGame.currentLanguage = WarcherGame.SPANISH;
            return spanish;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.PORTUGUESE) {
            WarcherGame.currentLanguage = WarcherGame.PORTUGUESE;
            return portuguese;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.FRENCH) {
            WarcherGame.currentLanguage = WarcherGame.FRENCH;
            return french;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.GERMAN) {
            WarcherGame.currentLanguage = WarcherGame.GERMAN;
            return german;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.CHINESE) {
            WarcherGame.currentLanguage = WarcherGame.CHINESE;
            return chinese;
        }
        else if (DataManager.Instance.getLanguage() == WarcherGame.CHINESE_TR) {
            WarcherGame.currentLanguage = WarcherGame.CHINESE_TR;
            return chineseTr;
        }

        // Reached when the saved value matches none of the seven constants; English is returned,
        // but WarcherGame.currentLanguage is left as it was.
        return english;
    }
}
