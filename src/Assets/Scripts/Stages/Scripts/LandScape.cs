/*
 * Plays a surface's step sound on request. While a clip is already playing it is left alone rather
 * than restarted, so repeated calls do not stack. Until the first successful play, the clip's load
 * state is checked, and false means it could not play.
 */
using UnityEngine;

public class Landscape : MonoBehaviour
{
    public AudioClip m_ASStepSFX;

    private bool m_bAudioPlayReady;

    // Use this for initialization
    void Start()
    {
        m_bAudioPlayReady = false;
        audio.clip = m_ASStepSFX;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool PlayStepSFX()
    {
        if (m_bAudioPlayReady)
        {
            if (audio.isPlaying)
            {
                return true;
            }
            audio.Play();
            return true;
        }
        else
        {
            if (audio.clip.isReadyToPlay)
            {
                m_bAudioPlayReady = true;
                audio.Play();
                return true;
            }
            Debug.Log(this.ToString() + " was unable to play audio clip.");
            return false;
        }
    }
}
