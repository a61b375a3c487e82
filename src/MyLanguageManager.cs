using UnityEngine ;
using UnityEngine.UI ;
using SmartLocalization ;

/// <summary>
/// Switches SmartLocalization to the saved language and gives item texts in it.
/// </summary>
public class MyLanguageManager : MonoBehaviour {

	void Start()
	{
		if (ZPlayerPrefs.GetString ("Lang") != "") {
						LanguageManager.Instance.ChangeLanguage (ZPlayerPrefs.GetString ("Lang"));
				}
	}

	/// <summary>
	/// The texts come from the keys Item&lt;id&gt;.Name and Item&lt;id&gt;.Desc.
	/// </summary>
	public void SetItemText( int itemId , Text nameText , Text descText )
	{
		nameText.text = LanguageManager.Instance.GetTextValue ("Item" + itemId + ".Name");
		descText.text = LanguageManager.Instance.GetTextValue ("Item" + itemId + ".Desc");
	}
}
