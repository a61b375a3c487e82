/*
 * Networked arrow whose collider is switched on 0.05 seconds after Start. On its first collision,
 * the owning client sends a damage RPC to a Beast or Player and destroys the arrow across the
 * network. Any other hit just destroys it. Unless it hits something first, the owner destroys it
 * after 20 seconds. Other clients only run the collider delay.
 */
using UnityEngine;
using System.Collections;

public class ArrowController : Photon.MonoBehaviour
{

    Rigidbody rb;
    Collider arrowCollider;
    /// <summary>
    /// Passed unchanged, along with damage, to the target's damage RPC.
    /// </summary>
    public int formId;

    public float damage;
    public GameObject halo;

	void Start ()
    {
        rb = GetComponent<Rigidbody>();
        arrowCollider = GetComponent<Collider>();
        StartCoroutine(StartActive());

        if(photonView.isMine)
        StartCoroutine(DestroyArr());
	}

    void OnCollisionEnter(Collision other)
    {
        // Only the owner reacts to a collision; on other clients the arrow vanishes when the
        // owner's network destroy arrives.
        if (other.gameObject.tag == "Beast")
        {
            if(photonView.isMine)
            {
                // Beasts and players take the same arguments through differently named RPCs,
                // OnDamageReceived and OnDmgReceived.
                other.gameObject.GetComponent<PhotonView>().RPC("OnDamageReceived", PhotonTargets.All, damage, formId);
                PhotonNetwork.Destroy(gameObject);
            }
        }
        else if (other.gameObject.tag == "Player")
        {
            if(photonView.isMine)
            {
                other.gameObject.GetComponent<PhotonView>().RPC("OnDmgReceived", PhotonTargets.All, damage, formId);
                PhotonNetwork.Destroy(gameObject);
            }
        }
        else
        {
            if(photonView.isMine)
            {
                halo.SetActive(false);

                PhotonNetwork.Destroy(gameObject);
            }

        }
    }

    IEnumerator StartActive()
    {
        yield return new WaitForSeconds(0.05f);

        arrowCollider.enabled = true;
    }

    IEnumerator DestroyArr()
    {
        yield return new WaitForSeconds(20f);

        PhotonNetwork.Destroy(gameObject);
    }

    void OnPhotonSerializeView(PhotonStream stream,PhotonMessageInfo info)
    {
        if(stream.isWriting)
        {

        }
        else
        {

        }
    }
}
