/*
 * Switches the LanguageManager to the saved language when the market scene starts, without setting
 * any labels itself.
 */
using UnityEngine;
using SmartLocalization;

public class LocalizationMarket : MonoBehaviour {

	LanguageManager languageManager;
	string lang;

	// Use this for initialization
	void Start () {
        lang = LocalizationManager.Instance.getCurrentLang();
        languageManager = LanguageManager.Instance;
        languageManager.ChangeLanguage(lang);
    }
}
