/*
 * Holds the inventory as two parallel lists: Slots for the UI objects and Item for their contents,
 * sharing one index per slot, with five slots to a row across two pages. Start builds the rows
 * from the saved row count, gives a starter kit on the first run, and reloads saved stacks through
 * AddItem. It then starts a loop that writes every slot and ammo slot to ZPlayerPrefs every four
 * seconds. AddItem looks up the database entry and either merges it into stacks capped at 10 or
 * places it in the first empty slot, recording the written slot in idSlotUpdate so callers can
 * refresh it. Drag state, the tooltip, a gift and a row granted by a rewarded ad are handled here
 * too.
 */
using UnityEngine ;
using UnityEngine.UI ;
using System.Collections ;
using System.Collections.Generic ;
using UnityEngine.Advertisements;
using System.IO ;
using System.Xml ;
using System.Xml.Serialization ;

public class InventoryController : MonoBehaviour {

	public bool paidVersion ;
	public GameObject proButton ;

	public GameObject slotsPrefab;

	/// <summary>
	/// Start fills pages[0] first and moves to pages[1] after the fifth row.
	/// </summary>
	public GameObject[] pages ;

	public GameObject[] pageButtons;

	public Text pageName ;


	/// <summary>
	/// Index of the page that new slots join; it becomes 1 once the first page is full.
	/// </summary>
	private int idPage ;

	private ItemDatabase database;
	public PlayerAmoSlot amoSlot ;
	public MenuPlayerWindow amoMenuSlot;

	public MainCanvas vas;

	public GameObject dragtItemGameObject;
	public GameObject tolltip ;

	public bool draggingItem;
	public Item dragItem;
	public int indexOfDraggedItem;

	public GameObject upItemPrefab ;
	public Transform mainCanvas ;

	public RectTransform Canvas;

	public List<GameObject> Slots = new List<GameObject>();
	public List<Item> Item = new List<Item>() ;

	public int slot_FromID;

	/// <summary>
	/// Number of five-slot rows, read from ZPlayerPrefs by UpdateCloseSlots with a default of 5.
	/// </summary>
	private int slotsCount ;

	/// <summary>
	/// Next slot number to assign; it equals Slots.Count once Start has run.
	/// </summary>
	private int slotamount ;

	/// <summary>
	/// Local position of the next slot. Each step is 63 units; a new row restarts at x -107, 63
	/// units lower.
	/// </summary>
	private int x = -107;
	private int y = 117;

	private bool dragLayer;

	public GameObject GIFT ;

	public GameObject[] giftIcons ;

	public bool menuInventory ;

	public GameObject[] slotsClose;

	public MyLanguageManager localManager ;

	int slotName ;

	/// <summary>
	/// Set when the last AddItem found no empty slot.
	/// </summary>
	private bool isFull ;

	private void Awake()
	{

		// Awake runs before Start, so this setup comes before every ZPlayerPrefs read in this
		// class.
		ZPlayerPrefs.Initialize ( "PASSWORD_PLACEHOLDER" , "SALT_PLACEHOLDER" ) ;

		ZPlayerPrefs.useSecure = false;

		

		if (paidVersion) {
						// Written before UpdateCloseSlots reads it below, so the paid version gets
						// 10 rows.
						ZPlayerPrefs.SetInt ("slotsCount", 10);
						if (menuInventory)
								proButton.SetActive (false);
				} else {



					// The default of 1 shows the gift on the first open; OnCloseGift writes 0 once
					// the gift fits.
					if (ZPlayerPrefs.GetInt ("FirstOpenInv", 1, true) > 0) {
						GIFT.SetActive (true);
					}
				}

		// Must run before Start, which builds its rows from slotsCount.
		UpdateCloseSlots();


		pages [1].SetActive (true);
		StartCoroutine (PageUpdate ());
	}

	IEnumerator PageUpdate()
	{
		yield return new WaitForSeconds ( 0.5f ) ;
		pages [1].SetActive (false);
	}


