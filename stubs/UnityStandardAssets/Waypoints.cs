// Replacement for Unity's Standard Assets Utility waypoints: a circuit of waypoints, and a tracker
// whose target stays on the next waypoint and moves on when the object comes near it.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public Transform target;
        const float ReachDistance = 2;
        int progress;

        void Awake()
        {
            target = new GameObject(name + " Waypoint Target").transform;
        }

        void Update()
        {
            if (circuit == null)
                return;
            if ((circuit.waypoints[progress].position - transform.position).magnitude < ReachDistance)
                progress = (progress + 1) % circuit.waypoints.Length;
            target.position = circuit.waypoints[progress].position;
        }

        public void Reset()
        {
            progress = 0;
            target.position = circuit.waypoints[0].position;
        }
    }
}
