/*
 * Plays the panel appear or disappear clip once on its own object's AudioSource, which must exist.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioClip panelAppear;
    public AudioClip panelDisappear;

    public void PlayPanelAppear()
    {
        GetComponent<AudioSource>().PlayOneShot(panelAppear);
    }

    public void PlayPanelDisappear()
    {
        GetComponent<AudioSource>().PlayOneShot(panelDisappear);
    }
}
