/*
 * Runs the armory screen from the saved rank, experience and points. It hides one lock layer for
 * each rank above the first, and lets the player open item popups and unlock items with points or
 * a real purchase. Awake seeds the starting rank before Start reads it. OnOpenItem records itemId
 * for the later OpenItem and OnBuyForReal calls. ShowPopup sets the buy buttons by comparing item
 * names against inventory items and equipment slots. Progress is kept in ZPlayerPrefs under Rank,
 * Exp, Points and a key named after each item.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ArmoryController : MonoBehaviour
{
    public GameObject[] openLayers;
    public InventoryController inventory;
    public MenuPlayerWindow player;
    public ItemDatabase database;
    public GameObject armoryLayer;
    public GameObject stoneField, metallField;
    public GameObject leftButton, rightButton;
    public GameObject popup, popupObj;
    public ExpBar expBar;
    public GameObject buyForReal;
    public Text buyText, levelText, pointsText;
    /// <summary>
    /// Item picked by the last OnOpenItem; OpenItem and OnBuyForReal act on it.
    /// </summary>
    public int itemId;

    int lastExp;

    public float Exp, Level, Points;
    /// <summary>
    /// Experience needed to leave each rank, indexed by rank minus one, so rank 1 reads element 0.
    /// </summary>
    public float[] LevelSteps;

    void Awake()
    {
        if (inventory.paidVersion)
        {
            // Only the starting rank is written here (5 for the paid version, 1 otherwise);
            // FirstLoad itself is not written in this class.
            if (ZPlayerPrefs.GetInt("FirstLoad") < 1)
            {
                ZPlayerPrefs.SetFloat("Rank", 5);
            }
        }
        else
        {
            if (ZPlayerPrefs.GetInt("FirstLoad") < 1)
            {
                ZPlayerPrefs.SetFloat("Rank", 1);
            }
        }
    }

	void Start ()
    {
        Exp = ZPlayerPrefs.GetFloat("Exp");
        Level = ZPlayerPrefs.GetFloat("Rank",1);
        print(Level);
        // At most one rank is gained per Start. For example, rank 2 with Exp 150 and LevelSteps[1]
        // = 100 becomes rank 3 with a stored Exp of 0. The local Exp still holds 150 for the bar
        // below.
        if(Level < 10)
        {
            if(Exp >= LevelSteps[(int)Level - 1])
            {
                Level += 1;
                ZPlayerPrefs.SetFloat("Rank", Level);
                ZPlayerPrefs.SetFloat("Exp", 0);
            }
        }
        // Each lock layer below the current rank is hidden; rank 3 hides openLayers[0] and
        // openLayers[1].
        for(int i = 0; i < Level - 1;i ++)
        {
            openLayers[i].SetActive(false);
        }
        Points = ZPlayerPrefs.GetFloat("Points", 0);
        levelText.text = Level.ToString();
        pointsText.text = "" + (int)Points;
        // At rank 10 the bar is not updated.
        if ((int)Level < 10)
            expBar.UpdateBar(LevelSteps[(int)Level - 1],Exp,(int)Level);


        

    }

    public void OnOpenItem(int id)
    {

        ShowPopup(database.items[id]);
        itemId = id;
    }

    public void OnChekForBuy(GameObject button,int id)
    {
        for(int i = 0; i < inventory.Item.Count;i ++)
        {
            if (inventory.Item[i].itemName == database.items[id].itemName)
            {
                continue;
            }
            else if (i < inventory.Item.Count  - 1)
            {
                for (int m = 0; m < player.slots.Length; m++)
                {
                    if (player.slots[m].item.itemName == database.items[id].itemName)
                    {
                        continue;
                    }
                    else if (m < player.slots.Length - 1)
                    {
                        button.GetComponent<Text>().text = "Get";
                    }
                }
            }
        }
    }

    public void OpenItem()
    {
        // A nonzero per-item key marks an item already paid for, so it is granted again without
        // spending points.
        if(ZPlayerPrefs.GetInt(database.items[itemId].itemName)>0)
        {
            inventory.AddItem(itemId,1);
            // The slot at inventory.idSlotUpdate is refreshed right after AddItem.
            inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();

            buyText.transform.parent.gameObject.SetActive(false);
        }
        else if (Points >= database.items[itemId].wood)
        {
            inventory.AddItem(itemId, 1);
            inventory.Slots[inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
            Points -= database.items[itemId].wood;
            ZPlayerPrefs.SetFloat("Points",Points);
            pointsText.text = "" + (int)Points;
            buyText.transform.parent.gameObject.SetActive(false);
            ZPlayerPrefs.SetInt(database.items[itemId].itemName,1);
        }
        
    }

    public void OnBuyForReal()
    {
        // The purchase goes through the Purchaser singleton with the current itemId.
        CompleteProject.Purchaser.Instance.BuyItem(itemId);
    }

    /// <summary>
    /// ShowPopup sets this to true when the item matches an owned entry and to false when it offers
    /// the item.
    /// </summary>
    bool upgrade;


    public void ShowPopup(Item item)
    {
        popupObj.SetActive(true);
        popup.SetActive(true);
        popup.transform.GetChild(0).GetComponent<Image>().sprite = item.itemIcon;
        popup.transform.GetChild(1).GetComponent<Text>().text = item.itemName;
        if (item.itemType == Item.ItemType.Weapon)
        {
            popup.transform.GetChild(2).GetComponent<Text>().text = "damage: " + item.itemPower;
        }
        else
        {
            popup.transform.GetChild(2).GetComponent<Text>().text = "armor: " + item.itemPower;
        }

        // A match in the inventory hides both buy buttons and stops the scan. For each other
        // inventory entry except the last, the equipment slots are scanned. A non-matching slot
        // other than the last shows "Get" if the item key is set, or the wood price and the
        // real-money button if not. The last write wins.
        for (int i = 0; i < inventory.Item.Count; i++)
        {
            if (inventory.Item[i].itemName == item.itemName)
            {
                buyText.transform.parent.gameObject.SetActive(false);
                buyForReal.SetActive(false);
                upgrade = true;
                break;
            }
            else if (i < inventory.Item.Count - 1)
            {
                for (int m = 0; m < player.slots.Length; m++)
                {
                    if (player.slots[m].item.itemName == item.itemName)
                    {

                        buyText.transform.parent.gameObject.SetActive(false);
                        buyForReal.SetActive(false);
                        upgrade = true;
                        break;
                    }
                    else if (m < player.slots.Length - 1)
                    {
                        if (ZPlayerPrefs.GetInt(item.itemName) > 0)
                        {
                            buyText.transform.parent.gameObject.SetActive(true);
                            buyForReal.SetActive(false);
                            buyText.text = "Get";
                            upgrade = false;
                        }
                        else
                        {
                            buyText.transform.parent.gameObject.SetActive(true);
                            buyForReal.SetActive(true);
                            buyText.text = "Buy: " + item.wood;
                            upgrade = false;
                        }
                        
                        
                    }
                }
            }
        }
    }

    public void UpdateAterBuy()
    {
        // The rank check below uses the Exp value held in memory, not the stored value that was
        // just reset.
        PlayerPrefs.SetFloat("Exp", 0);
        Level = PlayerPrefs.GetFloat("Rank", 1);
        if (Level < 10)
        {
            if (Exp >= LevelSteps[(int)Level - 1])
            {
                Level += 1;
                PlayerPrefs.SetFloat("Rank", Level);
                PlayerPrefs.SetFloat("Exp", 0);
            }
        }
        Points = ZPlayerPrefs.GetFloat("Points",0);
        expBar.UpdateBar(LevelSteps[(int)Level - 1], Exp, (int)Level);
    }

    public void OnClosePopup()
    {
        popupObj.SetActive(false);
    }

    public void OnOpenArmory()
    {
        armoryLayer.SetActive(true);

        levelText.text = "" + (int)Level;
        pointsText.text = "" + (int)Points;

        // Reads the saved rank again rather than Level, so the hidden layers follow whatever rank
        // is stored now.
        for (int i = 0; i < (int)ZPlayerPrefs.GetFloat("Rank",1) - 1;i ++)
        {
            openLayers[i].SetActive(false);
        }
    }

    public void OnCloseArmory()
    {
        armoryLayer.SetActive(false);
    }

    /// <summary>
    /// False while the stone field shows; OnLeftRight flips it and swaps which field and which
    /// arrow button is visible.
    /// </summary>
    bool right;

    public void OnLeftRight()
    {
        if(!right)
        {
            leftButton.SetActive(true);
            stoneField.SetActive(false);
            metallField.SetActive(true);
            rightButton.SetActive(false);
            right = true;
        }
        else
        {
            leftButton.SetActive(false);
            stoneField.SetActive(true);
            metallField.SetActive(false);
            rightButton.SetActive(true);
            right = false;
        }
    }
}
