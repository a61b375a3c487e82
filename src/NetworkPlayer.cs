using UnityEngine;

/// <summary>
/// The networked player: shoots arrows, strikes in melee, takes damage and may build.
/// </summary>
public class NetworkPlayer : Photon.MonoBehaviour
{
    public bool canBuild;
    public float hp = 100;
    public float damage;
    public int formId;
    public Transform shotPoint;
    public CameraLookRotation hpBar;

    float arrowSpeed = 30f;
    float reach = 2f;

    /// <summary>
    /// Only the owner shoots; the arrow carries the player's damage and formId.
    /// </summary>
    public void Shoting()
    {
        if (photonView.isMine)
        {
            GameObject arrow = PhotonNetwork.Instantiate("Arrow", shotPoint.position, shotPoint.rotation, 0);
            arrow.GetComponent<ArrowController>().damage = damage;
            arrow.GetComponent<ArrowController>().formId = formId;
            arrow.GetComponent<Rigidbody>().velocity = shotPoint.forward * arrowSpeed;
        }
    }

    /// <summary>
    /// Hits what stands within reach in front of the shot point, as an arrow would.
    /// </summary>
    public void Attack()
    {
        RaycastHit hit;
        if (photonView.isMine && Physics.Raycast(shotPoint.position, shotPoint.forward, out hit, reach))
        {
            if (hit.collider.tag == "Beast")
            {
                hit.collider.GetComponent<PhotonView>().RPC("OnDamageReceived", PhotonTargets.All, damage, formId);
            }
            else if (hit.collider.tag == "Player")
            {
                hit.collider.GetComponent<PhotonView>().RPC("OnDmgReceived", PhotonTargets.All, damage, formId);
            }
        }
    }

    [PunRPC]
    public void OnDmgReceived(float damage, int formId)
    {
        hp -= damage;
        hpBar.UpdateHpBar(hp);
    }
}
