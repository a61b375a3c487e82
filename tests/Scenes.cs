/*
 * Builds the shared fixtures for the scene tests. The constructor resets every static and saved
 * value the tests touch, and because that state is global, parallel test runs are turned off for
 * the assembly. Each helper builds an object hierarchy with Program.Make, fills its fields and
 * activates it. Arena steps one frame before returning, but Menu and Armory do not, so their
 * callers can change fields first and then step. Put and Held write and read inventory slots
 * through the ItemDatabase found by tag, and Beast keeps a running total of the damage it
 * receives.
 */
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene with nothing saved, in English.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        // Every value reset below is static or saved, so without these resets one test's outcome
        // would carry into the next.
        Loop.Clear();
        PlayerPrefs.DeleteAll();
        LanguageManager.Instance.ChangeLanguage("en");
        // Ads default to a finished showing; tests that need another outcome, such as a skipped
        // one, overwrite it after construction.
        Advertisement.result = ShowResult.Finished;
        // An empty level name is not "Lobby", so ServicesTests.Service wires the canvas unless a
        // test sets the name before building the service.
        Application.loadedLevelName = "";
        // The three reward flags are static, so a test that sets them and never pays them out
        // would otherwise leave them true for the next test.
        AdvertiseService.OpenBag = AdvertiseService.FiveRes = AdvertiseService.DobleExp = false;
    }

    /// <summary>The arena's scene after its first frame.</summary>
    protected static InventoryController Arena()
    {
        InventoryController inventory = Program.Arena();
        // Menu and Armory skip this step, so their callers can set more fields before the first
        // frame runs.
        Loop.Step();
        return inventory;
    }

    /// <summary>The menu's scene before its first frame: the inventory with menuInventory true and the player window.</summary>
    protected static InventoryController Menu()
    {
        InventoryController inventory = Program.Arena();
        // Set before any frame runs, so startup code already sees the menu configuration.
        inventory.menuInventory = true;
        inventory.amoMenuSlot = Program.Make("PlayerWindow", null, typeof(MenuPlayerWindow)).GetComponent<MenuPlayerWindow>();
        // Three empty slots are assigned directly instead of being found in the hierarchy.
        inventory.amoMenuSlot.slots = new[] { new AmoSlot(), new AmoSlot(), new AmoSlot() };
        // Objects from Make are activated by hand once they are wired, so their fields are filled
        // before they come alive.
        inventory.amoMenuSlot.gameObject.SetActive(true);
        return inventory;
    }

    /// <summary>The menu's scene with the armory, before its first frame.</summary>
    protected static ArmoryController Armory()
    {
        // Built on the menu scene, so the armory shares that inventory and its player window.
        InventoryController inventory = Menu();
        GameObject armoryObject = Program.Make("Armory", null, typeof(ArmoryController));
        var armory = armoryObject.GetComponent<ArmoryController>();
        armory.inventory = inventory;
        armory.player = inventory.amoMenuSlot;
        // The arena must contain an object tagged ItemDatabase; otherwise FindGameObjectWithTag
        // returns null and GetComponent throws.
        armory.database = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>();
        // Enumerable.Range(0, 9) gives nine locks, named Lock0 to Lock8, all under the armory.
        armory.openLayers = Enumerable.Range(0, 9).Select(i => Program.Make("Lock" + i, armoryObject)).ToArray();
        armory.armoryLayer = Program.Make("ArmoryLayer", armoryObject);
        armory.armoryLayer.SetActive(false);
        armory.stoneField = Program.Make("StoneField", armoryObject);
        armory.metallField = Program.Make("MetallField", armoryObject);
        armory.leftButton = Program.Make("Left", armoryObject);
        armory.rightButton = Program.Make("Right", armoryObject);
        armory.popupObj = Program.Make("PopupBack", armoryObject);
        armory.popup = Program.Make("Popup", armoryObject);
        // Icon, Name and Stat are not kept in any field here, so only their names tie them to the
        // popup.
        Program.Make("Icon", armory.popup, typeof(Image));
        Program.Make("Name", armory.popup, typeof(Text));
        Program.Make("Stat", armory.popup, typeof(Text));
        // The Make calls are nested: a Text object under a Buy object under the popup, and only
        // its Text component is stored.
        armory.buyText = Program.Make("Text", Program.Make("Buy", armory.popup), typeof(Text)).GetComponent<Text>();
        armory.buyForReal = Program.Make("BuyForReal", armory.popup);
        armory.expBar = Program.Make("ExpBar", armoryObject, typeof(ExpBar)).GetComponent<ExpBar>();
        armory.expBar.bar = Program.Make("Bar", armory.expBar.gameObject, typeof(Image)).GetComponent<Image>();
        armory.expBar.levelText = Program.Make("Level", armory.expBar.gameObject, typeof(Text)).GetComponent<Text>();
        // This is a second object named Level, placed directly under the armory and separate from
        // the exp bar's Level child.
        armory.levelText = Program.Make("Level", armoryObject, typeof(Text)).GetComponent<Text>();
        armory.pointsText = Program.Make("Points", armoryObject, typeof(Text)).GetComponent<Text>();
        // Nine thresholds rising by 100, the same count as openLayers.
        armory.LevelSteps = new float[] { 100, 200, 300, 400, 500, 600, 700, 800, 900 };
        armoryObject.SetActive(true);
        return armory;
    }

    /// <summary>A player with its shot point, hp bar and animated model; "me" is the local one.</summary>
    protected static NetworkPlayer Player(string name, Vector3 position)
    {
        // NetworkPlayer, PhotonView and BoxCollider share one root object, and its Player tag lets
        // tag lookups find it.
        GameObject body = Program.Make(name, null, typeof(NetworkPlayer), typeof(PhotonView), typeof(BoxCollider));
        body.tag = "Player";
        body.transform.position = position;
        var player = body.GetComponent<NetworkPlayer>();
        player.damage = 25;
        player.formId = 3;
        player.shotPoint = Program.Make("ShotPoint", body).transform;
        // The shot point sits one unit ahead of the body on its local z axis.
        player.shotPoint.localPosition = new Vector3(0, 0, 1);
        player.hpBar = Program.Make("HpBar", body, typeof(CameraLookRotation)).GetComponent<CameraLookRotation>();
        player.hpBar.hpbar = Program.Make("Fill", player.hpBar.gameObject, typeof(Image)).GetComponent<Image>();
        Program.Make("Model", body, typeof(AnimatorRef));
        body.SetActive(true);
        return player;
    }

    /// <summary>The Arrow prefab, inactive, with its collider off.</summary>
    protected static void ArrowPrefab()
    {
        // Nothing is returned, and the arrow is never activated; it is left in the scene for other
        // code to find by name.
        GameObject arrow = Program.Make("Arrow", null, typeof(PhotonView), typeof(ArrowController), typeof(Rigidbody), typeof(BoxCollider));
        arrow.GetComponent<BoxCollider>().enabled = false;
        arrow.GetComponent<ArrowController>().halo = Program.Make("Halo", arrow);
    }

    /// <summary>A building preview of that controller, with a renderer, a disabled BuildingId and disabled colliders.</summary>
    protected static T Building<T>() where T : MonoBehaviour
    {
        // The root object is named after the type, so Building<Beast>() gives an object named
        // Beast.
        GameObject building = Program.Make(typeof(T).Name, null, typeof(BuildingId), typeof(BoxCollider), typeof(PhotonView), typeof(T));
        building.GetComponent<BuildingId>().enabled = false;
        building.GetComponent<BoxCollider>().enabled = false;
        // The renderer sits on a child object, while the returned component is on the root.
        Program.Make("Model", building, typeof(Renderer));
        return building.GetComponent<T>();
    }

    /// <summary>
    /// Slot must be a valid index into Item; the item from GetItem is stored first, and its value
    /// is set afterwards.
    /// </summary>
    protected static void Put(InventoryController inventory, int slot, int itemId, int value)
    {
        inventory.Item[slot] = GameObject.FindGameObjectWithTag("ItemDatabase").GetComponent<ItemDatabase>().GetItem(itemId);
        inventory.Item[slot].itemValue = value;
    }

    /// <summary>
    /// Lists each slot holding itemId as "slot:value" in slot order, so item 1 with value 5 in slot
    /// 2 gives "2:5". Every slot must hold an item, because itemId is read on each entry.
    /// </summary>
    protected static string[] Held(InventoryController inventory, int itemId) =>
        inventory.Item.Select((item, slot) => item.itemId == itemId ? slot + ":" + item.itemValue : null).Where(s => s != null).ToArray();
}

/// <summary>A beast that takes damage over the network.</summary>
public class Beast : MonoBehaviour
{
    /// <summary>
    /// A running total of all damage received.
    /// </summary>
    public float damage;

    /// <summary>
    /// PunRPC marks the method as callable through Photon; each call adds to the total and ignores
    /// formId.
    /// </summary>
    [PunRPC]
    void OnDamageReceived(float damage, int formId) => this.damage += damage;
}
