/*
 * Keeps a UI Text showing the translation of localizedKey. Start subscribes to the language
 * manager's change event and fills the text once, and each later language change rewrites it.
 */
using UnityEngine;

using UnityEngine.UI; 



namespace SmartLocalization.Editor

{
	[RequireComponent(typeof(Text))]

	public class LocalizedText : MonoBehaviour {

	
		private Text textObject;
		
		public string localizedKey = "INSERT_KEY_HERE";
	
		// Use this for initialization

		void Start () {

			textObject = GetComponent<Text>();

			LanguageManager localizedManager = LanguageManager.Instance;

			localizedManager.OnChangeLanguage += OnChangeLanguage;

			// This direct call fills the text right away instead of waiting for the first language
			// change.
			OnChangeLanguage (localizedManager);

		}
	
		void OnDestroy() {

			// HasInstance is checked first, so teardown reaches Instance only when a manager still
			// exists.
			if(LanguageManager.HasInstance)

			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;

		}

		//--------------------------------------
		// PRIVATE MEMBERS
		//--------------------------------------

		void OnChangeLanguage(LanguageManager languageManager) {

			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);

		}

	}
}
