/*
 * Loads prefabs from Resources and keeps single persistent instances of the iOS manager and the
 * home music. GameData fields hold these instances and serve as the check for whether each one
 * exists.
 */
using UnityEngine;
public class PrefabUtil : MonoBehaviour
{
    public static GameObject ProducePrefab(string preName)
    {
        Object pre = Resources.Load(preName);
        return Object.Instantiate(pre, Vector3.zero, Quaternion.identity) as GameObject;
    }
    
    public static void CreateRankingManager()
    {
        // The manager is created only on iPhone and only once. RankingUtil checks the same
        // GameData.iosManager field before every call.
        if (RuntimePlatform.IPhonePlayer.Equals(Application.platform) && null == GameData.iosManager)
        {
            GameObject newRankingManager = PrefabUtil.ProducePrefab("Prefab/Home/IOSManager");
            // DontDestroyOnLoad keeps the instance alive across scene loads, so the GameData
            // reference stays valid.
            DontDestroyOnLoad(newRankingManager);
            GameData.iosManager = newRankingManager;
        }
    }

    public static void CreateHomeMusic()
    {
        if (null == GameData.homeMusic)
        {
            GameObject newHomeMusic = PrefabUtil.ProducePrefab("Prefab/Home/HomeMusic");
            DontDestroyOnLoad(newHomeMusic);
            GameData.homeMusic = newHomeMusic;
        }
    }

    public static void DestroyHomeMusic()
    {
        if (null != GameData.homeMusic)
        {
            // Clearing the field lets the next CreateHomeMusic call build a new instance rather
            // than see the destroyed one.
            Destroy(GameData.homeMusic);
            GameData.homeMusic = null;
        }
    }

}
