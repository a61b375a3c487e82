/*
 * A hot-bar slot that links to items dropped from an inventory drag. When clicked, it uses one
 * unit of the inventory stack with the same name and passes the item to the player's ammo slots
 * through HotDrop. A dropped item is also put back into the inventory, so this slot holds a
 * reference to the item rather than its own stock. When a click finds no stack with that name and
 * no ammo slot with the same id, the slot empties itself.
 */
using UnityEngine ;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HotSlot : MonoBehaviour,IDropHandler,IPointerClickHandler {
	
	public Item item;
	
	public PlayerAmoSlot inventoryPlayer;

	private InventoryController inventory;

	private Image slotIcon;
	
	private HotBar bar;
	
	private void Start()
	{
		inventory = GameObject.FindGameObjectWithTag ( "Inventory" ).GetComponent<InventoryController> () ;
		
		bar = GetComponentInParent<HotBar>();
		slotIcon = transform.GetChild(0).GetComponent<Image>();

	}
	
	/// <summary>
	/// The first slot with a matching name loses one unit and is cleared at zero. The ammo slots
	/// are checked only after the last slot fails to match: a match there keeps the link, and
	/// otherwise the item and icon are cleared. Nothing happens while the slot holds a None item.
	/// </summary>
	public void OnPointerClick( PointerEventData data )
	{
		if (item.itemType != Item.ItemType.None) {

						for (int i = 0; i < inventory.Item.Count; i++) {
								if (item.itemName == inventory.Item [i].itemName) {
										inventory.Item [i].itemValue--;
										if (inventory.Item [i].itemValue <= 0) {
												inventory.Item [i] = new Item ();
										}
										inventory.Slots [i].GetComponent<SlotScript> ().SlotUpdate ();
										inventoryPlayer.HotDrop (item);
										break;
								} else {
										if (i == inventory.Item.Count - 1) {
												for (int s = 0; s < inventoryPlayer.amoSlots.Count; s++) {
														if (item.itemId == inventoryPlayer.amoSlots[s].item.itemId) {
																break;
														}
														if (s == inventoryPlayer.amoSlots.Count-1) {
																item = new Item ();
																slotIcon.enabled = false;
														}
												}
										}
								}
						}
				}
	}
	
	public void OnDrop( PointerEventData data )
	{
		if (inventory.draggingItem) {

			// Only off-hand, weapon and food items are linked to this slot; any other type goes
			// back to the inventory and the drag simply ends.
			if (inventory.dragItem.itemType == Item.ItemType.OffHand || inventory.dragItem.itemType == Item.ItemType.Weapon || inventory.dragItem.itemType == Item.ItemType.Food) {
				
				item = inventory.dragItem;
				
				inventory.AddItem (inventory.dragItem.itemId, inventory.dragItem.itemValue);
				
				// AddItem sets idSlotUpdate to the slot it wrote, so this refreshes the slot that
				// received the item.
				inventory.Slots [inventory.idSlotUpdate].GetComponent<SlotScript> ().SlotUpdate ();
				
				inventory.closeDraggerItem ();
				
				slotIcon.sprite = item.itemIcon;
				
				
				slotIcon.enabled = true;
			} else {
				
				
				inventory.AddItem ( inventory.dragItem.itemId , inventory.dragItem.itemValue );
				inventory.Slots [inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
				inventory.closeDraggerItem();
				
			}
			inventory.closeTooltip ();
		}
	}
	
}
