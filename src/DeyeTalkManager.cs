/*
 * Shows the hero's self-talk through LookTextManager's bubble, one line per DeyeTalkType, in the
 * current game language. Each type has its own countdown, and Update lowers every countdown each
 * frame. DeyeTalk refuses a type while its countdown is running or while the bubble object is
 * already active. Otherwise it restarts that type's 20-second countdown and shows the line.
 */
using UnityEngine;

/// <summary>
/// 主角在各种情况下自言自语，通过 LookTextManager 的气泡说出来。
/// 同一种话说过后要隔一段时间才会再说；气泡正在显示别的话时不打断它。
/// </summary>
public class DeyeTalkManager : MonoBehaviour {

	public static DeyeTalkManager instance;

	//按 DeyeTalkType 顺序，每种一句 {简, 繁, English}
	private string[][] talks = new string[][] {
		new string[] { "烤一烤就能吃了", "烤一烤就能吃了", "A little roasting and it's ready to eat." },
		new string[] { "身体快撑不住了，得赶紧恢复体能", "身體快撐不住了，得趕緊恢復體能", "My body can't hold on much longer." },
		new string[] { "好饿啊，得找点吃的", "好餓啊，得找點吃的", "So hungry, I need to find some food." },
		new string[] { "好渴，得找水喝", "好渴，得找水喝", "So thirsty, I need some water." },
		new string[] { "感觉不太舒服，得好好休息", "感覺不太舒服，得好好休息", "I don't feel well, I need some rest." },
		new string[] { "好累，没力气了", "好累，沒力氣了", "So tired, no strength left." },
		new string[] { "下雨了，别在外面待太久", "下雨了，別在外面待太久", "It's raining, I shouldn't stay out long." },
		new string[] { "天黑了，最好待在火堆旁", "天黑了，最好待在火堆旁", "It's dark, better stay by the fire." },
		new string[] { "危险！快跑！", "危險！快跑！", "Danger! Run!" },
		new string[] { "陷阱果然有收获", "陷阱果然有收穫", "The trap caught something!" },
		new string[] { "抓到了！", "抓到了！", "Got it!" },
		new string[] { "陷阱坏了，只能拆掉了", "陷阱壞了，只能拆掉了", "The trap is broken, I can only take it apart." },
	};

	//每种话的冷却时间
	private float[] coolTimes;
	private const float coolTime = 20f;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		// Sized from talks, so countdown i belongs to row i of talks. The enum's integer values
		// must follow the row order, and a value past the last row throws.
		coolTimes = new float[talks.Length];
	}

	void Update () {
		for (int i = 0; i < coolTimes.Length; i++) {
			if (coolTimes [i] > 0) {
				coolTimes [i] -= Time.deltaTime;
			}
		}
	}

	public void DeyeTalk (DeyeTalkType type) {
		int i = (int)type;
		// A refused call leaves the countdown untouched, so the same line can be tried again as
		// soon as the bubble closes.
		if (coolTimes [i] > 0 || LookTextManager.instance.lookObj.activeSelf) {
			return;
		}
		coolTimes [i] = coolTime;
		// Any language other than the two Chinese ones falls back to the English column.
		if (GameData.lang.Equals (Language.Chinese)) {
			LookTextManager.instance.ShowLookText (talks [i] [0]);
		} else if (GameData.lang.Equals (Language.ChineseFt)) {
			LookTextManager.instance.ShowLookText (talks [i] [1]);
		} else {
			LookTextManager.instance.ShowLookText (talks [i] [2]);
		}
	}
}
