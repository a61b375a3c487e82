using UnityEngine ;

/// <summary>
/// The player's ammo slots in the menu scene.
/// </summary>
public class MenuPlayerWindow : MonoBehaviour {

	public AmoSlot[] slots ;
}
