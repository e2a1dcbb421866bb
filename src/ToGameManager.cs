/*
 * Records the chosen level and a play flag in GameData, then loads the Loading scene; ToTrainGame
 * passes level 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 进入关卡：经加载页进入，0是训练关。
/// </summary>
public class ToGameManager : MonoBehaviour {

	public static ToGameManager instance;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public void ToTrainGame () {
		ToGame (0);
	}

	public void ToGame (int level) {
		GameData.gameLevel = level;
		GameData.toGamePlay = true;
		SceneManager.LoadScene ("Loading");
	}
}
