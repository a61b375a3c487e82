/*
 * Shows the level and the experience progress on a UI bar, and always shows a stored "Rank" of 10
 * as level 10 with a full bar.
 */
using UnityEngine ;

public class ExpBar : MonoBehaviour {

	public UnityEngine.UI.Image bar;

	public UnityEngine.UI.Text levelText;


	void Start () 
	{

		if (PlayerPrefs.GetFloat ( "Rank" ) == 10) 
		{
						levelText.text = "10";
						bar.fillAmount = 1f;
				}
	}



	
	/// <summary>
	/// The fill is exp divided by expNextLevel. Example: 30 of 120 gives 0.25. "Rank" is read again
	/// on every call.
	/// </summary>
	public void UpdateBar ( float expNextLevel , float exp , int level)
	{
		if (PlayerPrefs.GetFloat ( "Rank" )== 10) 
		{
			levelText.text = "10";
			bar.fillAmount = 1f;
		}
		else 
		{
						levelText.text = "" + level;
						bar.fillAmount = exp / expNextLevel;
				}
	}
}
