/*
 * Keeps this object's yaw matched to the object named "me" at each fixed step, with no pitch or
 * roll. It also shows health as an image fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CameraLookRotation : MonoBehaviour {

    Transform target;
    public Image hpbar;
	
    void Start ()
    {
        target = GameObject.Find("me").GetComponent<Transform>();

        StartCoroutine(Look());
	}

    public void UpdateHpBar(float hp)
    {
        // hp is on a 0–100 scale; 75 fills 0.75 of the bar.
        hpbar.fillAmount = hp / 100;
    }

    IEnumerator Look()
    {
        while (true)
        {
            transform.rotation = Quaternion.Euler(0, target.eulerAngles.y, 0);

            yield return new WaitForFixedUpdate();
        }
    }
}
