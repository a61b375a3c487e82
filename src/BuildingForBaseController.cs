/*
 * Placement preview for a base building. At each fixed step it tints the renderer green or red
 * from canBuild, which is set outside this class. The RPC DisableComponent removes the component.
 * OnDestroy then enables BuildingId and the listed colliders, hangs the door on its joint for
 * doors, and restores white.
 */
using UnityEngine;
using System.Collections;

public class BuildingForBaseController : MonoBehaviour
{

    public bool canBuild;
    public Renderer rnd;
    public Collider[] llider;
    public bool itsDoor;
    public GameObject joint, door;

	void Start ()
    {
        StartCoroutine(corou());

	}

    IEnumerator corou()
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
        // Removing the component triggers OnDestroy below, which finishes the placed building.
        Destroy(this);
    }

    void OnDestroy()
    {
        GetComponent<BuildingId>().enabled = true;

        for (int i = 0; i < llider.Length; i++)
        {
            llider[i].enabled = true;
        }

        if(itsDoor)
        {
            joint.SetActive(true);
            door.transform.SetParent(joint.transform);
        }

        rnd.material.color = Color.white;
    }
}
