/*
 * Fills a list with 17 items in Awake, ids 0 to 16 in order. GetItem reads an entry by list
 * position and returns a new Item built from its name, id, description, power, value, type, wood,
 * stone and metall. Changing the returned copy's itemValue leaves the stored entry as it was.
 * Awake must run before GetItem; until then the list is empty and any id throws.
 */
using UnityEngine ;
using System.Collections.Generic ;

/// <summary>
/// Every item of the game, indexed by itemId. GetItem hands out a copy, so each slot owns its stack.
/// </summary>
public class ItemDatabase : MonoBehaviour {

	public List<Item> items = new List<Item>() ;

	void Awake()
	{
		// Each entry's id argument equals its index in the list, which GetItem depends on because
		// it indexes by position rather than searching for itemId.
		items.Add( new Item( "axe" , 0 , "Chops trees for wood." , 10 , 1 , Item.ItemType.Weapon , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "wood" , 1 , "Logs for crafting and building." , 0 , 1 , Item.ItemType.Craft , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "stone" , 2 , "Hard stone for crafting and building." , 0 , 1 , Item.ItemType.Craft , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "metall" , 3 , "Metal for strong weapons and armor." , 0 , 1 , Item.ItemType.Craft , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "pick" , 4 , "Breaks stone and ore." , 5 , 1 , Item.ItemType.Weapon , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "raw meat" , 5 , "Cook it on a fire before eating." , 0 , 1 , Item.ItemType.Food , 0 , 0 , 0 ) ) ;
		items.Add( new Item( "sword" , 6 , "A sharp metal blade." , 30 , 1 , Item.ItemType.Weapon , 100 , 0 , 100 ) ) ;
		items.Add( new Item( "spear" , 7 , "A long stone-tipped spear." , 20 , 1 , Item.ItemType.Weapon , 50 , 50 , 0 ) ) ;
		items.Add( new Item( "bow" , 8 , "Shoots arrows from afar." , 15 , 1 , Item.ItemType.Weapon , 30 , 0 , 0 ) ) ;
		items.Add( new Item( "arrow" , 9 , "Ammunition for the bow." , 10 , 10 , Item.ItemType.Amo , 10 , 0 , 0 ) ) ;
		items.Add( new Item( "shield" , 10 , "Blocks incoming blows." , 10 , 1 , Item.ItemType.OffHand , 40 , 0 , 20 ) ) ;
		items.Add( new Item( "helmet" , 11 , "Protects the head." , 5 , 1 , Item.ItemType.Head , 0 , 0 , 30 ) ) ;
		items.Add( new Item( "wall" , 12 , "A wooden wall for your base." , 0 , 1 , Item.ItemType.Build , 30 , 10 , 0 ) ) ;
		items.Add( new Item( "door" , 13 , "A door for your base." , 0 , 1 , Item.ItemType.Build , 40 , 0 , 0 ) ) ;
		items.Add( new Item( "bonfire" , 14 , "Burns for a while to cook meat." , 0 , 1 , Item.ItemType.Build , 20 , 5 , 0 ) ) ;
		items.Add( new Item( "boots" , 15 , "Light boots for the feet." , 3 , 1 , Item.ItemType.Shoes , 20 , 0 , 0 ) ) ;
		items.Add( new Item( "meat" , 16 , "Cooked meat that restores health." , 0 , 1 , Item.ItemType.Food , 5 , 0 , 0 ) ) ;
	}

	public Item GetItem( int id )
	{
		// An id outside 0 to 16 throws ArgumentOutOfRangeException from the list indexer.
		Item item = items[id] ;
		return new Item( item.itemName , item.itemId , item.itemDesc , item.itemPower , item.itemValue , item.itemType , item.wood , item.stone , item.metall ) ;
	}
}
