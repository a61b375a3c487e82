/*
 * Crafts an item from wood, stone and metall stacks in the shared inventory after a timed delay.
 * MakingButt calls Making, which totals the matching stacks and records their slot indices. It
 * starts the MakeItem coroutine only when all three needs are met. While make is set, Update fills
 * the progress bar over time seconds. After the wait, AddItem deducts the needs from the recorded
 * slots in slot order and adds the crafted item, whose database index is the recipe index plus 6.
 * The make flag blocks a second craft until the first one ends.
 */
using UnityEngine ;
using System.Collections ;
using System.Collections.Generic ;

public class CraftController : MonoBehaviour {

	public GameObject makingBar ;

	public UnityEngine.UI.Image makingProgress ;
	
	public ItemDatabase database;

	/// <summary>
	/// Holds the database items from index 6 on, so recipe index id maps to database index id + 6;
	/// recipe 0 is database item 6.
	/// </summary>
	public List<Item> itemRecepts = new List<Item> ();
	
	private InventoryController inventory;

	
	/// <summary>
	/// Craft duration in seconds, and also the divisor that turns frame time into bar fill, so the
	/// bar reaches 1 after this many seconds.
	/// </summary>
	private float time = 3f ;

	public List<int> slotUsles = new List<int>();

	
	/// <summary>
	/// Running totals used only inside Making, which resets them to zero at its end so the next
	/// check starts fresh.
	/// </summary>
	private int woodCount;
	private int stoneCount;
	private int metallCount;
	
	/// <summary>
	/// Amounts still owed; Making sets them and AddItem counts them down as it consumes slots.
	/// </summary>
	private int woodNeed;
	private int stoneNeed;
	private int metallNeed;
	
	/// <summary>
	/// Each flag is true when the matching stacks cover the need or the need is zero; all three
	/// must hold both to start and to finish a craft.
	/// </summary>
	private bool woodEx;
	private bool stoneEx;
	private bool metallEx;
	
	private int woodId;
	private int stoneId;
	private int metallId;

	/// <summary>
	/// Inventory slot indices holding each material, in slot order; AddItem consumes the slots in
	/// this order.
	/// </summary>
	public List<int> woodIds = new List<int>();
	public List<int> stoneIds = new List<int>();
	public List<int> metallIds = new List<int>();

	/// <summary>
	/// Set while a craft is running; it blocks MakingButt and MakingMeat and drives the progress
	/// bar in Update.
	/// </summary>
	private bool make ;

	void Start()
	{
		database = GetComponent<ItemDatabase>();
		// Needs an object tagged "Inventory" in the scene.
		inventory = GameObject.FindGameObjectWithTag ( "Inventory" ).GetComponent<InventoryController> () ;
		
		// Starting at 6 skips database items 0 to 5, so that itemRecepts[0] is database item 6.
		for( int i = 6 ; i < database.items.Count ; i++)
		{
			itemRecepts.Add( database.items[i] );
		}

		makingBar.SetActive (false); 
	}

	/// <summary>
	/// id is a recipe index. While a craft runs this does nothing; otherwise, if Making finds all
	/// three materials, it sets the lock, shows the bar and starts the timed coroutine.
	/// </summary>
	public void MakingButt( int id )
	{
		if (!make) 
		{
						Making (id);
						if (woodEx && metallEx && stoneEx) {
								make = true;
								makingBar.SetActive (true); 
								StartCoroutine (MakeItem (id));
						}
		}
	}

	/// <summary>
	/// Materials are taken only when the wait ends, not when it starts; the coroutine then hides
	/// and empties the bar and releases the lock.
	/// </summary>
	IEnumerator MakeItem( int id )
	{
		yield return new WaitForSeconds ( time ) ;

		print ( "(Count)" + woodCount + "w  " + metallCount + "m  " + stoneCount + "  s");

		AddItem ( id ) ;
		makingBar.SetActive(false) ;
		makingProgress.fillAmount = 0f ;
		make = false;
	}

