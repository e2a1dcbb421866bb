using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Red screen flash when an animal hurts the player; it fades out by itself.
/// </summary>
public class BloodManager : MonoBehaviour {

	public static BloodManager instance;

	// 全屏的流血图片，平时隐藏
	public Image bloodImage;
	public float showTime = 1f;
	private float time;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void Update () {
		if (time > 0) {
			time -= Time.deltaTime;
			bloodImage.color = new Color (1f, 1f, 1f, time / showTime);
			if (time <= 0) {
				bloodImage.gameObject.SetActive (false);
			}
		}
	}

	/**
	 * 显示流血，再次受伤就重新开始
	 **/
	public void ShowBlood(){
		time = showTime;
		bloodImage.color = new Color (1f, 1f, 1f, 1f);
		bloodImage.gameObject.SetActive (true);
	}
}
