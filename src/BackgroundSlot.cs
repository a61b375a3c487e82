/*
 * Drop target for inventory items released outside any slot. Items with id 0 or 4 go straight back
 * into the inventory. Any other item opens the destroy menu. There, OnCloseDstrMenu puts the item
 * back, while OnDestroyItem only closes the menu.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BackgroundSlot : MonoBehaviour,IDropHandler
{
    public InventoryController inventory;
    public GameObject dstroyMenu;

	public void OnDrop(PointerEventData eventData)
    {
        if(inventory.draggingItem)
        {
            if (inventory.dragItem.itemId == 0 || inventory.dragItem.itemId == 4)
            {
                inventory.AddItem(inventory.dragItem.itemId, inventory.dragItem.itemValue);

                inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
                inventory.closeDraggerItem();
            }
            else
            {
                // OnCloseDstrMenu later reads inventory.dragItem to restore the item, so the
                // destroy menu depends on it after this drop.
                dstroyMenu.SetActive(true);
                inventory.closeDraggerItem();
            }

            inventory.closeTooltip();
        }
    }

    public void OnDestroyItem()
    {
        dstroyMenu.SetActive(false);
    }

    public void OnCloseDstrMenu()
    {
        inventory.AddItem(inventory.dragItem.itemId, inventory.dragItem.itemValue);

        inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();

        dstroyMenu.SetActive(false);
    }
}