	void Update()
	{
		if (make) {
			// Example: with time 3 at 60 frames per second, each frame adds about 0.0056, so the
			// fill reaches 1 after 3 seconds.
			makingProgress.fillAmount += Time.deltaTime / time ;
				}
	}

	/// <summary>
	/// Takes one raw meat from the first slot named "raw meat", clearing the slot when it empties,
	/// and then starts recipe 10 (database item 16). With no such slot, or while a craft runs,
	/// nothing happens.
	/// </summary>
	public void MakingMeat()
	{
		for (int i = 0; i < inventory.Item.Count; i++) {
						if (inventory.Item [i].itemName == "raw meat" && !make) {
								inventory.Item [i].itemValue--;
								if (inventory.Item [i].itemValue <= 0) {
										inventory.Item [i] = new Item ();
								}
								inventory.Slots [i].GetComponent<SlotScript> ().SlotUpdate ();
								MakingButt (10);
								break;
						}
				}
	}
	
	
	/// <summary>
	/// Sets the three needs for recipe id, then scans every slot for each needed material, adding
	/// up the stack sizes and recording the slot indices; a need is met once the sum reaches it. A
	/// zero need counts as met without a scan.
	/// </summary>
	void Making( int id )
	{
		woodEx = false;
		stoneEx = false;
		metallEx = false;
		woodIds.Clear ();
		stoneIds.Clear ();
		metallIds.Clear ();

		// This test is id == 0: recipe 0 uses fixed needs of 100 wood and 100 metall instead of
		// the prices stored on its item.
		if (id + 6 == 6)
		{
			print("craft " + itemRecepts[id].itemName) ;
			woodNeed = 100;
			stoneNeed = 0;
			metallNeed = 100;
		}
		else
		if (id + 6 == 7)
		{
			// id == 1 uses fixed needs of 50 wood and 50 stone.
			print("craft " + itemRecepts[id].itemName) ;
			woodNeed = 50;
			stoneNeed = 50;
			metallNeed = 0;
		}
		else
		if( id + 6 == 8 || id + 6 == 9|| id + 6 == 10|| id + 6 == 11 )
		{
			// Recipes 2 to 5 and all later recipes both read the prices stored on the recipe item.
			woodNeed = itemRecepts[id].wood;
			stoneNeed = itemRecepts[id].stone;
			metallNeed = itemRecepts[id].metall;
		}
		else
		{
			woodNeed = itemRecepts[id].wood;
			stoneNeed = itemRecepts[id].stone;
			metallNeed = itemRecepts[id].metall;
		}
		
		if (woodNeed > 0) 
		{
		// Keeps collecting wood slots after the need is met, so woodIds lists every wood stack.
		// Example: a need of 50 with stacks of 30 and 40 gives a count of 70, so the need is met.
		for (int i = 0; i < inventory.Item.Count; i++) 
		{
				
			if (inventory.Item[i].itemName == "wood") 
			{
					
				woodCount += inventory.Item[i].itemValue ;
				woodIds.Add(i) ;
					
					if(woodCount >= woodNeed)
				{
					woodEx = true;
				}

			}
						
						
		}
		}
		if (woodNeed == 0)
						woodEx = true;

		if (stoneNeed > 0)
		{
		for (int i = 0; i < inventory.Item.Count; i++) 
		{
			if (inventory.Item[i].itemName == "stone")
			{
				stoneCount += inventory.Item[i].itemValue ;

				stoneIds.Add(i) ;

				if(stoneCount >= stoneNeed)
				{
					stoneEx = true;
				}
			}
				}
		}
		if (stoneNeed == 0)
				stoneEx = true ;

		if (metallNeed > 0)
		{
		for (int i = 0; i < inventory.Item.Count; i++) 
		{
			if (inventory.Item[i].itemName == "metall")
			{
				metallCount += inventory.Item[i].itemValue ;

				metallIds.Add(i) ;

				
				if(metallCount >= metallNeed)
				{
					metallEx = true;
				}
			}

		}
	}	
				if (metallNeed == 0)
						metallEx = true;
		
		// The counts are fields, so without this reset the next check would add onto the old
		// totals.
		woodCount = 0 ;
		stoneCount = 0 ;
		metallCount = 0 ;

	}


