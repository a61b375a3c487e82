using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with nothing saved, in English.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Loop.Clear();
        PlayerPrefs.DeleteAll();
        LanguageManager.Instance.ChangeLanguage("en");
        Advertisement.result = ShowResult.Finished;
    }

    /// <summary>The arena's scene after its first frame.</summary>
    protected static InventoryController Arena()
    {
        InventoryController inventory = Program.Arena();
        Loop.Step();
        return inventory;
    }

    /// <summary>The menu's scene before its first frame: the inventory with menuInventory true and the player window.</summary>
    protected static InventoryController Menu()
    {
        InventoryController inventory = Program.Arena();
        inventory.menuInventory = true;
        inventory.amoMenuSlot = Program.Make("PlayerWindow", null, typeof(MenuPlayerWindow)).GetComponent<MenuPlayerWindow>();
        inventory.amoMenuSlot.slots = new[] { new AmoSlot(), new AmoSlot(), new AmoSlot() };
        inventory.amoMenuSlot.gameObject.SetActive(true);
        return inventory;
    }

    protected static string[] Held(InventoryController inventory, int itemId) =>
        inventory.Item.Select((item, slot) => item.itemId == itemId ? slot + ":" + item.itemValue : null).Where(s => s != null).ToArray();
}
