/*
 * Shows a tip text on a background that fades in and, when given a duration, fades out over its
 * last quarter second and then hides. ShowText sets both alphas to zero and activates the
 * background. A coroutine then waits one frame, sizes the background to the text and sets isShow,
 * and Update animates nothing until isShow is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ChoseTipManager : MonoBehaviour {

	/// <summary>
	/// Set by the first instance whose Awake runs; later instances leave it pointing at the first.
	/// </summary>
	public static ChoseTipManager instance;

	public RectTransform backRect;
	public Image backImage;
	public Text text;
	private float time = 0;
	private bool isShow = false;

	private AudioSource audioSource;// 部分音效接口

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		audioSource=GetComponent<AudioSource>();
	}

	void Update()
	{
		// A time of 0 or less never counts down, which gives the "0 means never hide" behaviour of
		// ShowText; such a tip only fades in.
		if (isShow && time <= 0 && text.color.a < 1) {
			// Text alpha rises 4 per second and the background's 3.2 per second, so the text
			// reaches 1 after 0.25 s and the fade stops with the background near 0.8.
			text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + Time.deltaTime * 4);
			backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, backImage.color.a + Time.deltaTime * 3.2f);
		}
		if (isShow && time > 0) {
			time -= Time.deltaTime;
			if (time<=0.25f) {
				// Fading out at the same rates takes the text from 1 and the background from about
				// 0.8 down to 0 over the final 0.25 s.
				text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a - Time.deltaTime * 4);
				backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, backImage.color.a - Time.deltaTime * 3.2f);
			} else if (text.color.a < 1) {
				text.color = new Color(text.color.r, text.color.g, text.color.b, text.color.a + Time.deltaTime * 4);
				backImage.color = new Color(backImage.color.r, backImage.color.g, backImage.color.b, backImage.color.a + Time.deltaTime * 3.2f);
			}
			if (time<=0) {
				HideText ();
			}
		}
	}

	/*
	 * 显示文字
	 * nextTime 隐藏时间,传0代表不隐藏
	 */
	public void ShowText(string msg,float nextTime)
	{
		time = nextTime;
		text.text = msg;
		backImage.color = new Color (backImage.color.r, backImage.color.g, backImage.color.b,0);
		text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
		backImage.gameObject.SetActive (true);
		StartCoroutine (LazyShowText());
	}
	IEnumerator LazyShowText()
	{
		yield return 0;
		// The background is 20 units wider than the text, so a text 180 wide gives a background of
		// 200.
		float w = text.GetComponent<RectTransform> ().sizeDelta.x + 20f;
		isShow = true;
		backRect.sizeDelta = new Vector2 (w, backRect.sizeDelta.y);
	}

	public void HideText()
	{
		time = 0;
		isShow = false;
		backImage.gameObject.SetActive (false);
	}

    public void PlayGoldSound() {
        SoundUtil.Play(audioSource);
    }
}
