/*
 * A serializable slot record with a slot index, an item id and a count.
 */
using System ;
using UnityEngine ;
using System.Xml ;
using System.Xml.Serialization ;

[System.Serializable]
public class SaveItem
{

	/// <summary>
	/// XmlSerializer writes slotId as an attribute named Slot, while id and count become elements.
	/// </summary>
	[XmlAttribute("Slot")]
	public int slotId ;


	public int id ;
	public int count ;
}
