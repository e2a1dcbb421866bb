/*
 * Drives the level select screen: level list texts, a detail panel for one chosen level, index
 * pages and the gold count. OpenSceneDetail stores the level in detailLevel, and StartGame and
 * SureResetLevel then act on that value, so those buttons rely on the panel having been opened
 * first. Start opens the database before any reset can use it. Each panel open or close plays one
 * of three clips through the single AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 选择关卡：关卡列表、关卡详情（开始、重置）、目录页和金萝卜数。
/// </summary>
public class SelectManager : MonoBehaviour {

	public static SelectManager instance;

	public SceneItem[] sceneItems;
	public Text goldText;
	public GameObject mengban;
	public LangTextCls[] langTexts;

	//目录页：体能、工具箱、抓捕技法、陷阱技法、充值
	public BaseIndex[] indexs;

	//关卡详情
	public GameObject detailObj;
	public Text detailTitle;
	public Image detailImage;
	public Text detailDay;
	public GameObject resetTipObj;
	private int detailLevel;

	//声音
	private AudioSource audioSource;
	public AudioClip comeJiemianClip;
	public AudioClip comBtnClickClip;
	public AudioClip comCancelClip;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		audioSource = GetComponent<AudioSource> ();
	}

	void Start () {
		//选择关卡是第一个用到数据库的界面
		SqliteUtil.InitDb ();
		for (int i = 0; i < sceneItems.Length; i++) {
			sceneItems[i].SetSceneNameByLang ();
		}
		for (int i = 0; i < langTexts.Length; i++) {
			langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
		}
		ResetGoldNum ();
	}

	/**
	 *打开关卡详情
	 **/
	public void OpenSceneDetail (int level) {
		detailLevel = level;
		for (int i = 0; i < sceneItems.Length; i++) {
			// There is no break, so if two items share a level the last one's title wins. With no
			// match, the title keeps its old text.
			if (sceneItems[i].level == level) {
				detailTitle.text = sceneItems[i].textTitle.text;
			}
		}
		detailImage.sprite = BuildUtil.GetSceneSprite (level);
		// Appending string.Empty turns the day number into text.
		detailDay.text = PrefsUtil.GetGameLevelDay (level) + string.Empty;
		PlayJiemianSound ();
		mengban.SetActive (true);
		detailObj.SetActive (true);
	}

	public void CloseSceneDetail () {
		PlayCancelSound ();
		resetTipObj.SetActive (false);
		detailObj.SetActive (false);
		mengban.SetActive (false);
	}

	/**
	 *开始关卡
	 **/
	public void StartGame () {
		PlayBtnClickSound ();
		ToGameManager.instance.ToGame (detailLevel);
	}

	/**
	 *重置关卡：确认后清除天数和存档
	 **/
	public void OpenResetTip () {
		PlayJiemianSound ();
		resetTipObj.SetActive (true);
	}

	public void CancelResetLevel () {
		PlayCancelSound ();
		resetTipObj.SetActive (false);
	}

	public void SureResetLevel () {
		PlayBtnClickSound ();
		// Clears both the prefs data and the database rows for the level, then every scene item
		// resyncs so the list shows the reset.
		PrefsUtil.ResetLevelData (detailLevel);
		SqliteUtil.DeleteLevelData (detailLevel);
		for (int i = 0; i < sceneItems.Length; i++) {
			sceneItems[i].SyncReWriteLevelNumData (detailLevel);
		}
		// Read back after the reset, so the panel shows whatever day the cleared prefs now report.
		detailDay.text = PrefsUtil.GetGameLevelDay (detailLevel) + string.Empty;
		resetTipObj.SetActive (false);
	}

	/**
	 *目录页
	 **/
	public void OpenIndex (int ord) {
		PlayJiemianSound ();
		mengban.SetActive (true);
		indexs[ord].OpenIndex ();
	}

	public void CloseIndex (int ord) {
		// A page that refuses to close leaves both the page and the mask showing, and plays no
		// sound.
		if (indexs[ord].canClose) {
			PlayCancelSound ();
			mengban.SetActive (false);
			indexs[ord].CloseIndex ();
		}
	}

	public void BackToHome () {
		PlayCancelSound ();
		SceneManager.LoadScene ("Home");
	}

	public void ResetGoldNum () {
		goldText.text = PrefsUtil.GetGoldLuoboNum () + string.Empty;
	}

	//声音相关的

	public void PlayJiemianSound () {
		// All three sounds share one AudioSource, so each call first swaps its clip.
		audioSource.clip = comeJiemianClip;
		SoundUtil.Play (audioSource);
	}

	public void PlayBtnClickSound () {
		audioSource.clip = comBtnClickClip;
		SoundUtil.Play (audioSource);
	}

	public void PlayCancelSound () {
		audioSource.clip = comCancelClip;
		SoundUtil.Play (audioSource);
	}
}
