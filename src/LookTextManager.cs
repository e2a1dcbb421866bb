/*
 * Keeps one speech bubble: each Show call replaces the text and restarts the timer. Update keeps
 * the bubble on the current mouth and hides it when time runs out. Other speakers borrow the
 * bubble through SetOtherMouse and give it back with ResetMouse.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// 人物头上的说话气泡：只有一个，新的话马上替换旧的，显示一段时间后隐藏。
/// 气泡跟着嘴的位置走，默认是玩家的嘴，SetOtherMouse 可以换成别人的。
/// </summary>
public class LookTextManager : MonoBehaviour {

	public static LookTextManager instance;

	public GameObject lookObj;
	public Text lookText;
	//玩家的嘴
	public Transform mousePoint;

	private Transform currentMouse;
	private float showTime;

	private const float defaultTime = 2f;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		currentMouse = mousePoint;
		lookObj.SetActive (false);
	}

	void Update () {
		if (showTime > 0) {
			showTime -= Time.deltaTime;
			// A null mouth leaves the bubble where it last was.
			if (currentMouse != null) {
				lookObj.transform.position = currentMouse.position;
			}
			if (showTime <= 0) {
				lookObj.SetActive (false);
			}
		}
	}

	public void ShowLookText (string text) {
		ShowLookTextWithTime (text, defaultTime);
	}

	public void ShowLookTextWithTime (string text, float time) {
		lookText.text = text;
		showTime = time;
		// Position is not set here; it follows the mouth from the next Update.
		lookObj.SetActive (true);
	}

	/**
	 *别人说的话，显示在 SetOtherMouse 指定的位置
	 **/
	public void ShowOtherText (string text, float time) {
		ShowLookTextWithTime (text, time);
	}

	public void SetOtherMouse (Transform otherMouse) {
		currentMouse = otherMouse;
	}

	public void ResetMouse () {
		currentMouse = mousePoint;
	}

	/**
	 *排行榜名次：前1、10、100、1000、10000名各有一句
	 **/
	public void SayRankingWords (int rank) {
		// Thresholds are checked from the smallest. Rank 57 gives the top-100 line, 0 or below
		// counts as first, and ranks above 10000 say nothing. Each line stays for 3 seconds.
		if (rank <= 1) {
			ShowLookTextWithTime (LangUtil.GetValue (LangKey.ServiveRanking1), 3f);
		} else if (rank <= 10) {
			ShowLookTextWithTime (LangUtil.GetValue (LangKey.ServiveRanking10), 3f);
		} else if (rank <= 100) {
			ShowLookTextWithTime (LangUtil.GetValue (LangKey.ServiveRanking100), 3f);
		} else if (rank <= 1000) {
			ShowLookTextWithTime (LangUtil.GetValue (LangKey.ServiveRanking1000), 3f);
		} else if (rank <= 10000) {
			ShowLookTextWithTime (LangUtil.GetValue (LangKey.ServiveRanking10000), 3f);
		}
	}
}
