using UnityEngine ;
using UnityEngine.UI ;

/// <summary>
/// The lobby: its volume slider, and the rewarded video's resources for its inventory.
/// </summary>
public class Lobby : MonoBehaviour {

	public Slider audioS ;

	public InventoryController inventory ;

	/// <summary>
	/// 5 each of wood, stone and metall (items 1 to 3).
	/// </summary>
	public void OnEndRewarded()
	{
		for (int id = 1; id <= 3; id++) {
						inventory.AddItem (id, 5);
						inventory.Slots [inventory.idSlotUpdate].GetComponent<SlotScript> ().SlotUpdate ();
				}
	}
}
