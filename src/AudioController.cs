/*
 * Applies the saved volume in Start. StartUpdateAudio then copies the lobby slider value into the
 * AudioSource at each fixed step while change stays true.
 */
using UnityEngine;
using System.Collections;

public class AudioController : MonoBehaviour
{
    public Lobby lb;

    AudioSource audio;

    public float v;
    public bool change;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.volume = ZPlayerPrefs.GetFloat("Audio", 1);
    }
	
    public void StartUpdateAudio()
    {
        change = true;

        StartCoroutine(UpdateAudio());
    }

    IEnumerator UpdateAudio()
    {
        // The loop ends only when change is cleared; calling StartUpdateAudio again before that
        // starts a second loop.
        while(change)
        {
            v = lb.audioS.value;
            audio.volume = v;
            yield return new WaitForFixedUpdate();
        }
    }
	
}
