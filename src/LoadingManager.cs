/*
 * Times the loading screen. Awake picks a random tip and stores it in GameData.loadTip in the
 * current language. Update counts down 3 seconds, then loads the next scene once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour {
	private float loadingTime = 3;
    /// <summary>
    /// Each tip has three columns: index 0 for Chinese, 1 for ChineseFt, and 2 for every other
    /// language.
    /// </summary>
    private List<string[]> tips = new List<string[]>
    {
        new string[]{  "点击右上角的状态栏即能弹出菜单。","點擊右上角的狀態欄即能彈出菜單。","Click the upper right corner to show the menu."},
        new string[]{  "危险动物不会在有火的情况下进行攻击。","危險動物不會在有火的情況下進行攻擊。","Dangerous animals will stay away from fire."},
        new string[]{  "雨天或夜晚长时间在外会影响健康。","雨天或夜晚長時間在外會影響健康。","Long time outside is not good for health in rain or at night."},
        new string[]{  "重新拾取陷阱能减小破损概率。","重新拾取陷阱能減小破損概率。","Re-picking traps can reduce the probability of damage."},
        new string[]{  "点击正下方的小地图能寻找想要的东西。","點擊正下方的小地圖能尋找想要的東西。","Click the small map below to find what you want."},
        new string[]{  "任务太难可以进行切换获得新的任务。","任務太難可以進行切換獲得新的任務。","Get a new task if the old one is too hard."},
        new string[]{  "体能处于危险状态时不能保存游戏。","體能處于危險狀態時不能保存遊戲。","Can't save game when physical fitness is low."}
    };

    void Awake(){
        int ri = Random.Range(0, tips.Count);
        if (GameData.lang.Equals(Language.Chinese))
        {
            GameData.loadTip = tips[ri][0];
        }
        else if (GameData.lang.Equals(Language.ChineseFt))
        {
            GameData.loadTip = tips[ri][1];
        }
        else
        {
            GameData.loadTip = tips[ri][2];
        }
    }

    void Update(){
		if (loadingTime > 0) {
			loadingTime -= Time.deltaTime;
			// This fires only once, because after loadingTime drops to 0 or below the outer check
			// stops any further countdown.
			if (loadingTime <= 0) {
				GoToOtherScene ();
			}
		}
	}

	private void GoToOtherScene(){		
		// Play mode goes to TrainPlay for level 0 and to GamePlay otherwise, both loaded
		// asynchronously; if not in play mode, ChoseLevel loads synchronously.
		if (GameData.toGamePlay) {
			if (GameData.gameLevel == 0) {
				SceneManager.LoadSceneAsync("TrainPlay");
			} else {
				SceneManager.LoadSceneAsync("GamePlay");
			}
		} else {
			SceneManager.LoadScene("ChoseLevel");
		}
	}
}
