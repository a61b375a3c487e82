/// <summary>
/// One ammo slot of the player: the stack it holds.
/// </summary>
[System.Serializable]
public class AmoSlot
{
	public Item item = new Item();
}
