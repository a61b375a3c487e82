/*
 * Forwards animation-event calls from the animator object to the NetworkPlayer on a parent object,
 * which is looked up once in Start.
 */
using UnityEngine;

public class AnimatorRef : MonoBehaviour
{
    PlayerMoveController moveController;
    NetworkPlayer network;

	void Start ()
    {
        network = GetComponentInParent<NetworkPlayer>();
        moveController = GetComponentInParent<PlayerMoveController>();
	}

    public void Jump()
    {
    }

    public void ShotRef()
    {
        network.Shoting();
    }

    public void AttackRef()
    {
        network.Attack();
    }

}
