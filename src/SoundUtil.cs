/*
 * Plays an AudioSource once or in a loop, or stops it. Null sources are ignored, and nothing
 * happens while the global AudioListener is paused.
 */
using UnityEngine;

public class SoundUtil : MonoBehaviour
{
    public static void Play(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        if (AudioListener.pause)
        {
            return;
        }
        if (!audio.isPlaying)
        {
            audio.Stop();
        }

        audio.Play();
        // The loop flag is cleared after Play, so a source that PlayLoop left looping plays its
        // clip once from this call on.
        if (audio.loop)
        {
            audio.loop = false;
        }
    }

    public static void PlayLoop(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        if (AudioListener.pause)
        {
            return;
        }
        if (!audio.isPlaying)
        {
            audio.Stop();
        }

        audio.Play();
        // Looping is switched on after Play, so the same source can alternate between the one-shot
        // and looping modes.
        if (false == audio.loop)
        {
            audio.loop = true;
        }
    }

    public  static void Stop(AudioSource audio)
    {
        if (null == audio)
        {
            return;
        }
        if (AudioListener.pause)
        {
            return;
        }
        // While the listener is paused, even a playing source is left untouched.
        if (audio.isPlaying)
        {
            audio.Stop();
        }
    }
}
