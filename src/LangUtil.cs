/*
 * Returns the text for a key from the map that matches GameData.lang, and uses ChineseMap for any
 * language other than ChineseFt or English.
 */
using UnityEngine;

public class LangUtil
{
    public static string GetValue(LangKey key)
    {
        string value = string.Empty;
        if (Language.ChineseFt.Equals(GameData.lang))
        {
            LangValue.ChineseFantiMap.TryGetValue(key, out value);
        }
        else if (Language.English.Equals(GameData.lang))
        {
            LangValue.EnglishMap.TryGetValue(key, out value);
        }
        else
        {
            LangValue.ChineseMap.TryGetValue(key, out value);
        }
        return value;
    }
}
