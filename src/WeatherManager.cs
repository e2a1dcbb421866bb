/*
 * Runs a random weather cycle with four levels (1 clear, 2 light rain, 3 heavy rain, 4 storm). A
 * countdown picks a new level when it expires. CheckShowWeather applies each level by setting the
 * rain particle rates and a target rain volume, and Update fades the volume toward that target.
 * Other code can load the thresholds, restore saved state or force rain on or off, and every level
 * change except a save reload notifies DayManager.
 */
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
	public static WeatherManager instance;
	public float level = 1.0f;
    /// <summary>
    /// Seconds until the next random roll.
    /// </summary>
    public float time = 100;

	public GameObject rainObj;

    public GameObject rainFlower;

    public ParticleSystem[] rains;
    public ParticleSystem[] rainFlowers;

    /// <summary>
    /// Default thresholds for a 0 to 100 roll: above 95 gives a storm (5%), 90 to 95 heavy rain, 85
    /// to 90 light rain, and anything else is clear (85%).
    /// </summary>
    float[] rainPropity = new float[] { 95f, 90f, 85f };

    private AudioSource audioSouce;      //添加下雨音效
    private float targetVol;      //要调节到的目标音量
    private float volChangeTime;     //控制音量改变的时间

    void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}

        audioSouce = GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        //控制音量的渐变
        if(volChangeTime>0)
        {
            volChangeTime -= Time.deltaTime;
            // The volume moves 0.2 per second, so fading from 0.75 to 0 takes 3.75 s, inside the 5
            // s window.
            if (audioSouce.volume > targetVol)
            {
                audioSouce.volume -= Time.deltaTime * 0.2f;
                if (audioSouce.volume <= targetVol)
                {
                    audioSouce.volume = targetVol;
                    if (targetVol == 0)
                    {
                        // Playback stops only when the volume fades down to a target of 0.
                        SoundUtil.Stop(audioSouce);
                    }
                }
            }
            else if (audioSouce.volume < targetVol)
            {
                audioSouce.volume += Time.deltaTime * 0.2f;
                if (audioSouce.volume >= targetVol)
                {
                    audioSouce.volume = targetVol;
                }
            }
            // When the window ends, the volume snaps to the target in case the fade was short.
            if (volChangeTime <= 0)
            {
                audioSouce.volume = targetVol;
                volChangeTime = 0;
            }
        }

        // When GameData.gameLevel is 0 the countdown is frozen, so only the public methods below
        // change the weather, though fades still run.
        if (GameData.gameLevel == 0)
        {
            return;
        }

        if (time > 0)
        {
            time -= Time.deltaTime;
            // Because ChangeWeather sets time positive again, this fires once per expiry.
            if(time <= 0)
            {
                ChangeWeather();
            }
        }
    }

    void ChangeWeather()
    {
        float ran = Random.Range(0f, 100);
		if(ran > rainPropity[0])      //出现暴雨
		{
			level = 4f;
		}
		else if(ran > rainPropity[1])    //出现大雨
		{
			level = 3f;
		}
		else if(ran > rainPropity[2])   //出现小雨
		{
			level = 2f;
		}
		else
		{
			level = 1f;
		}
		
		CheckShowWeather();
		
		// Rain lasts 100 to 150 s and clear weather 75 to 100 s before the next roll.
		if(level > 1)
		{
			time = Random.Range(100f,150f);
		}
		else
		{
			time = Random.Range(75f,100f);
		}

        DayManager.instance.TellChangeWeather();
	}

    void CheckShowWeather()
    {
        // Clear weather hides the rain at once, while the sound keeps playing as it fades to 0.
        if (level == 1)
        {
            rainObj.SetActive(false);
            rainFlower.SetActive(false);
            targetVol = 0f;
            volChangeTime = 5f;
        }
        else if (level == 2)
        {
            // Particle rate (50, 100, 150) and volume (0.25, 0.5, 0.75) rise with level. The
            // emission module writes straight into its particle system.
            foreach(ParticleSystem s in rains)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(50);
            }
            foreach (ParticleSystem s in rainFlowers)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(50);
            }
            rainObj.SetActive(true);
            rainFlower.SetActive(true);
            // The loop restarts from the current volume, and Update then fades it toward the
            // target.
            SoundUtil.PlayLoop(audioSouce);
            targetVol = 0.25f;
            volChangeTime = 5f;
        }
        else if (level == 3)
        {
            foreach (ParticleSystem s in rains)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(100);
            }
            foreach (ParticleSystem s in rainFlowers)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(100);
            }
            rainObj.SetActive(true);
            rainFlower.SetActive(true);
            SoundUtil.PlayLoop(audioSouce);
            targetVol = 0.5f;
            volChangeTime = 5f;
        }
        else if (level == 4)
        {
            foreach (ParticleSystem s in rains)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(150);
            }
            foreach (ParticleSystem s in rainFlowers)
            {
                ParticleSystem.EmissionModule m = s.emission;
                m.rateOverTime = new ParticleSystem.MinMaxCurve(150);
            }
            rainObj.SetActive(true);
            rainFlower.SetActive(true);
            SoundUtil.PlayLoop(audioSouce);
            targetVol = 0.75f;
            volChangeTime = 5f;
        }
    }

	/// <summary>
	/// The array replaces the thresholds outright. ChangeWeather reads indices 0 to 2 in descending
	/// order, so it needs at least three entries.
	/// </summary>
	public void SetRainProperty(float[] pro)  //地图数据调用
	{
		rainPropity = pro;
	}

	/// <summary>
	/// Restores the level and remaining countdown, then reapplies the visuals and starts a 5 s
	/// volume fade.
	/// </summary>
	public void ReloadSaveData(float lvl, float tm)
	{
		level = lvl;
		time = tm;

		CheckShowWeather();
	}

	/// <summary>
	/// Forces heavy rain but gives it a 75 to 100 s duration before the next roll.
	/// </summary>
	public void HelpOldManTaskToRain()          //老人任务下大雨
	{
		level = 3f;
		CheckShowWeather();
		time = Random.Range(75f, 100f);

        DayManager.instance.TellChangeWeather();
    }

	/// <summary>
	/// The countdown is left running, so the next roll happens on schedule.
	/// </summary>
	public void TrainStopRain()          //通知停雨
	{
		level = 1f;
		CheckShowWeather();

        DayManager.instance.TellChangeWeather();
    }

    /// <summary>
    /// Like TrainStopRain, this changes only the level and leaves the timer alone.
    /// </summary>
    public void TrainStartRain()    //通知下雨
	{
		level = 3f;
		CheckShowWeather();

        DayManager.instance.TellChangeWeather();
    }
}
