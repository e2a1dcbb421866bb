/*
 * Plays tool sounds through the AudioSource found on the same object in Awake. Each method swaps
 * in its clip and passes the source to SoundUtil.Play, so any call replaces the clip set by the
 * previous one.
 */
using UnityEngine;

public class ToolSound : MonoBehaviour
{
    private AudioSource audioSouce;
    public AudioClip gongBegin;
    public AudioClip gongEnd;
    public AudioClip zhuchaEnd;
    // Use this for initialization
    void Awake()
    {
        audioSouce = GetComponent<AudioSource>();
    }


    public void PlayGongStartAudio()
    {
        audioSouce.clip = gongBegin;
        SoundUtil.Play(audioSouce);
    }

    public void PlayGongEndAudio()
    {
        audioSouce.clip = gongEnd;
        SoundUtil.Play(audioSouce);
    }

    public void PlayZhuchaAudio()
    {
        audioSouce.clip = zhuchaEnd;
        SoundUtil.Play(audioSouce);
    }



}
