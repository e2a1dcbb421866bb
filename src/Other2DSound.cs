/*
 * Plays one of two start clips through a single AudioSource, swapping its clip before each play,
 * so each call replaces the clip the source held.
 */
using UnityEngine;

public class Other2DSound : MonoBehaviour
{
    private AudioSource audioSouce;

    public AudioClip wolfBegin;
    public AudioClip liegouBegin;

    void Awake()
    {
        audioSouce = GetComponent<AudioSource>();
    }

    public void PlayWolfStart()
    {
        audioSouce.clip = wolfBegin;
        SoundUtil.Play(audioSouce);
    }

    public void PlayLiegouStart()
    {
        audioSouce.clip = liegouBegin;
        SoundUtil.Play(audioSouce);
    }
}
