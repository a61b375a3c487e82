// The start: does Unity's part for the arena's inventory scene. It makes the scene's objects as the
// scene file holds them, loads the scene, runs 5 seconds of frames and prints what the player sees.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Arena returns with Awake done on the active objects. Run(5) then steps 5 / 0.02 = 250
    /// frames, and the first of those frames sends Start.
    /// </summary>
    public static void Main()
    {
        InventoryController inventory = Arena();
        Loop.Run(5);
        // Empty slots are skipped, since an emptied slot holds an Item whose itemName is null, as
        // SlotScript.OnPointerDown leaves it.
        for (int i = 0; i < inventory.Item.Count; i++)
            if (inventory.Item[i].itemName != null)
                Console.WriteLine("slot " + i + ": " + inventory.Item[i].itemName + " x" + inventory.Item[i].itemValue);
        // PlayerPrefs is kept in memory, so this key exists only if something wrote it during this
        // run.
        Console.WriteLine(inventory.Slots.Count + " slots; inventory saved: " + (PlayerPrefs.HasKey("ItemId_0") ? "yes" : "no"));
    }

    /// <summary>An object under parent, active there; a root stays inactive until its scene loads.</summary>
    public static GameObject Make(string name, GameObject parent, params Type[] components)
    {
        // The RectTransform takes the Transform's place as component 0, which is what lets Arena
        // cast canvas.transform to RectTransform.
        var gameObject = new GameObject(name, typeof(RectTransform));
        // Deactivating first keeps AddComponent from sending Awake to each component as it is
        // added, before its siblings and parent are in place.
        gameObject.SetActive(false);
        gameObject.transform.SetParent(parent?.transform);
        foreach (Type type in components)
            gameObject.AddComponent(type);
        // A child under an already awake parent wakes here; under a root that is still inactive,
        // it waits until that root is activated.
        gameObject.SetActive(parent != null);
        return gameObject;
    }

    static GameObject Hidden(string name, GameObject parent, params Type[] components)
    {
        GameObject gameObject = Make(name, parent, components);
        // Because it is already inactive when its root is activated, the recursive Awake skips it.
        // For example, DestroyMenu is made while the canvas is still inactive, so nothing under it
        // wakes during the load.
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>The arena's scene, loaded: Awake has run, and Start comes with the first frame.</summary>
    public static InventoryController Arena()
    {
        GameObject database = Make("ItemDatabase", null, typeof(ItemDatabase), typeof(CraftController));
        // Tags are set before activation, but FindGameObjectWithTag finds the object only once it
        // is active in the hierarchy.
        database.tag = "ItemDatabase";
        var craft = database.GetComponent<CraftController>();
        craft.makingBar = Make("MakingBar", database);
        craft.makingProgress = Make("MakingProgress", craft.makingBar, typeof(Image)).GetComponent<Image>();

        // Slot and ItemUp are roots that are never activated here, so their scripts never wake;
        // they serve only as the templates handed to the inventory.
        GameObject slot = Make("Slot", null, typeof(SlotScript));
        Make("Icon", slot, typeof(Image));
        Make("Value", slot, typeof(Text));
        GameObject itemUp = Make("ItemUp", null, typeof(Image));
        Make("Value", itemUp, typeof(Text)).GetComponent<Text>().enabled = false;

        GameObject canvas = Make("Canvas", null, typeof(MainCanvas));
        var mainCanvas = canvas.GetComponent<MainCanvas>();
        // GameLayer is visible and CraftLayer hidden, the state that OnChangeLayer(0) would give.
        mainCanvas.layers = new[] { Make("GameLayer", canvas), Hidden("CraftLayer", canvas) };
        GameObject inventoryObject = Make("Inventory", canvas, typeof(InventoryController), typeof(PlayerAmoSlot), typeof(MyLanguageManager));
        // SlotScript.Awake finds the inventory by this tag.
        inventoryObject.tag = "Inventory";
        var inventory = inventoryObject.GetComponent<InventoryController>();
        mainCanvas.inventory = inventory;
        inventory.slotsPrefab = slot;
        inventory.upItemPrefab = itemUp;
        inventory.pages = new[] { Make("Page1", inventoryObject), Hidden("Page2", inventoryObject) };
        inventory.pageButtons = new[] { Hidden("PageBack", inventoryObject), Make("PageNext", inventoryObject) };
        inventory.pageName = Make("PageName", inventoryObject, typeof(Text)).GetComponent<Text>();
        inventory.pageName.text = "1";
        // Range(2, 8) yields 2 to 9, so this makes eight covers named Cover2 to Cover9.
        inventory.slotsClose = Enumerable.Range(2, 8).Select(row => Make("Cover" + row, inventoryObject)).ToArray();
        inventory.dragtItemGameObject = Hidden("DragItem", canvas, typeof(Image));
        inventory.tolltip = Hidden("Tooltip", canvas);
        foreach (string text in new[] { "Name", "Line", "Desc" })
            Make(text, inventory.tolltip, typeof(Text));
        inventory.GIFT = Hidden("Gift", canvas);
        inventory.giftIcons = new[] { Hidden("GiftIcon", inventory.GIFT), Hidden("GiftIconGirl", inventory.GIFT) };
        inventory.mainCanvas = canvas.transform;
        inventory.Canvas = (RectTransform)canvas.transform;
        inventory.vas = mainCanvas;
        inventory.amoSlot = inventoryObject.GetComponent<PlayerAmoSlot>();
        // Appends four AmoSlot entries, each holding a fresh Item, to the list that the field
        // initializer made.
        inventory.amoSlot.amoSlots.AddRange(Enumerable.Range(0, 4).Select(i => new AmoSlot()));
        inventory.localManager = inventoryObject.GetComponent<MyLanguageManager>();

        GameObject hotBarObject = Make("HotBar", canvas, typeof(HotBar), typeof(Animator));
        var hotBar = hotBarObject.GetComponent<HotBar>();
        hotBar.anim = hotBarObject.GetComponent<Animator>();
        hotBar.ChangeField = Hidden("ChangeField", canvas);
        for (int i = 0; i < 5; i++)
        {
            GameObject hotSlot = Make("HotSlot" + i, hotBarObject, typeof(HotSlot));
            Make("Icon", hotSlot, typeof(Image)).GetComponent<Image>().enabled = false;
            hotSlot.GetComponent<HotSlot>().inventoryPlayer = inventory.amoSlot;
        }

        var background = Make("Background", canvas, typeof(BackgroundSlot)).GetComponent<BackgroundSlot>();
        background.inventory = inventory;
        background.dstroyMenu = Hidden("DestroyMenu", canvas);

        // The database root wakes first, so ItemDatabase.Awake has filled its list before any
        // behaviour under the canvas gets Awake.
        database.SetActive(true);
        canvas.SetActive(true);
        return inventory;
    }
}
