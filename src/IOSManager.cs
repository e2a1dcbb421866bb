/*
 * Uses Unity's Social API on iOS to sign in the local player, show leaderboards and report scores
 * and achievement progress. Scores and progress are first compared with values saved through
 * PrefsUtil, and a report goes out only when the new value is higher and the player is signed in.
 * The sign-in callback stores the player id and name joined by an underscore for use elsewhere.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;
/**
 *排名功能ios
 **/
public class IOSManager : MonoBehaviour {

	public bool GameCenterState = false ;
	public string userInfo ;

	void Start () {
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner (true);
		Social.localUser.Authenticate (HandleAuthenticated);
	}
	
	void HandleAuthenticated (bool success) {
		// GameCenterState mirrors the last sign-in result.
		GameCenterState = success;
		if (success) {
			PrefsUtil.SetGameCenterUserName(Social.localUser.id+"_"+ Social.localUser.userName);
		} else {
		}
	}

	public void ShowLeaderBoardUI () {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
	}

	/**
	 *关卡排名
	 **/
	public void SetLeaderReportScore (string key, long myscore) {
		int topScore = PrefsUtil.GetLevelTopDay (key);
		// The comparison uses the score cast to int. For example, with a stored 120, a score of
		// 150 is reported and saved, while 100 sends nothing.
		int score = (int)myscore;
		bool newTopScore = false;
		if (topScore < score) {
			newTopScore = true;
		}

		if (newTopScore && Social.localUser.authenticated) {
			///key的意义是32位以下的唯一值，因为此处key是代表的排行榜，所以当刷新分数时就会刷新所有排行榜，导致计分方式不一样时就不合适了
			Social.ReportScore (myscore, key, HandleScoreReported);
			//更新本地存储
			PrefsUtil.SetLevelTopDay (key, score);
		}
	}

	private System.Collections.IEnumerator SayRankingWord (int rank) {
		yield return new WaitForSeconds(3);
		LookTextManager.instance.SayRankingWords(rank);
	}

	public void HandleScoreReported (bool success) {
	}


	/**
	 *完成成就-计分
	 **/
	public void SetReportProgress (string key, double num) {
		int oldNum = PrefsUtil.GetLevelPerfectData (key);
		// Casting truncates, so 99.9 is stored and compared as 99. If the saved value is 50,
		// reporting 100 goes out, but reporting 50 returns early.
		int targetNum = (int)num;
		if (oldNum >= targetNum) {
			return ;
		}

		if (Social.localUser.authenticated) {
			Social.ReportProgress (key, num,(result)=>{if(result){
					// The local value is saved only when the report succeeds. After a failure, the
					// next call with the same value tries again.
					PrefsUtil.SetLevelPerfectData(key,targetNum);
				} return ;});
		}
	}

	void HandleProgressReported (bool success) {
	}

	void HandleFriendsLoaded (bool success) {
		Debug.Log("*** HandleFriendsLoaded: success = "+success);
		foreach (IUserProfile friend in Social.localUser.friends)
		{
			Debug.Log("* friend = " + friend);
		}
	}

	void HandleAchievementsLoaded (IAchievement[] achievements) {
		Debug.Log("* HandleAchievementsLoaded");
		foreach (IAchievement achievement in achievements) {
			Debug.Log("* achievement = " + achievement);
		}
	}

	void HandleAchievementDescriptionsLoaded (IAchievementDescription[] achievementDescriptions) {
		Debug.Log("*** HandleAchievementDescriptionsLoaded");
		foreach (IAchievementDescription achievementDescription in achievementDescriptions) {
			Debug.Log("* achievementDescription = " + achievementDescription);
		}
	}
}
