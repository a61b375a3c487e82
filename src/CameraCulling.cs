/*
 * Sets per-layer cull distances from the saved VideoQ quality, which defaults to 2. It also turns
 * the object's pitch with vertical look input and clamps it.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CameraCulling : MonoBehaviour
{
    Camera cam;

	void Start ()
    {
        cam = GetComponentInChildren<Camera>();
        // One entry per Unity layer; a layer left at 0 uses the camera's far clip plane, so only
        // layers 9 to 11 change.
        float[] distances = new float[32];
        if(ZPlayerPrefs.GetInt("VideoQ",2)<2)
        {
            if(ZPlayerPrefs.GetInt("VideoQ", 2) < 1)
            {
                // Only the lowest quality, 0, also hides the object tagged Clouds.
                GameObject.FindGameObjectWithTag("Clouds").SetActive(false);
                distances[9] = 30;
                distances[10] = 110;
                distances[11] = 200;
            }
            else
            {
                distances[9] = 50;
                distances[10] = 170;
                distances[11] = 400;
            }

        }
        else
        {
            distances[9] = 70;
            distances[10] = 250;
            distances[11] = 800;
        }
        cam.layerCullDistances = distances;
    }

    void Update()
    {
        transform.Rotate(-CrossPlatformInputManager.GetAxis("Mouse Y") * 50 * Time.deltaTime, 0, 0);
        // localEulerAngles runs from 0 to 360, so looking down past 50 clamps to 50 and looking up
        // past 300 clamps to 300. For example, 55 becomes 50 and 250 becomes 300.
        if(transform.localEulerAngles.x > 50 && transform.localEulerAngles.x < 200)
        {
            transform.localEulerAngles = new Vector3(50, 0, 0);
        }
        else if (transform.localEulerAngles.x < 300)
        {
            if(transform.localEulerAngles.x > 150)
            {
                transform.localEulerAngles = new Vector3(300, 0, 0);
            }
        }

    }
}
