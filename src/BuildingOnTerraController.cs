/*
 * Tints the renderer green or red every frame from canBuild. DisableComponent enables the collider
 * and removes the component. OnDestroy then enables BuildingId, restores white, and turns on the
 * fire object for fires.
 */
using UnityEngine;

public class BuildingOnTerraController : MonoBehaviour
{
    public bool canBuild;
    public Collider llider;
    public Renderer rnd;

    public bool itsFire;
    public GameObject fire;

    void Start()
    {

    }
	
	void Update ()
    {
        if(canBuild)
        {
            rnd.material.color = Color.green;
        }
        else
        {
            rnd.material.color = Color.red;
        }
	}

    public void DisableComponent()
    {
        llider.enabled = true;
        Destroy(this);
    }

    void OnDestroy()
    {
        GetComponent<BuildingId>().enabled = true;
        rnd.material.color = Color.white;

        if(itsFire)
        {
            fire.SetActive(true);
        }
    }
}
