/*
 * Forwards leaderboard and progress calls to the IOSManager component on the persistent object in
 * GameData. It also picks a platform-specific update info address and opens the store page for the
 * running platform. The ranking calls do nothing unless the game runs on iPhone and
 * PrefabUtil.CreateRankingManager has already set GameData.iosManager.
 */
using UnityEngine;

public class RankingUtil : MonoBehaviour
{

    //打开iso排行榜
    public static void OpenRankingBoard()
    {
        if (RuntimePlatform.IPhonePlayer.Equals(Application.platform) && null != GameData.iosManager)
        {
            GameData.iosManager.GetComponent<IOSManager>().ShowLeaderBoardUI();
        }
    }
    //提交排行榜数据
    public static void SubmitRankingData(int level, int day)
    {
        // The leaderboard id is ranking_level_ followed by the level, such as ranking_level_3, and
        // the day count is reported as the score.
        if (RuntimePlatform.IPhonePlayer.Equals(Application.platform) && null != GameData.iosManager)
        {
            GameData.iosManager.GetComponent<IOSManager>().SetLeaderReportScore("ranking_level_"+level, day);
        }
    }

    public static void SubmitPerfectData(int level, double num)
    {
        if (RuntimePlatform.IPhonePlayer.Equals(Application.platform) && null != GameData.iosManager)
        {
            // Progress is reported under pefect_level_ plus the level, with num passed through
            // unchanged.
            GameData.iosManager.GetComponent<IOSManager>().SetReportProgress("pefect_level_" + level, num);
        }
    }

    public static string GetUpdateInfoUrl()
    {
        // Every platform other than Android, including the editor, gets the iOS address.
        if (RuntimePlatform.Android.Equals(Application.platform))
        {
            return "https://api.example/ChickRunService/marooned/android";
        }
        else
        {
            return "https://api.example/ChickRunService/marooned/ios";
        }
    }


    /// <summary>
    /// 跳转到商店
    /// </summary>
    public static void GoToTheGameAppStore()
    {
        // Platforms other than iPhone and Android open nothing.
        if (RuntimePlatform.IPhonePlayer.Equals(Application.platform))
        {


            string url = "itms-apps://itunes.apple.com/app/id" + "YOUR_APP_STORE_ID";
            Application.OpenURL(url);
        }
        else if (RuntimePlatform.Android.Equals(Application.platform))
        {
            string androidShopUrl = "https://www.wandoujia.com/apps/com.telsazo.marooned?utm_source=yunying&utm_medium=cpc&utm_term=单挑荒野下载安装&utm_content=(广泛)单挑荒野top词&utm_campaign=004";
            // The Google Play page replaces the default Android store page only when
            // GameData.inGooglePlay is set.
            if (GameData.inGooglePlay)
            {
                androidShopUrl = "https://play.google.com/store/apps/details?id=com.telsazo.marooned";
            }

            Application.OpenURL(androidShopUrl);
        }

    }
}
