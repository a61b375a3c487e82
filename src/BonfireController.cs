/*
 * Destroys its own object 90 seconds after Start, on this client only.
 */
using UnityEngine;
using System.Collections;

public class BonfireController : Photon.MonoBehaviour {

	void Start ()
    {
        StartCoroutine(Timer());
	}

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(90);

        Destroy(gameObject);
    }
	
}
