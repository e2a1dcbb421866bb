/*
 * Plays an ambient clip at random intervals and random volume. It counts down a timer drawn from
 * minTime to maxTime, then redraws both the timer and the volume after each play.
 */
using UnityEngine;

public class EnvSoundEnity : MonoBehaviour
{
    public bool ifDaySound = true;//白天还是晚上
    private AudioSource audioSouce;
    private float currentTime = 0f;

    public float minTime;
    public float maxTime;
    public float minVol;
    public float maxVol;

    void Awake()
    {
        audioSouce = GetComponent<AudioSource>();
        ResetSound();
    }

    void Update()
    {
        // A weather level above 2 pauses the countdown.
        if (WeatherManager.instance.level > 2)
        {
            return;
        }

        // Runs only in its own half of the day: a day sound plays while currentType is 0 or below,
        // and a night sound while it is positive.
        if (ifDaySound == (DayManager.instance.currentType > 0))
        {
            return;
        }

        if (currentTime > 0)
        {
            currentTime -= Time.deltaTime;
            if (currentTime <= 0)
            {
                SoundUtil.Play(audioSouce);
                ResetSound();
            }
        }
    }

    private void ResetSound()
    {
        currentTime = Random.Range(minTime, maxTime);
        audioSouce.volume = Random.Range(minVol, maxVol); 
    }
}
