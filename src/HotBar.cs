/*
 * Opens and closes a hot bar through animator triggers and collects the HotSlot components of its
 * first five children. Closing the bar also hides the change field.
 */
using UnityEngine ;
using System.Collections.Generic ;

public class HotBar : MonoBehaviour {

	public UnityEngine.Animator anim ;

	public bool close ;

	public GameObject ChangeField ;

	public List<HotSlot> slots = new List<HotSlot> () ;


	void Start()
	{

		// Needs at least five children, each with a HotSlot; the order of slots follows the order
		// of children.
		for (int i = 0; i < 5; i++) 
		{
			slots.Add( transform.GetChild(i).GetComponent<HotSlot>() ) ;
		}
	}

	public void OpenChangeField()
	{
		ChangeField.SetActive (true);
	}

	/// <summary>
	/// close records the current state. Each call fires the opposite trigger and flips the flag, so
	/// calls must alternate with the animation.
	/// </summary>
	public void OnOpenHot()
	{
		if (!close) 
		{
			anim.SetTrigger ( "CloseHot" ) ;
			if( ChangeField.activeInHierarchy )
			ChangeField.SetActive(false) ;
			close = true ;


				} 	

		else 
		{
			anim.SetTrigger ( "OpenHot" );

			close = false ;
		}
	}

	public void OnCloseHotForInventory() {
		}
}
