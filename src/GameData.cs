/*
 * Shared mutable state for the whole process, kept in static fields.
 */
using UnityEngine;

public class GameData
{
    public static int gameLevel = 1;
    public static bool toGamePlay = true;

    /// <summary>
    /// Read from PrefsUtil once, when the class is first initialized. A later preference change
    /// shows up here only if code assigns lang again.
    /// </summary>
    public static Language lang = PrefsUtil.GetLanguage();

    public static bool testModel = false;
    public static GameObject homeMusic = null;

    public static bool homeTalkTip = false;

    public static GameObject iosManager = null;

    public static bool needUpdate = false;
    public static bool hasCheckUpdate = false;

    public static bool inGooglePlay = true;

    public static string loadTip;
}
