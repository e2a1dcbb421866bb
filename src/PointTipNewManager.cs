/*
 * Shows one pointer over a UI element for the time chosen by PointTipTime, and hides it when the
 * countdown reaches zero or when SetDisable is called.
 */
using UnityEngine;

/// <summary>
/// 指向某个界面元素的提示手势。位置在调用时读取一次，显示时长由 PointTipTime 决定，
/// AlwaysTime 一直显示，直到 SetDisable（教学中完成对应操作时调用）。
/// </summary>
public class PointTipNewManager : MonoBehaviour {

	public static PointTipNewManager instance;

	//提示手势
	public RectTransform pointRect;

	//按 PointTipTime 顺序的显示时间，AlwaysTime 为 0 代表不隐藏
	private float[] tipTimes = { 1f, 2f, 3f, 5f, 0f };
	private float showTime;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		pointRect.gameObject.SetActive (false);
	}

	void Update () {
		if (showTime > 0) {
			showTime -= Time.deltaTime;
			if (showTime <= 0) {
				SetDisable ();
			}
		}
	}

	/**
	 *指向 target，新的提示替换旧的
	 **/
	public void GiveThePointTip (RectTransform target, PointTipTime time) {
		pointRect.position = target.position;
		// A duration of 0 skips the countdown in Update, so the pointer stays until SetDisable.
		showTime = tipTimes [(int)time];
		pointRect.gameObject.SetActive (true);
	}

	public void SetDisable () {
		showTime = 0;
		pointRect.gameObject.SetActive (false);
	}
}