	/// <summary>
	/// Runs only if all three flags from Making are still set. For each material it walks the
	/// recorded slots in order: a stack smaller than the remaining need is emptied and subtracted,
	/// the first stack at least as large loses the remainder, and later stacks stay untouched.
	/// </summary>
	void AddItem( int id)
	{
		print ( "(Need)" + woodNeed + "w  " + metallNeed + "m  " + stoneNeed + "  s");



		print ( "(EX)" + woodEx + "w  " + metallEx + "m  " + stoneEx + "  s");

		if (woodEx && metallEx && stoneEx) {


						print (woodNeed + ": wn__" + stoneNeed + ": sn__" + metallNeed + ": mn");

						for (int j = 0; j < woodIds.Count; j++) {
								// Example: a need of 100 with stacks of 40 and 80. The first stack
								// is cleared, leaving a need of 60; the second drops to 20 and the
								// need becomes 0.
								if (woodNeed > inventory.Item [woodIds [j]].itemValue) {
										woodNeed -= inventory.Item [woodIds [j]].itemValue;
										inventory.Item [woodIds [j]] = new Item ();
										inventory.Slots [woodIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
								} else {
										// A need of zero means earlier slots already covered it,
										// so this slot is left as it is.
										if (woodNeed != 0) {
												int x = woodNeed;
												woodNeed = 0;
												inventory.Item [woodIds [j]].itemValue -= x;
												if (inventory.Item [woodIds [j]].itemValue <= 0) {
														print ("ale");
														inventory.Item [woodIds [j]] = new Item ();
												}
												print (inventory.idSlotUpdate);
												inventory.Slots [woodIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
										}
								}

						}

						for (int j = 0; j < stoneIds.Count; j++) {
								if (stoneNeed > inventory.Item [stoneIds [j]].itemValue) {
										stoneNeed -= inventory.Item [stoneIds [j]].itemValue;
										inventory.Item [stoneIds [j]] = new Item ();
										inventory.Slots [stoneIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
								} else {
										if (stoneNeed != 0) {
												int x = stoneNeed;
												stoneNeed = 0;
												inventory.Item [stoneIds [j]].itemValue -= x;
												if (inventory.Item [stoneIds [j]].itemValue <= 0) {
														inventory.Item [stoneIds [j]] = new Item ();
												}
												inventory.Slots [stoneIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
										}
								}

						}

						for (int j = 0; j < metallIds.Count; j++) {

								if (metallNeed > inventory.Item [metallIds [j]].itemValue) {
										metallNeed -= inventory.Item [metallIds [j]].itemValue;
										inventory.Item [metallIds [j]] = new Item ();
										inventory.Slots [metallIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
								} else {
										if (metallNeed != 0) {
												int x = metallNeed;
												metallNeed = 0;
												inventory.Item [metallIds [j]].itemValue -= x;
												if (inventory.Item [metallIds [j]].itemValue <= 0) {
														inventory.Item [metallIds [j]] = new Item ();
												}
												inventory.Slots [metallIds [j]].GetComponent<SlotScript> ().SlotUpdate ();
										}
								}
						}
			
						// The amount added is the database item's own itemValue.
						inventory.AddItem ( id + 6 , database.items [id + 6].itemValue );

			// idSlotUpdate is the slot the inventory last wrote, so this refreshes the display of
			// the new item.
			inventory.Slots [inventory.idSlotUpdate].GetComponent<SlotScript>().SlotUpdate();
		
				}
		
		// Lists and flags are cleared whether or not anything was crafted, so the next craft needs
		// a new scan by Making.
		woodIds.Clear ();
		metallIds.Clear ();
		stoneIds.Clear ();
		woodEx = false;
		metallEx = false;
		stoneEx = false;
		
		
	}

}
