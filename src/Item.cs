/*
 * A serializable item record holding the name, id, description, icon, model, power, stack value,
 * type and wood, stone and metall prices. The parameterless constructor gives the empty-slot
 * marker: a null name, an id of -1, a value of 0 and type None, the first enum value.
 */
using UnityEngine ;
using UnityEngine.UI ;

[System.Serializable]
public class Item
{

	public string itemName ;
	/// <summary>
	/// -1 marks an empty slot, and an empty slot saves this value.
	/// </summary>
	public int itemId = - 1 ;
	public string itemDesc ;
	public Sprite itemIcon ;
	public GameObject itemModel ;
	public int itemPower ;
	/// <summary>
	/// In a slot, the stack size; in the database, the amount that crafting grants.
	/// </summary>
	public int itemValue ;
	public ItemType itemType ;

	/// <summary>
	/// Crafting prices that CraftController reads for recipes other than 0 and 1.
	/// </summary>
	public int wood ;
	public int stone ;
	public int metall ;

	public Item( string name , int id , string desc , int power , int value , ItemType type , int woodPrice , int stonePrice , int metallPrice )
	{
		itemName = name ;
		itemId = id ;
		itemDesc = desc ;
		itemPower = power ;
		itemValue = value ;
		itemType = type ;
		// Loads a sprite from Resources with the same name as the item; when no such sprite
		// exists, the icon is null.
		itemIcon = Resources.Load<Sprite> ( name ) ;
		
		wood = woodPrice ;
		stone = stonePrice ;
		metall = metallPrice ;
		
	}

	public Item()
	{

	}

	public enum ItemType
	{

		None,
		OffHand,
		Weapon,
		Amo,
		Craft,
		Food,
		Chest,
		Head,
		Legs,
		Arms,
		Build,
		Shoes
	}



}