	public void OnGiveGift()
	{
	
	if( ZPlayerPrefs.GetInt ( "Girl" ) > 0 )
		{
			giftIcons[1].SetActive( true ) ;
		}

	else
		{
			giftIcons[0].SetActive( true ) ;
		}
	}

	public void OnCloseGift()
	{
		GIFT.SetActive (false);
		// The gift is ten of item 16. The flag is cleared only if the gift fit, so a full
		// inventory shows the gift again on the next open.
		AddItem (16, 10) ;
		if( !isFull )
			ZPlayerPrefs.SetInt ("FirstOpenInv", 0);
		Slots [idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
	}

	public void OnChangeDragging()
	{
		// Flips the page only while an item is being dragged, so a drag can reach slots on the
		// other page.
		if (draggingItem) {
						if (pages [0].activeInHierarchy) {
								pages [0].SetActive (false);
								pages [1].SetActive (true);
								pageButtons[1].SetActive(false);
								pageButtons[0].SetActive(true);
								pageName.text = "2";
						} else {
								pages [1].SetActive (false);
								pages [0].SetActive (true);
								pageButtons[0].SetActive(false);
								pageButtons[1].SetActive(true);
								pageName.text = "1";
						}
				}
	}

	public void OnChangePage()
	{
		if (pages [0].activeInHierarchy) {
			pages[0].SetActive(false) ;
			pages[1].SetActive(true) ;
			pageButtons[1].SetActive(false);
			pageButtons[0].SetActive(true);
			pageName.text = "2";
		}
		else
		{
			pages[1].SetActive(false) ;
			pages[0].SetActive(true) ;
			pageButtons[0].SetActive(false);
			pageButtons[1].SetActive(true);
			pageName.text = "1";

		}

	}

	private bool nextPage ;

	private void Start()
	{
		slotamount = 0 ;

		database = GameObject.FindGameObjectWithTag ( "ItemDatabase" ).GetComponent <ItemDatabase>() ;

		// Each outer pass builds one row of five. Example: the default of 5 rows gives 25 slots on
		// pages[0] at y 117, 54, -9, -72 and -135; rows after the fifth go to pages[1], starting
		// again at y 117.
		for( int i = 0 ; i < slotsCount ; i++)
		{
			for( int v = 0 ; v < 5 ; v++)
			{
				GameObject slot = (GameObject)Instantiate( slotsPrefab );
				slot.GetComponent<SlotScript>().slotNumber = slotamount ;
				Slots.Add( slot );

				Item.Add( new Item() ) ;

				slot.transform.SetParent( pages[idPage].transform );
				slot.transform.SetAsFirstSibling() ;
				slot.GetComponent<RectTransform>().localScale = new Vector3( 1f , 1f , 1f ) ;

				slot.name = "slot" + i + "." + v;
				slotName = i ;
				slot.GetComponent<RectTransform>().localPosition = new Vector3( x , y , 0f );	

				x += 63 ;

				if( v == 4 ) 
				{
					x = - 107 ;

					if( i == 4 )
					{
						// nextPage makes sure the switch to the second page happens once.
						if(!nextPage) 
						{
							y = 117 ;
							idPage = 1 ;
							nextPage = true ;
						}
					}

					else
					{
						y -= 63 ;
					}

					
				}

				slotamount++ ;
			}
		}

		// On the first run, stores the axe and pick flags and adds items 0 and 4 once.
		if (ZPlayerPrefs.GetInt ("FirstLoad", 0, true) < 1) {

			ZPlayerPrefs.SetInt ( "axe" , 1 ) ;
			ZPlayerPrefs.SetInt ( "pick" , 1 ) ;

			AddItem( 0 , 1 ) ;
			AddItem( 4 , 1 ) ;

			ZPlayerPrefs.SetInt("FirstLoad" , 1 ) ;
				}

		
		// Each saved slot with a positive value is added again through AddItem, in slot order, so
		// stacks may merge or land in different slots than the ones saved.
		for (int i = 0; i < Item.Count; i++) {
						if (ZPlayerPrefs.GetInt ("ItemValue_" + i) > 0) {
								AddItem (ZPlayerPrefs.GetInt ("ItemId_" + i), ZPlayerPrefs.GetInt ("ItemValue_" + i));
					
						
						}
				}
		StartCoroutine (SaveInventory ());
	}

	/// <summary>
	/// Adds one row of five slots and saves a row count one higher; UpdateCloseSlots then reads it
	/// back and hides one more cover. Only a slotsCount of 4 moves new rows to the second page.
	/// </summary>
	public void AddSlots()
	{
		for( int v = 0 ; v < 5 ; v++)
		{
			GameObject slot = (GameObject)Instantiate( slotsPrefab );
			slot.GetComponent<SlotScript>().slotNumber = slotamount ;
			Slots.Add( slot );
			
			Item.Add( new Item() ) ;

			slot.transform.SetParent( pages[idPage].transform );
			slot.GetComponent<RectTransform>().localScale = new Vector3( 1f , 1f , 1f ) ;
			
			slot.name = "slot" + slotName + "." + v;
			
			slot.GetComponent<RectTransform>().localPosition = new Vector3( x , y , 0f );	
			
			x += 63 ;
			
			if( v == 4 ) 
			{
				x = - 107 ;

				if ( slotsCount == 4 ) 
				{
					if(!nextPage) 
					{
						y = 117 ;
						idPage = 1 ;
						nextPage = true ;
					}
				}

				else
				{
					y -= 63 ;
				}

					
			}
			
				slotamount++;
				
		}

		ZPlayerPrefs.SetInt ("slotsCount", slotsCount + 1);

		UpdateCloseSlots ();

	}

	void UpdateCloseSlots( )
	{
		slotsCount = ZPlayerPrefs.GetInt ("slotsCount", 5 , true);
		// For each row from index 2 on, hides cover i - 2; example: a slotsCount of 5 hides covers
		// 0 to 2, so slotsClose needs at least slotsCount - 2 entries.
		for (int i = 2; i < slotsCount; i++) {

			slotsClose [i - 2].SetActive (false);
				}
	}
	
	void Update()
	{
		if (draggingItem) {

			var scale = Canvas.localScale ;
			// Converts the mouse position into canvas-local units by subtracting the canvas
			// position and dividing by its x scale.
			var delta = Input.mousePosition - Canvas.localPosition;
			
			
			dragtItemGameObject.GetComponent<RectTransform>().localPosition  = delta / scale.x;
			
		}
	}
	
	public void showTooltip( Item item)
	{
		tolltip.SetActive ( true ) ;

		// English uses the item's own name and description; any other language gets its text from
		// localManager by item id.
		if (ZPlayerPrefs.GetString ("Lang") == "en") {
						tolltip.transform.GetChild (0).GetComponent<Text> ().text = item.itemName;
						tolltip.transform.GetChild (2).GetComponent<Text> ().text = item.itemDesc;
				} else {
						localManager.SetItemText (item.itemId, tolltip.transform.GetChild (0).GetComponent<Text> (), tolltip.transform.GetChild (2).GetComponent<Text> ());
				}

	}
	
	public void showDragItem ( Item item , int slotNumber )
	{

		if (!menuInventory)
						vas.OnChangeLayer (0);



		// Records the source slot and the item, then shows the drag icon; closeDraggerItem ends
		// the drag.
		indexOfDraggedItem = slotNumber ;

		dragtItemGameObject.SetActive (true) ;
		
		dragItem = item ;

		draggingItem = true ;


		
		dragtItemGameObject.GetComponent<Image>().sprite = item.itemIcon ;



	}
	
	public void closeDraggerItem()
	{
	
	draggingItem = false;

		dragtItemGameObject.SetActive ( false );
		
		
	}
	
	public void closeTooltip()
	{
		tolltip.SetActive ( false );
	}

	public int idSlotUpdate ;

	// The arena pop-up of the last AddItem.
	GameObject itemUp ;

	/// <summary>
	/// Looks for the first slot with the same id. A Craft or Food stack below 10 takes the value,
	/// and anything above 10 goes to an empty slot. Example: a stack of 7 plus 5 becomes 10, with 2
	/// in a new slot. A value of exactly 10 goes straight to an empty slot. Full stacks are passed
	/// over, a Weapon match stops with nothing added, and reaching the last slot without a merge
	/// places the item in an empty slot.
	/// </summary>
	public void checkIfItemExist( int itemId , Item item , int value )
	{


		for (int i = 0; i < Item.Count; i++) 
		{
		
			if( Item[i].itemId == itemId )
			{
				if( Item[i].itemType == global::Item.ItemType.Craft || Item[i].itemType == global::Item.ItemType.Food )
				{
					if( Item[i].itemValue != 10 )
					{

						

						if( value == 10 )
						{
							addItemAtEmptySlot( item , value ) ;
							break;
						}

						Item[i].itemValue = Item[i].itemValue + value ;

						if( Item[i].itemValue > 10 )
						{
							value = Item[i].itemValue - 10 ;

							Item[i].itemValue = 10 ;

							addItemAtEmptySlot( item , value ) ;
							break;
						}

						// Only the plain merge sets this here; the other paths set it through
						// addItemAtEmptySlot.
						idSlotUpdate = i ;

						break;
 					}
					else
					{
						if( i == Item.Count - 1 )
						{
							addItemAtEmptySlot( item , value ) ;
						}
					}
				}

				else if( Item[i].itemType == global::Item.ItemType.Weapon )
				{
					break;
				}

				else if( i == Item.Count - 1 )
				{
					addItemAtEmptySlot( item , value ) ;
				}

				
			}

			else
			{
				if( i == Item.Count - 1 )
					
				{
					addItemAtEmptySlot( item , value ) ;
					break;
				}
			}
		}


		
		}


	#region AddItem

	/// <summary>
	/// Finds the database entry with this itemId. Ammo, craft and food items and the items named
	/// axe and pick go through checkIfItemExist and end the search; any other item goes to an empty
	/// slot and the search continues. Outside the menu a pop-up icon is made, showing the count
	/// when value is above 1.
	/// </summary>
	public void AddItem ( int id , int value )
	{
		isFull = false ;
				
		for (int i = 0; i < database.items.Count; i++) 
		{
					
			if( database.items[i].itemId == id )
			{

				Item item = database.GetItem( i ) ;

				if( !menuInventory )
				{
					itemUp = (GameObject)Instantiate( upItemPrefab ) ;
					itemUp.transform.SetParent( mainCanvas ) ;
					itemUp.GetComponent<RectTransform>().localPosition = new Vector3( 0 , 50 , 0 ) ;

					itemUp.GetComponent<Image>().sprite = item.itemIcon ;


					if( value > 1 ) 
					{
						itemUp.transform.GetChild( 0 ).GetComponent<Text>().enabled = true ;
						itemUp.transform.GetChild( 0 ).GetComponent<Text>().text = value.ToString() ;
					}
				}
				if( item.itemType == global::Item.ItemType.Amo || database.items[i].itemType == global::Item.ItemType.Craft || database.items[i].itemType == global::Item.ItemType.Food || database.items[i].itemName == "axe" || database.items[i].itemName == "pick" ) 
				{
					checkIfItemExist( id , item , value ) ;

					break ;
				}
									

				else
				{
					addItemAtEmptySlot( item , value );
				}
				 
			}	
		}
	
	}


	/// <summary>
	/// Stores the given object itself in the first slot whose itemName is null and sets that slot's
	/// count to value. If no slot is empty, it sets isFull and removes the pop-up.
	/// </summary>
	public void addItemAtEmptySlot( Item item , int value )
			{


					for( int i = 0 ; i < Item.Count ; i++)
					{

						// Empty slots hold default Item objects, whose itemName is null.
						if( Item[i].itemName == null)
						{

							Item[i] = item;
							Item[i].itemValue = value ;
							idSlotUpdate = i ;
							break ;
						}

						if( i == Item.Count - 1 )
						{
							print ( "huilo" ) ;
							// The item is dropped, so it is not shown as received.
							isFull = true ;
							if( !menuInventory )
								Destroy( itemUp ) ;
						}
					} 


			}
			
			#endregion

	public void ChekForBuilding()
	{

	}

	void testUpdate()
	{
		Slots [idSlotUpdate].GetComponent<SlotScript> ().SlotUpdate ();
	}

	public void OnOpenSlots()
	{

		

		// Shows the rewarded video only when it is ready; otherwise the call does nothing.
		if (Advertisement.IsReady("rewardedVideo")) 
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo" , options );
		}

	}
	
