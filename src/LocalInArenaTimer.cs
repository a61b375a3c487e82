using UnityEngine ;

public class LocalInArenaTimer : MonoBehaviour {

	/// <summary>
	/// The rewarded video doubles the saved exp.
	/// </summary>
	public void OnFinishRew()
	{
		ZPlayerPrefs.SetFloat ("Exp", ZPlayerPrefs.GetFloat ("Exp") * 2);
	}
}
