using UnityEngine;

/// <summary>
/// 游戏场景（GamePlay / TrainPlay）的提示条。和选关界面的 ChoseTipManager 是同一种提示：
/// 淡入、停留、最后 0.25 秒淡出，背景宽度跟着文字走，所以直接继承它，只另有自己的 instance。
/// </summary>
public class GMManager : ChoseTipManager {

	public static new GMManager instance;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}
}
