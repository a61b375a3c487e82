using UnityEngine ;

/// <summary>
/// The arena's canvas: one layer shows at a time, and the rewarded video's resources go into the inventory.
/// </summary>
public class MainCanvas : MonoBehaviour {

	public GameObject[] layers ;

	public InventoryController inventory ;

	public void OnChangeLayer( int id )
	{
		for (int i = 0; i < layers.Length; i++) {
						layers [i].SetActive (i == id);
				}
	}

	/// <summary>
	/// 5 each of wood, stone and metall (items 1 to 3).
	/// </summary>
	public void Reward()
	{
		for (int id = 1; id <= 3; id++) {
						inventory.AddItem (id, 5);
						inventory.Slots [inventory.idSlotUpdate].GetComponent<SlotScript> ().SlotUpdate ();
				}
	}
}
