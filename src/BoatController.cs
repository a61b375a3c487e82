/*
 * Drives the boat along the circuit tagged WayCircle. While move is set, each frame turns it
 * toward the tracker's target and steps it a fixed 0.2 units forward. StartMove switches
 * targetLevel between 0 and 1 and resets the tracker.
 */
using UnityEngine;

public class BoatController : MonoBehaviour
{

    UnityStandardAssets.Utility.WaypointProgressTracker tracker;
    public bool move;
    public int targetLevel;

	void Start ()
    {
        tracker = GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
        tracker.circuit = GameObject.FindGameObjectWithTag("WayCircle").GetComponent<UnityStandardAssets.Utility.WaypointCircuit>();
	}
	
	void Update ()
    {
	    if(move)
        {
            Quaternion rot = Quaternion.LookRotation(tracker.target.position - transform.position);
            // A Lerp factor of deltaTime × 5 eases the heading toward the target instead of
            // snapping to it.
            transform.rotation = Quaternion.Lerp(transform.rotation, rot, Time.deltaTime * 5);
            transform.Translate(Vector3.forward / 5);

        }
	}

    public void StartMove()
    {
        move = true;
        if(targetLevel == 0)
        {
            targetLevel = 1;
        }
        else
        {
            targetLevel = 0;
        }
        print(targetLevel);
        tracker.Reset();
    }
}
