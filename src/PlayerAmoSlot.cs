using UnityEngine ;
using System.Collections.Generic ;

/// <summary>
/// The player's ammo slots in the arena; the hot bar hands them one unit at a time.
/// </summary>
public class PlayerAmoSlot : MonoBehaviour {

	public List<AmoSlot> amoSlots = new List<AmoSlot> () ;

	/// <summary>
	/// One unit goes onto the slot that holds the same itemId, else into the first empty slot.
	/// </summary>
	public void HotDrop( Item item )
	{
		for (int i = 0; i < amoSlots.Count; i++) {
						if (amoSlots [i].item.itemId == item.itemId) {
								amoSlots [i].item.itemValue++;
								return;
						}
				}

		for (int i = 0; i < amoSlots.Count; i++) {
						if (amoSlots [i].item.itemName == null) {
								amoSlots [i].item = new Item (item.itemName, item.itemId, item.itemDesc, item.itemPower, 1, item.itemType, item.wood, item.stone, item.metall);
								return;
						}
				}
	}
}
