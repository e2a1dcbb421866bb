/*
 * Wraps Unity PlayerPrefs as typed getters and setters for saved game state: per-level player
 * data, days, task times, level status and records, plus global settings such as language, tool
 * switch, GoldLuobo count and user name. Per-level keys are built by appending the level number to
 * a fixed prefix. Each getter checks HasKey first so it can return its own default for a missing
 * key. The task time, tool switch, GoldLuobo and guest name getters write that default back, while
 * the others leave the key absent. ResetLevelData removes or rewinds a subset of one level's keys.
 */
using UnityEngine;

public class PrefsUtil
{
    /// <summary>
    /// 游戏中信息保存
    /// </summary>
    public static string GetPrefsPlayerInfo(PrefsPlayerInfo playerInfo, int gameLevel)
    {
        // The key is the enum member name, an underscore and the level, so PlayerWeather with
        // level 2 reads PlayerWeather_2. A missing key returns null.
        if (PlayerPrefs.HasKey(playerInfo.ToString() + "_" + gameLevel))
        {
            return PlayerPrefs.GetString(playerInfo.ToString() + "_" + gameLevel);
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 游戏中信息保存
    /// </summary>
    public static void SetPrefsPlayerInfo(PrefsPlayerInfo playerInfo, int gameLevel,string value)
    {
        // Passing null removes an existing entry, so GetPrefsPlayerInfo returns null again. Any
        // non-null value, including an empty string, is stored as is.
        if (PlayerPrefs.HasKey(playerInfo.ToString() + "_" + gameLevel) && null == value)
        {
            PlayerPrefs.DeleteKey(playerInfo.ToString() + "_" + gameLevel);
        }
        else
        {
            PlayerPrefs.SetString(playerInfo.ToString() + "_" + gameLevel, value);
        }
    }


    /// <summary>
    /// 信息
    /// </summary>

    public static void SetGameLevelDay(int gameLevel,int day)
    {
        // Stored under PlayerDay_<level>, the same key that GetGameLevelDay reads and
        // ResetLevelData deletes.
        PlayerPrefs.SetInt("PlayerDay_" + gameLevel, day);
    }
    /// <summary>
    /// 信息
    /// </summary>
    public static int GetGameLevelDay(int gameLevel)
    {
        // A level with no saved day counts as day 1, and this default is not written back.
        if(PlayerPrefs.HasKey("PlayerDay_" + gameLevel))
        {
            return PlayerPrefs.GetInt("PlayerDay_" + gameLevel);
        }
        else
        {
            return 1;
        }
    }
    

    /// <summary>
    /// 获取当前语言
    /// </summary>
    public static Language GetLanguage()
    {
        // Without a saved choice the language follows the device: ChineseTraditional maps to
        // ChineseFt, any other system language whose name contains Chinese maps to Chinese, and
        // everything else maps to English. Nothing is stored in this case.
        if (!PlayerPrefs.HasKey("language"))
        {
            string sysLang = Application.systemLanguage.ToString();
            if (sysLang.Equals("ChineseTraditional"))
            {
                return Language.ChineseFt;
            }
            else if (sysLang.Contains("Chinese"))
            {
                return Language.Chinese;
            }
            else
            {
                return Language.English;
            }
        }
        // A saved value is matched against the enum names, so any string other than English or
        // ChineseFt falls through to Chinese.
        if (Language.English.ToString().Equals(PlayerPrefs.GetString("language")))
        {
            return Language.English;
        }
        if (Language.ChineseFt.ToString().Equals(PlayerPrefs.GetString("language")))
        {
            return Language.ChineseFt;
        }
        return Language.Chinese;
    }
    /// <summary>
    /// 保存当前语言
    /// </summary>
    /// <param name="lang"></param>
	public static void SetLanguage(Language lang)
	{
		// Saves the enum name, which is the form GetLanguage compares against.
		PlayerPrefs.SetString("language", lang.ToString());
	}

    /// <summary>
    /// 任务计时关
    /// </summary>
    public static int GetTaskTime(int gameLevel)
    {
        // The first read for a level creates the key with 0, so later HasKey checks on it succeed.
        if (PlayerPrefs.HasKey("time_task_" + gameLevel))
        {
            return PlayerPrefs.GetInt("time_task_" + gameLevel);
        }
        else
        {
            PlayerPrefs.SetInt("time_task_" + gameLevel, 0);
            return 0;
        }
    }

    /// <summary>
    /// The argument order is time first, then level, unlike SetGameLevelDay(level, day).
    /// </summary>
    public static void SetTaskTime(int time, int gameLevel)
    {
        PlayerPrefs.SetInt("time_task_" + gameLevel, time);
    }

    /// <summary>
    /// Uses the same lazy initialisation as GetTaskTime: a missing tool_switch is stored as 0
    /// before returning.
    /// </summary>
    public static int GetToolSwitch()
    {
        if (PlayerPrefs.HasKey("tool_switch"))
        {
            return PlayerPrefs.GetInt("tool_switch");
        }
        else
        {
            PlayerPrefs.SetInt("tool_switch", 0);
            return 0;
        }
    }

    public static void SetToolSwitch(int tool)
    {
        PlayerPrefs.SetInt("tool_switch", tool);
    }


    /// <summary>
    /// This is a global counter, not a per-level one. A missing key is stored as 0.
    /// </summary>
    public static int GetGoldLuoboNum()
    {
        if (PlayerPrefs.HasKey("marooned_gold_luobo_num"))
        {
            return PlayerPrefs.GetInt("marooned_gold_luobo_num");
        }
        else
        {
            PlayerPrefs.SetInt("marooned_gold_luobo_num", 0);
            return 0;
        }
    }

    /// <summary>
    /// Reads through GetGoldLuoboNum so the key exists, then stores the sum. There is no lower
    /// bound, so a negative num can take the count below zero.
    /// </summary>
    public static void AddGoldLuoboNum(int num)
    {
        PlayerPrefs.SetInt("marooned_gold_luobo_num", GetGoldLuoboNum()+ num);
    }


    /// <summary>
    /// A missing setting reads as 1 and is not saved until SetAutoSaveFinishTask is called.
    /// </summary>
    public static int GetAutoSaveFinishTask()
    {
        if (PlayerPrefs.HasKey("auto_save_finish_task"))
        {
            return PlayerPrefs.GetInt("auto_save_finish_task");
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Has the same default of 1 as the finish-task setting, read from its own key.
    /// </summary>
    public static int GetAutoSaveOverNight()
    {
        if (PlayerPrefs.HasKey("auto_save_over_night"))
        {
            return PlayerPrefs.GetInt("auto_save_over_night");
        }
        else
        {
            return 1;
        }
    }


    public static void SetAutoSaveFinishTask(int conf)
    {
        PlayerPrefs.SetInt("auto_save_finish_task", conf);
    }

    public static void SetAutoSaveOverNight(int conf)
    {
        PlayerPrefs.SetInt("auto_save_over_night", conf);
    }

    /// <summary>
    /// The status is 0 until LockedDituStatus marks the level with 1. No method here sets it back.
    /// </summary>
    public static int GetDituStatus(int level)
    {
        if (PlayerPrefs.HasKey("ditu_status_" + level))
        {
            return PlayerPrefs.GetInt("ditu_status_" + level);
        }
        else
        {
            return 0;
        }
    }
    public static void LockedDituStatus(int level)
    {
        PlayerPrefs.SetInt("ditu_status_" + level, 1);
    }

    /// <summary>
    /// Returns 0 when SetGameVersion has never been called.
    /// </summary>
    public static int GetGameVersion()
    {
        if (PlayerPrefs.HasKey("game_version"))
        {
            return PlayerPrefs.GetInt("game_version");
        }
        else
        {
            return 0;
        }
    }
    public static void SetGameVersion(int version)
    {
        PlayerPrefs.SetInt("game_version", version);
    }


    /// <summary>
    /// Unsaved levels get a position-based default: level 0 reads 1, level 1 reads 0, and any other
    /// level, such as 2 or -1, reads -1.
    /// </summary>
    public static int GetLevelStatus(int level)
    {
        if (PlayerPrefs.HasKey("level_status_" + level))
        {
            return PlayerPrefs.GetInt("level_status_" + level);
        }
        else
        {
            if (0 == level)
            {
                return 1;
            }
            else if (1 == level)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
    /// <summary>
    /// Overwrites whatever GetLevelStatus would otherwise default to for this level.
    /// </summary>
    public static void SetLevelStatus(int level,int status)
    {
        PlayerPrefs.SetInt("level_status_" + level, status);
    }



    /// <summary>
    /// Records are keyed by a caller-chosen string rather than a level number. Missing entries read
    /// as 0.
    /// </summary>
    public static int GetLevelTopDay(string key)
    {
        if (PlayerPrefs.HasKey("level_top_day_" + key))
        {
            return PlayerPrefs.GetInt("level_top_day_" + key);
        }
        else
        {
            return 0;
        }
    }
    public static void SetLevelTopDay(string key, int day)
    {
        PlayerPrefs.SetInt("level_top_day_" + key, day);
    }

    /// <summary>
    /// Uses the same string-key scheme as the top-day record under its own prefix, and also
    /// defaults to 0.
    /// </summary>
    public static int GetLevelPerfectData(string key)
    {
        if (PlayerPrefs.HasKey("level_perfect_data_" + key))
        {
            return PlayerPrefs.GetInt("level_perfect_data_" + key);
        }
        else
        {
            return 0;
        }
    }
    public static void SetLevelPerfectData(string key, int pross)
    {
        PlayerPrefs.SetInt("level_perfect_data_" + key, pross);
    }




    /// <summary>
    /// The status is reset to 0 only when it is already saved, so a never-saved level keeps its
    /// GetLevelStatus default; level 2, for example, stays -1. The day key and six player info keys
    /// are deleted. Task time, top day, perfect data and ditu status are left untouched.
    /// </summary>
    public static void ResetLevelData(int level)
    {
        if (PlayerPrefs.HasKey("level_status_" + level))
        {
            SetLevelStatus(level, 0);
        }
        if (PlayerPrefs.HasKey("PlayerDay_" + level))
        {
            PlayerPrefs.DeleteKey("PlayerDay_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerHandThings.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerHandThings.ToString() + "_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerTool.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerTool.ToString() + "_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerHealthInfo.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerHealthInfo.ToString() + "_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerWeather.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerWeather.ToString() + "_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerInfo.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerInfo.ToString() + "_" + level);
        }
        if (PlayerPrefs.HasKey(PrefsPlayerInfo.PlayerCamera.ToString() + "_" + level))
        {
            PlayerPrefs.DeleteKey(PrefsPlayerInfo.PlayerCamera.ToString() + "_" + level);
        }
    }

    /// <summary>
    /// Joins the days of levels 1, 3, 2 and 4 in that order. With only level 3 saved at day 5 and
    /// the rest unsaved, the result is 1_5_1_1.
    /// </summary>
    public static string GetAllLevelDateInfo()
    {
        return GetGameLevelDay(1) + "_" + GetGameLevelDay(3) + "_" + GetGameLevelDay(2) + "_" + GetGameLevelDay(4);
    }

    /// <summary>
    /// 获取游戏中心用户名
    /// </summary>
    public static string GetGameCenterUserName()
    {
        // A stored game center name wins over the guest name. The guest name is created once and
        // saved, so later calls return the same value.
        if (PlayerPrefs.HasKey("game_center_user"))
        {
            return PlayerPrefs.GetString("game_center_user");
        } else if (PlayerPrefs.HasKey("guest_user"))
        {
            return PlayerPrefs.GetString("guest_user");
        }
        else
        {
            // The name is Guest, the local time to the minute as twelve digits, an underscore, and
            // a number from 11 to 98, because the int overload of Random.Range excludes its upper
            // bound.
            string GuestName = "Guest" + System.DateTime.Now.ToString("yyyyMMddHHmm") + "_" + UnityEngine.Random.Range(11, 99);
            PlayerPrefs.SetString("guest_user", GuestName);
            return GuestName;
        }
    }
    /// <summary>
    /// 游戏中心用户名
    /// </summary>
    /// <param name="name"></param>
    public static void SetGameCenterUserName(string name)
    {
        // After this call the stored name takes precedence over any guest name in
        // GetGameCenterUserName. The guest_user entry itself is not removed.
        PlayerPrefs.SetString("game_center_user", name);
    }
}
