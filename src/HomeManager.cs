/*
 * Runs the home screen. It cross-fades a cycle of background images, pulses the alpha of a set of
 * outlines, and applies the current language to the texts and title objects. On start it creates
 * the music and ranking objects, shows the talk tip after 3 seconds unless GameData.homeTalkTip is
 * set, and checks for an update once per run through the shared GameData flags. Button handlers
 * open the ranking board, store link, settings index or level selection. They play sounds through
 * a single AudioSource whose clip is swapped before each play.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class HomeManager : MonoBehaviour {

	/// <summary>
	/// Holds the first HomeManager to wake; any later one leaves it unchanged.
	/// </summary>
	public static HomeManager instance;

	/// <summary>
	/// Set by the first GoToStartGame so that repeated taps do not load the scene again.
	/// </summary>
	private bool startGame;

	public Image[] images;
	private int imageStart;
	private int imageEnd;
	/// <summary>
	/// Seconds left before the current background image hands over to the next. The last second of
	/// it is the cross-fade.
	/// </summary>
	private float imageTime = 6f;

	public Outline[] outlines;
	private int outNum;
	/// <summary>
	/// Countdown for the outline pulse. It starts at 2.5, so the first fade-in begins after 1.5
	/// idle seconds.
	/// </summary>
	private float outTime = 2.5f;
	private bool outUp = true;

	//遮罩
	public GameObject mengban;

	//语言相关的
	public LangTextCls[] langTexts;
	public GameObject englishTitle;
	public GameObject chineseTitle;
	public GameObject danJt;
	public GameObject danFt;

	//游戏提示
	public GameObject homeTipObj;

	//声音效果相关的
	private AudioSource audioSource;
	public AudioClip comeJiemianClip;
	public AudioClip comBtnClickClip;
	public AudioClip comCancelClip;

	//New Version
	public GameObject newVersionObj;

	public GameObject[] androidNeedHide;

	/**
	 *基本控制方法
	 **/
	void Awake () {

		imageEnd = images.Length;
		// Random.Range with ints excludes the upper bound, so the first image is any index from 0
		// to images.Length - 1.
		ChoseTheLastImage (UnityEngine.Random.Range(0,imageEnd));
		outNum = outlines.Length;
		ResetLanguageText ();
		audioSource = GetComponent<AudioSource> ();

		if (instance == null) {
			instance = this;
		}
	
		if(RuntimePlatform.Android.Equals(Application.platform)){
			for(int i = 0 ; i < androidNeedHide.Length ; i++){
				androidNeedHide[i].SetActive(false);
			}
		}

	}

	void Start () {
		PrefabUtil.CreateHomeMusic ();
		if (!GameData.homeTalkTip) {
			StartCoroutine (StartHomeTalk () );
		}
		PrefabUtil.CreateRankingManager ();
		CheckGameUpdate ();
	}

	void CheckGameUpdate () {
		// hasCheckUpdate is set after the first response, error or not. Later visits reuse the
		// cached needUpdate result instead of posting again.
		if (GameData.hasCheckUpdate) {
			if(GameData.needUpdate){
				newVersionObj.SetActive(true);
			}
		}else{
			StartCoroutine(RequestUpdateInfo());
		}
	}

	IEnumerator RequestUpdateInfo () {
		WWWForm form = new WWWForm ();
		Dictionary<string, string> postMap = new Dictionary<string, string> ();
		form.AddField ("userName", PrefsUtil.GetGameCenterUserName ());
		form.AddField ("country", Application.systemLanguage.ToString());
		form.AddField ("levelInfo", PrefsUtil.GetAllLevelDateInfo ());
		WWW postData = new WWW (RankingUtil.GetUpdateInfoUrl(), form);
		yield return postData;
		if (postData.error != null) {
		} else {
			int newVersion = 0 ;
			// If the body is not an integer, TryParse leaves 0 and no prompt is shown. For
			// example, a body of "12" with VersionCurrent 11 sets needUpdate and shows
			// newVersionObj.
			Int32.TryParse(postData.text,out newVersion);
			if(newVersion > Constants.VersionCurrent){
				GameData.needUpdate = true;
				newVersionObj.SetActive(true);
			}
		}
		GameData.hasCheckUpdate = true;
	}

	IEnumerator StartHomeTalk () {
		yield return new WaitForSeconds (3);
		homeTipObj.SetActive (true);
	}

	void Update () {

		if (imageTime > 0) {
			imageTime -= Time.deltaTime;
			// During the final second the current image loses one unit of alpha per second while
			// the next one gains it. The one after the last index is index 0: with 3 images and
			// imageStart 2, images[0] fades in.
			if (imageTime < 1) {
				images[imageStart].color = new Color(images[imageStart].color.r,images[imageStart].color.g,images[imageStart].color.b,images[imageStart].color.a-Time.deltaTime);
				if(imageStart+1 < imageEnd){
					images[imageStart+1].color = new Color(images[imageStart+1].color.r,images[imageStart+1].color.g,images[imageStart+1].color.b,images[imageStart+1].color.a+Time.deltaTime);
				}else{
					images[0].color = new Color(images[0].color.r,images[0].color.g,images[0].color.b,images[0].color.a+Time.deltaTime);
				}
			}
			if(imageTime <=0){
				// Passing imageStart + 1 wraps to 0 inside ChoseTheLastImage. That call also snaps
				// the alphas to exactly 1 and 0, which clears any rounding left over from the
				// fade.
				ChoseTheLastImage(imageStart+1);
			}
		}


		if (outTime > 0) {
			outTime -= Time.deltaTime;
			// Each cycle is 1.5 idle seconds, then 1 second where the alpha rises by about 0.5,
			// then 1 second where it falls by about 0.5. After that the alpha is forced back to 0.
			if (outTime < 1) {
				for(int i = 0 ; i < outNum ; i++){
					if(outUp){
						outlines[i].effectColor = new Color(0, 0, 0, outlines[i].effectColor.a+Time.deltaTime*0.5f);
					}else{
						outlines[i].effectColor = new Color(0, 0, 0, outlines[i].effectColor.a-Time.deltaTime*0.5f);
					}
				}
				if(outTime <=0){
					if(outUp){
						// Setting outTime to 1 makes the countdown fall below 1 on the next frame,
						// so the fade-down takes almost the whole following second.
						outTime = 1;
					}else{
						outTime = 2.5f;
						for(int i = 0 ; i < outNum ; i++){
							outlines[i].effectColor = new Color(0, 0, 0, 0);
						}
					}
					outUp = !outUp ;
				}
			}
		}

	}

	/**
	 *随机确定执行图片
	 **/
	void ChoseTheLastImage (int ord) {
		// Any index past the end wraps to 0. Only images that are not already transparent get
		// their colour rewritten.
		if (ord >= imageEnd) {
			ord = 0;
		}
		for(int i = 0 ; i < imageEnd ; i++){
			if(i == ord){
				images[i].color = new Color(images[i].color.r,images[i].color.g,images[i].color.b, 1);
			}else if(images[i].color.a != 0){
				images[i].color = new Color(images[i].color.r,images[i].color.g,images[i].color.b, 0);
			}
		}
		imageStart = ord;
		imageTime = 6f;
	}

	/**
	 *打开排名
	 **/
	public void OpenRankingBoard(){
		RankingUtil.OpenRankingBoard ();
		PlayBtnClickSound ();
	}

	/**
	 *打开App商店
	 **/
	public void OpenAppStore(){
		RankingUtil.GoToTheGameAppStore ();
	}

	/**
	 *打开关卡加载
	 **/
	public void GoToStartGame () {
		if (startGame) {
			return;
		}
		PlayBtnClickSound ();
		startGame = true;
		SceneManager.LoadScene ("ChoseLevel");
	}

	/**
	 *打开设置
	 **/
	public void OpenSetting () {
		PlayJiemianSound ();
		mengban.SetActive (true);
		// The mengban object is shown together with the settings index, and CloseSetting hides
		// both.
		IndexSettingsManager.instance.OpenIndex ();
	}

	/**
	 *关闭设置
	 **/
	public void CloseSetting () {
		PlayCancelSound ();
		mengban.SetActive (false);
		IndexSettingsManager.instance.CloseIndex ();
	}

	/**
	 *刷新语言
	 **/
	public void ResetLanguageText () {
		for (int i = 0; i < langTexts.Length; i++) {
			langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
		}
		// English shows only englishTitle. Any other language shows chineseTitle, with danFt for
		// ChineseFt and danJt otherwise.
		if (GameData.lang.Equals (Language.English)) {
			englishTitle.SetActive (true);
			chineseTitle.SetActive (false);
		} else {
			englishTitle.SetActive (false);
			chineseTitle.SetActive (true);
			if (GameData.lang.Equals (Language.ChineseFt)) {
				danFt.SetActive (true);
				danJt.SetActive (false);
			} else {
				danFt.SetActive (false);
				danJt.SetActive (true);
			}
		}
	}

	//声音相关的

	public void PlayJiemianSound () {
		// All three sound methods share this AudioSource, so a new clip replaces whatever was
		// assigned before.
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
