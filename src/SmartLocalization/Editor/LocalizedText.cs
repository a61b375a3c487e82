using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
	/// <summary>
	/// LocalizedText Component for SmartLocalization
	/// Updates the attached text component with the localized text of the 'localizedKey' value. 
	/// </summary>
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour 
	{
		#region Private Members
		private Text textObject = null;						// Text Component reference
		#endregion
		
		#region Public Members
		/// <summary>
		/// The localized key.
		/// </summary>
		public string localizedKey = "INSERT_KEY_HERE";				// The localized key value of the Localization Data file
		#endregion

		#region MonoBehaviour Functions
		/// <summary>
		/// Start this instance.
		/// SmartLocalization OnChangeLanguage user event handler registration and initial translation fetching
		/// </summary>
		private void Start() 
		{
			//Get reference to text components
			textObject = GetComponent<Text>();
						
			// Inital update of text value
			LanguageManager languageManager = LanguageManager.Instance;
			// Registering before the first fetch means any later language change also updates this
			// text. OnDestroy removes the handler again.
			languageManager.OnChangeLanguage += OnChangeLanguage;

			OnChangeLanguage(languageManager);
		}
		
		
		/// <summary>
		/// Raises the destroy event.
		/// OnChangeLanguage user event handler unregistration
		/// </summary>
		private void OnDestroy()
		{
			// The handler is only removed when a manager exists, so teardown does not go through
			// Instance when there is none.
			if(LanguageManager.HasInstance) 
			{
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}
		#endregion

		#region SmartLocalization Event Handling
		/// <summary>
		/// Raises the change language event.
		/// Updates the LocalizedText's text using fetched value of localized key.
		/// </summary>
		/// <param name="languageManager">Language manager.</param>
		private void OnChangeLanguage(LanguageManager languageManager)
		{	  
			// This relies on textObject, which Start sets before the handler is registered or
			// first called.
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
		#endregion
	}
}