	private void HandleShowResult(ShowResult result)
	
	{
		
		switch (result)
			
		{

		case ShowResult.Finished:
			
			Debug.Log("The ad was successfully shown.");

			// Only a finished ad adds a row; a skipped or failed ad just logs a message.
			AddSlots() ;

		
			
			break;
			
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
			
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
			
		}
		
	}

	/// <summary>
	/// Waits four seconds and saves; Saver starts this coroutine again, which makes a repeating
	/// loop.
	/// </summary>
	IEnumerator SaveInventory()
	{
				yield return new WaitForSeconds ( 4 ) ;
			Saver () ;
	}


	/// <summary>
	/// Writes the id and value of every slot under indexed keys that Start reads back; empty slots
	/// save a value of 0 and are skipped on load. Ammo is saved from amoSlot in the game and from
	/// amoMenuSlot in the menu.
	/// </summary>
	void Saver()
	{
		for (int i = 0; i < Item.Count; i++) {
						ZPlayerPrefs.SetInt ("ItemId_" + i, Item [i].itemId);
						ZPlayerPrefs.SetInt ("ItemValue_" + i, Item [i].itemValue);
						
				}

		if (!menuInventory) {
						for (int i = 0; i < amoSlot.amoSlots.Count; i++) {
								ZPlayerPrefs.SetInt ("AmoId_" + i, amoSlot.amoSlots [i].item.itemId);
								ZPlayerPrefs.SetInt ("AmoValue_" + i, amoSlot.amoSlots [i].item.itemValue);
						}
				} else {
						for (int i = 0; i < amoMenuSlot.slots.Length; i++) {
								ZPlayerPrefs.SetInt ("AmoId_" + i, amoMenuSlot.slots [i].item.itemId);
								ZPlayerPrefs.SetInt ("AmoValue_" + i, amoMenuSlot.slots [i].item.itemValue);
						}
				}
		ZPlayerPrefs.Save ();
				
				StartCoroutine (SaveInventory ());
	}

