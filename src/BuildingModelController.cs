/*
 * Checks whether a building model can be placed. At each fixed step while build is true, it casts
 * a 0.75-unit ray down from each of four check points. The result goes to the NetworkPlayer on the
 * object named "me": placement is allowed only when all four rays hit Arena. The model is tinted
 * green or red to match. buildIt skips the test. DisableComponent enables the colliders and
 * removes the component, and OnDestroy then enables BuildingId.
 */
using UnityEngine;
using System.Collections;

public class BuildingModelController : MonoBehaviour
{
    public Transform[] chekPoinsts;
    public bool build;
    public BoxCollider[] llider;

    Renderer rnd;

    NetworkPlayer nPlayer;
    public bool buildIt;

    void Awake()
    {
        // Fetched in Awake so it is set before Start's coroutine and OnDestroy use it.
        rnd = GetComponentInChildren<Renderer>();
    }

	void Start ()
    {
        // An object named "me" with a NetworkPlayer must exist when Start runs.
        nPlayer = GameObject.Find("me").GetComponent<NetworkPlayer>();
        build = true;
        StartCoroutine(Raycasts());
	}
	
	IEnumerator Raycasts()
    {
        // build is only set true here; the loop runs until something clears it or the component is
        // destroyed.
        while(build)
        {
            if(!buildIt)
            {
                // Red unless all four rays below hit the Arena.
                nPlayer.canBuild = false;
                rnd.material.color = Color.red;
                RaycastHit hitOne;
                // Rays are tested in order and the chain stops at the first failure. For example,
                // if points 0 and 1 hit Arena but point 2 hits another tag, the pass ends red.
                if (Physics.Raycast(chekPoinsts[0].position, Vector3.down, out hitOne, 0.75f))
                {
                    if (hitOne.collider.tag == "Arena")
                    {
                        RaycastHit hitTwo;
                        if (Physics.Raycast(chekPoinsts[1].position, Vector3.down, out hitTwo, 0.75f))
                        {
                            if (hitTwo.collider.tag == "Arena")
                            {
                                RaycastHit hitThree;
                                if (Physics.Raycast(chekPoinsts[2].position, Vector3.down, out hitThree, 0.75f))
                                {
                                    if (hitThree.collider.tag == "Arena")
                                    {
                                        RaycastHit hitFour;
                                        // A miss or non-Arena hit at point 3 leaves the red set at
                                        // the top of the pass.
                                        if (Physics.Raycast(chekPoinsts[3].position, Vector3.down, out hitFour, 0.75f))
                                        {
                                            if (hitFour.collider.tag == "Arena")
                                            {
                                                nPlayer.canBuild = true;
                                                rnd.material.color = Color.green;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        nPlayer.canBuild = false;
                                        rnd.material.color = Color.red;
                                    }
                                    
                                    
                                }
                            }
                            else
                            {
                                nPlayer.canBuild = false;
                                rnd.material.color = Color.red;
                            }
                            
                            
                        }
                    }
                    else
                    {
                        nPlayer.canBuild = false;
                        rnd.material.color = Color.red;
                    }
                
                
                }
                else
                {
                    nPlayer.canBuild = false;
                    rnd.material.color = Color.red;
                }
            }
            else
            {
                // With buildIt set, nPlayer.canBuild is not touched and keeps its last value.
                rnd.material.color = Color.green;
                
            }
            
            yield return new WaitForFixedUpdate();
        }
    }

    public void DisableComponent()
    {

        for (int i = 0; i < llider.Length; i++)
        {
            llider[i].enabled = true;
        }
        // Colliders are enabled before the component is destroyed; OnDestroy then enables
        // BuildingId and restores white.
        Destroy(this);
    }

    void OnDestroy()
    {
        GetComponent<BuildingId>().enabled = true;
        rnd.material.color = Color.white;
    }
}
