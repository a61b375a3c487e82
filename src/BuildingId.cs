using UnityEngine ;

/// <summary>
/// Marks a finished building; it is enabled once the building's preview is finalized.
/// </summary>
public class BuildingId : MonoBehaviour {

}