	void LoadInventory()
	{

	}
	
	/// <summary>
	/// Every four seconds, rebuilds the XML file's root with one SlotN element per slot holding
	/// itemId and itemValue attributes, saves the file and starts itself again.
	/// </summary>
	IEnumerator SaveXmlInventory()
	{
		
		yield return new WaitForSeconds ( 4 ) ;

		var filepath = "Assets/Resources/Inventory.xml" ;

		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, Load does not fetch external entities or DTDs.
		xmlDoc.XmlResolver = null;

		XmlNode rootNode = null ;

		if( !File.Exists(filepath) )
		{
			rootNode = xmlDoc.CreateElement( "Inventory" );

			xmlDoc.AppendChild( rootNode );

		}
		else
		{
			xmlDoc.Load( filepath ) ;

			rootNode = xmlDoc.DocumentElement ;
		}

		// RemoveAll also removes the root's attributes, leaving only the freshly written slots.
		rootNode.RemoveAll() ;

		for( int i = 0 ; i < Item.Count ; i++ )
		{
			XmlElement elmNew = xmlDoc.CreateElement( "Slot" + i ) ;

		
			XmlAttribute itemId = xmlDoc.CreateAttribute ("itemId");
			itemId.Value = Item[i].itemId.ToString() ;

			XmlAttribute itemValue = xmlDoc.CreateAttribute ("itemValue");
			itemValue.Value = Item[i].itemValue.ToString() ;

			elmNew.SetAttributeNode(itemId) ;

			elmNew.SetAttributeNode(itemValue) ;

			rootNode.AppendChild( elmNew ) ;
				}

		xmlDoc.Save ( filepath ) ;
		StartCoroutine (SaveXmlInventory ());

	}

	
}
