/*
 * Checks the inventory controller: slots and the starting kit, saving to PlayerPrefs every four
 * seconds and restoring after a rebuild, stacking, pop-ups, page flips, drag and drop, localized
 * tooltips, the opening gift and extra slots after an advert. Arena() and Menu() build the two
 * scenes; Loop.Clear followed by a new build acts as a restart, and PlayerPrefs values carry over
 * it, which the restore and gift tests depend on. Held(inventory, id) gives slot:value strings, so
 * "2:10" is a stack of 10 in slot 2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : SceneTest
{
    [Fact]
    public void StartBuildsTheSlotsGivesTheKitAndSavesEveryFourSeconds()
    {
        InventoryController inventory = Arena();

        // A fresh start makes 25 slots, puts one item 0 in slot 0 and one item 4 in slot 1, and
        // saves nothing yet.
        Assert.Equal(25, inventory.Slots.Count);
        Assert.Equal(new[] { "0:1" }, Held(inventory, 0));
        Assert.Equal(new[] { "1:1" }, Held(inventory, 4));
        Assert.False(PlayerPrefs.HasKey("ItemId_0"));

        // After 4 s the slots are saved under ItemId_n and ItemValue_n; the 7 added to slot 2
        // appear only at the next save.
        Loop.Run(4);
        Assert.Equal(4, PlayerPrefs.GetInt("ItemId_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("ItemValue_1"));
        inventory.AddItem(1, 7);
        Loop.Run(4);
        Assert.Equal(7, PlayerPrefs.GetInt("ItemValue_2"));
    }

    [Fact]
    public void ANewStartRestoresTheSavedStacksWithoutASecondKit()
    {
        InventoryController inventory = Arena();
        inventory.AddItem(2, 6);
        Loop.Run(4);

        Loop.Clear();
        // The rebuild restores the saved stacks and does not add the kit again: each item is still
        // held once.
        inventory = Arena();

        Assert.Equal(new[] { "0:1" }, Held(inventory, 0));
        Assert.Equal(new[] { "1:1" }, Held(inventory, 4));
        Assert.Equal(new[] { "2:6" }, Held(inventory, 2));
    }

    [Fact]
    public void TheMenuSavesThePlayerWindowsSlots()
    {
        InventoryController inventory = Menu();
        // A slot of the menu's amo window is filled directly; the next save stores its id 9 and
        // value 7, and the empty slot 0 as id −1.
        inventory.amoMenuSlot.slots[1].item = new Item("arrow", 9, "", 10, 7, Item.ItemType.Amo, 10, 0, 0);
        Loop.Run(4.02f);

        Assert.Equal(9, PlayerPrefs.GetInt("AmoId_1"));
        Assert.Equal(7, PlayerPrefs.GetInt("AmoValue_1"));
        Assert.Equal(-1, PlayerPrefs.GetInt("AmoId_0"));
    }

    [Fact]
    public void AddItemStacksToTenAndAddsNoSecondWeapon()
    {
        InventoryController inventory = Arena();
        inventory.AddItem(1, 7);
        // Stacks hold at most 10: 7 + 5 fills slot 2 to 10 and puts 2 in slot 3.
        inventory.AddItem(1, 5);
        Assert.Equal(new[] { "2:10", "3:2" }, Held(inventory, 1));

        // A further 10 goes to a new slot 4 and leaves slot 3 at 2.
        inventory.AddItem(1, 10);
        Assert.Equal(new[] { "2:10", "3:2", "4:10" }, Held(inventory, 1));

        // A second item 0 is not added while one is held.
        inventory.AddItem(0, 1);
        Assert.Equal(new[] { "0:1" }, Held(inventory, 0));
    }

    [Fact]
    public void AddItemShowsThePopUpInTheArenaOnly()
    {
        InventoryController inventory = Arena();
        int popUps = inventory.mainCanvas.childCount;
        inventory.AddItem(5, 3);

        // The pop-up is the first canvas child after those already there, showing the item's
        // sprite and the amount 3.
        Transform popUp = inventory.mainCanvas.GetChild(popUps);
        Assert.Equal("raw meat", popUp.GetComponent<Image>().sprite.name);
        Assert.Equal("3", popUp.GetChild(0).GetComponent<Text>().text);

        Loop.Clear();
        inventory = Menu();
        // In the menu, after a frame, AddItem adds no child to the canvas.
        Loop.Step();
        popUps = inventory.mainCanvas.childCount;
        inventory.AddItem(5, 3);
        Assert.Equal(popUps, inventory.mainCanvas.childCount);
    }

    [Fact]
    public void PagesFlipAndFlipWhileDraggingOnly()
    {
        InventoryController inventory = Arena();
        Loop.Run(0.5f);
        // With nothing dragged, OnChangeDragging leaves page 1 showing.
        inventory.OnChangeDragging();
        Assert.True(inventory.pages[0].activeSelf);

        inventory.OnChangePage();
        Assert.Equal((false, true, true, false, "2"), (inventory.pages[0].activeSelf, inventory.pages[1].activeSelf, inventory.pageButtons[0].activeSelf, inventory.pageButtons[1].activeSelf, inventory.pageName.text));

        // While an item is dragged, OnChangeDragging flips back from page 2 to page 1 and swaps
        // the page buttons.
        inventory.draggingItem = true;
        inventory.OnChangeDragging();
        Assert.Equal((true, false, false, true, "1"), (inventory.pages[0].activeSelf, inventory.pages[1].activeSelf, inventory.pageButtons[0].activeSelf, inventory.pageButtons[1].activeSelf, inventory.pageName.text));
    }

    [Fact]
    public void ADraggedItemFollowsThePointerAndGoesBackOrIsDestroyed()
    {
        InventoryController inventory = Arena();
        var background = GameObject.Find("Background").GetComponent<BackgroundSlot>();
        // The 4 units of item 1 go to slot 2, since slots 0 and 1 hold the kit.
        inventory.AddItem(1, 4);
        SlotScript axe = inventory.Slots[0].GetComponent<SlotScript>();

        // Pressing the axe's slot lifts the item out: the Item entry is emptied and the icon
        // hidden while the tooltip and dragged copy show.
        axe.OnPointerDown(new PointerEventData());
        Assert.True(inventory.tolltip.activeSelf && inventory.dragtItemGameObject.activeSelf);
        Assert.Null(inventory.Item[0].itemName);
        Assert.False(axe.transform.GetChild(0).GetComponent<Image>().enabled);
        // A frame later the dragged object follows the mouse to local x 120.
        Input.mousePosition = new Vector3(120, 40, 0);
        Loop.Step();
        Assert.Equal(120, inventory.dragtItemGameObject.transform.localPosition.x);

        // Dropping item 0 on the background sends it back to slot 0 without the destroy prompt.
        background.OnDrop(new PointerEventData());
        Assert.Equal(new[] { "0:1" }, Held(inventory, 0));
        Assert.False(inventory.draggingItem || inventory.tolltip.activeSelf || background.dstroyMenu.activeSelf);

        inventory.Slots[2].GetComponent<SlotScript>().OnPointerDown(new PointerEventData());
        background.OnDrop(new PointerEventData());
        // Dropping item 1 opens the prompt; closing it returns the 4 units to slot 2, while
        // OnDestroyItem removes them.
        Assert.True(background.dstroyMenu.activeSelf);
        background.OnCloseDstrMenu();
        Assert.Equal(new[] { "2:4" }, Held(inventory, 1));

        inventory.Slots[2].GetComponent<SlotScript>().OnPointerDown(new PointerEventData());
        background.OnDrop(new PointerEventData());
        background.OnDestroyItem();
        Assert.Empty(Held(inventory, 1));
        Assert.False(background.dstroyMenu.activeSelf);
    }

    [Theory]
    [InlineData("en", "axe", "Chops trees for wood.")]
    [InlineData("ru", "топор", "Рубит деревья на дрова.")]
    [InlineData(null, "axe", "Chops trees for wood.")]
    public void TheTooltipSpeaksTheSavedLanguage(string lang, string name, string desc)
    {
        // The null case stores no Lang and expects English.
        if (lang != null)
            PlayerPrefs.SetString("Lang", lang);
        InventoryController inventory = Arena();
        inventory.showTooltip(inventory.Item[0]);

        // Tooltip child 0 holds the name and child 2 the description.
        Assert.Equal(name, inventory.tolltip.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(desc, inventory.tolltip.transform.GetChild(2).GetComponent<Text>().text);
    }

    [Fact]
    public void TheFirstOpenGiftGivesTenMeatOnce()
    {
        InventoryController inventory = Arena();
        Assert.True(inventory.GIFT.activeSelf);
        inventory.OnGiveGift();
        // On the first opening the gift is offered, and OnGiveGift shows only the first icon.
        Assert.True(inventory.giftIcons[0].activeSelf && !inventory.giftIcons[1].activeSelf);

        inventory.OnCloseGift();
        // Closing gives 10 of item 16 in slot 2, with its count text.
        Assert.Equal(new[] { "2:10" }, Held(inventory, 16));
        Assert.Equal("10", inventory.Slots[2].transform.GetChild(1).GetComponent<Text>().text);
        Assert.False(inventory.GIFT.activeSelf);

        Loop.Clear();
        // With Girl saved as 1 the gift is not offered at start, and OnGiveGift shows the second
        // icon.
        PlayerPrefs.SetInt("Girl", 1);
        inventory = Arena();
        Assert.False(inventory.GIFT.activeSelf);
        inventory.OnGiveGift();
        Assert.True(inventory.giftIcons[1].activeSelf);

        Loop.Clear();
        PlayerPrefs.SetInt("FirstOpenInv", 1);
        inventory = Arena();
        // With all 25 slots filled, closing the gift adds nothing and no pop-up, and FirstOpenInv
        // stays 1.
        for (int slot = 0; slot < 25; slot++)
            Put(inventory, slot, 1, 10);
        int popUps = inventory.mainCanvas.childCount;
        inventory.OnCloseGift();
        Assert.Empty(Held(inventory, 16));
        Assert.Equal(popUps, inventory.mainCanvas.childCount);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstOpenInv"));
    }

    [Theory]
    [InlineData(ShowResult.Finished, 30, 6)]
    [InlineData(ShowResult.Skipped, 25, 0)]
    public void AFinishedVideoOpensARowOfSlots(ShowResult result, int slots, int slotsCount)
    {
        InventoryController inventory = Arena();
        // Sets how the advert ends for this run.
        Advertisement.result = result;
        inventory.OnOpenSlots();

        // A finished advert adds a row of 5 slots, 25 → 30, saves slotsCount 6 and hides
        // slotsClose[3]; a skipped one changes nothing, so slotsCount reads 0, and slotsClose[2]
        // is hidden either way.
        Assert.Equal(slots, inventory.Slots.Count);
        Assert.Equal(slotsCount, PlayerPrefs.GetInt("slotsCount"));
        Assert.Equal(slots == 25, inventory.slotsClose[3].activeSelf);
        Assert.False(inventory.slotsClose[2].activeSelf);
    }
}
