/*
 * Tints the renderer green or red at each fixed step from canBuild. When the RPC DisableComponent
 * removes this component, OnDestroy enables BuildingId and every collider in lliders, and restores
 * white.
 */
using UnityEngine;
using System.Collections;

public class BuildingForWater : MonoBehaviour
{

    public Collider[] lliders;
    public Renderer rnd;
    public bool canBuild;

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(making());
	}
	
	
	IEnumerator making()
    {
        while(true)
        {
            if(canBuild)
            {
                rnd.material.color = Color.green;
            }
            else
            {
                rnd.material.color = Color.red;
            }
            yield return new WaitForFixedUpdate();
        }
    }
    [PunRPC]
    public void DisableComponent()
    {
        Destroy(this);
    }

    void OnDestroy()
    {
        GetComponent<BuildingId>().enabled = true;
        for(int i = 0; i < lliders.Length;i ++)
        lliders[i].enabled = true;

        rnd.material.color = Color.white;
    }
}
