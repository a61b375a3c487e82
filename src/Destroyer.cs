/*
 * Lets a caller such as a UI event destroy the object this component is on.
 */
using UnityEngine ;

public class Destroyer : MonoBehaviour {

	void Start () {
	
	}
	
	public void Destr () {
		Destroy (gameObject);
	}
}
