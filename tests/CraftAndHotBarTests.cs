/*
 * Checks crafting and the hot bar in an arena scene. Put places a stack of an item id with a value
 * in a given slot, and Held lists an item id's stacks as slot:value strings, so each assert reads
 * which slots lost or gained units. Crafting takes three seconds of Loop.Run time and shows a
 * progress bar; the hot bar is driven through the pointer and drop handlers that the EventSystem
 * would call.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class CraftAndHotBarTests : SceneTest
{
    /// <summary>
    /// The CraftController is looked up again on the object tagged ItemDatabase each time the
    /// property is read.
    /// </summary>
    static CraftController Craft => GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<CraftController>();

    [Fact]
    public void ASwordIsMadeOverThreeSecondsFromTheHeldResources()
    {
        InventoryController inventory = Arena();
        Put(inventory, 2, 1, 60);
        Put(inventory, 3, 1, 80);
        Put(inventory, 4, 3, 100);
        Put(inventory, 5, 1, 100);
        Put(inventory, 6, 3, 100);

        // A second press while the sword is being made starts nothing more: one sword appears and
        // the resources are spent once.
        Craft.MakingButt(0);
        Craft.MakingButt(0);
        Assert.True(Craft.makingBar.activeSelf);
        Loop.Run(1.5f);
        // Half of the three seconds gives a fill of 0.5.
        Assert.Equal(0.5f, Craft.makingProgress.fillAmount, 0.01f);
        Loop.Run(1.5f);

        Assert.False(Craft.makingBar.activeSelf);
        // Recipe 0 took 100 of item 1, 60 from slot 2 and 40 from slot 3 (80 → 40), and 100 of
        // item 3 from slot 4; the sword went to the emptied slot 2.
        Assert.Equal(new[] { "3:40", "5:100" }, Held(inventory, 1));
        Assert.Equal(new[] { "6:100" }, Held(inventory, 3));
        Assert.Equal(new[] { "2:1" }, Held(inventory, 6));

        Craft.MakingButt(2);
        Loop.Run(3);
        // Recipe 2 takes 30 more of item 1 from slot 3 (40 → 10) and yields one item 8.
        Assert.Equal(new[] { "3:10", "5:100" }, Held(inventory, 1));
        Assert.Single(Held(inventory, 8));
    }

    [Fact]
    public void TooFewResourcesSpendNothingAndLeaveNoStaleSlots()
    {
        InventoryController inventory = Arena();
        Put(inventory, 2, 1, 90);
        Put(inventory, 3, 3, 100);

        // 90 of item 1 falls short of the 100 needed, so no bar starts and nothing is taken.
        Craft.MakingButt(0);
        Assert.False(Craft.makingBar.activeSelf);
        Loop.Run(3);
        Assert.Equal(new[] { "2:90" }, Held(inventory, 1));

        // Slot 2 is overwritten with item 2 and slot 4 gets 100 of item 1; crafting uses up slot
        // 4, and no emptied slot stays listed under item 1.
        Put(inventory, 2, 2, 50);
        Put(inventory, 4, 1, 100);
        Craft.MakingButt(0);
        Loop.Run(3);
        Assert.Equal(new[] { "2:50" }, Held(inventory, 2));
        Assert.Empty(Held(inventory, 1));
    }

    [Fact]
    public void MakingMeatCooksOneRawMeat()
    {
        InventoryController inventory = Arena();
        Put(inventory, 2, 5, 2);
        Put(inventory, 3, 1, 10);

        Craft.MakingMeat();
        // One raw meat goes at once, while the 5 units of item 1 are taken and cooked item 16
        // appears only after the three seconds.
        Assert.Equal(new[] { "2:1" }, Held(inventory, 5));
        Loop.Run(3);
        Assert.Equal(new[] { "3:5" }, Held(inventory, 1));
        Assert.Equal(new[] { "4:1" }, Held(inventory, 16));
    }

    [Fact]
    public void TheHotBarClosesAndOpens()
    {
        Arena();
        var bar = GameObject.Find("HotBar").GetComponent<HotBar>();
        bar.OpenChangeField();
        bar.OnOpenHot();
        Assert.False(bar.ChangeField.activeSelf);
        // Two calls alternate, recording CloseHot and then OpenHot.
        bar.OnOpenHot();
        Assert.Equal(new[] { "CloseHot", "OpenHot" }, bar.anim.triggers);
    }

    [Fact]
    public void AHotSlotBindsFoodAndUsesOneUnitAClick()
    {
        InventoryController inventory = Arena();
        HotSlot hotSlot = GameObject.Find("HotBar").GetComponent<HotBar>().slots[0];
        Image icon = hotSlot.transform.GetChild(0).GetComponent<Image>();
        Put(inventory, 2, 1, 5);
        Put(inventory, 3, 5, 2);

        // Item 1 from slot 2 is not bound: the icon stays off and the stack stays put.
        inventory.Slots[2].GetComponent<SlotScript>().OnPointerDown(new PointerEventData());
        hotSlot.OnDrop(new PointerEventData());
        Assert.False(icon.enabled);
        Assert.Equal(new[] { "2:5" }, Held(inventory, 1));

        // Raw meat is bound: the icon shows it and the inventory still holds both units.
        inventory.Slots[3].GetComponent<SlotScript>().OnPointerDown(new PointerEventData());
        hotSlot.OnDrop(new PointerEventData());
        Assert.True(icon.enabled);
        Assert.Equal("raw meat", icon.sprite.name);
        Assert.Equal(new[] { "3:2" }, Held(inventory, 5));

        hotSlot.OnPointerClick(new PointerEventData());
        hotSlot.OnPointerClick(new PointerEventData());
        // Two clicks use both inventory units; amoSlots[0] then holds a value of 2 and a third
        // click leaves the icon on.
        Assert.Empty(Held(inventory, 5));
        Assert.Equal(2, inventory.amoSlot.amoSlots[0].item.itemValue);
        hotSlot.OnPointerClick(new PointerEventData());
        Assert.True(icon.enabled);

        // Only once amoSlots[0] is emptied does a click clear the hot slot, hiding its icon and
        // setting its item type to None.
        inventory.amoSlot.amoSlots[0].item = new Item();
        hotSlot.OnPointerClick(new PointerEventData());
        Assert.False(icon.enabled);
        Assert.Equal(Item.ItemType.None, hotSlot.item.itemType);
    }
}
