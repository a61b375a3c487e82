using UnityEngine ;
using UnityEngine.UI ;
using UnityEngine.EventSystems ;

/// <summary>
/// One inventory slot: child 0 shows the icon and child 1 the stack size of inventory.Item[slotNumber].
/// Pressing a held item starts dragging it out of the slot.
/// </summary>
public class SlotScript : MonoBehaviour,IPointerDownHandler {

	public int slotNumber ;

	private InventoryController inventory ;

	void Awake()
	{
		inventory = GameObject.FindGameObjectWithTag ( "Inventory" ).GetComponent<InventoryController> () ;
	}

	public void SlotUpdate()
	{
		Item item = inventory.Item [slotNumber] ;

		Image icon = transform.GetChild (0).GetComponent<Image> () ;
		icon.sprite = item.itemIcon ;
		icon.enabled = item.itemName != null ;

		transform.GetChild (1).GetComponent<Text> ().text = item.itemValue > 1 ? item.itemValue.ToString () : "" ;
	}

	public void OnPointerDown( PointerEventData data )
	{
		if (inventory.Item [slotNumber].itemName != null && !inventory.draggingItem) {
						inventory.showTooltip (inventory.Item [slotNumber]);
						inventory.showDragItem (inventory.Item [slotNumber], slotNumber);
						inventory.Item [slotNumber] = new Item ();
						SlotUpdate ();
				}
	}
}
