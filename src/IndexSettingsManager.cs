/*
 * Settings page for the language and two auto-save switches, all stored through PrefsUtil. Opening
 * refreshes the localized labels when needed and redraws the checks and switch sprites from stored
 * values; each button writes its setting, plays the click sound and redraws.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设定页：语言和两个自动保存开关。页面在 page 上开关，本物体常驻，以便 instance 在打开前就有值。
/// </summary>
public class IndexSettingsManager : BaseIndex {

	public static IndexSettingsManager instance;

	public GameObject page;
	public LangTextCls[] langTexts;

	//语言的选中标记，按 Language 的值排列
	public GameObject[] langChecks;

	//自动保存开关
	public Image autoSaveFinishTaskSwitch;
	public Image autoSaveOverNightSwitch;
	public Sprite switchOn;
	public Sprite switchOff;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	public override void OpenIndex () {
		if (!hasOpen || !GameData.lang.Equals (lastLang)) {
			ResetLangContext ();
		}
		ShowSettings ();
		page.SetActive (true);
	}

	public override void CloseIndex () {
		page.SetActive (false);
	}

	public override void ResetLangContext () {
		for (int i = 0; i < langTexts.Length; i++) {
			langTexts[i].text.text = LangUtil.GetValue(langTexts[i].langKey);
		}
		lastLang = GameData.lang;
		hasOpen = true;
	}

	/**
	 *选择语言，参数为 Language 的值
	 **/
	public void ChoseLanguage (int lang) {
		// The int is cast straight to Language, and that same value indexes langChecks in
		// ShowSettings.
		GameData.lang = (Language)lang;
		PrefsUtil.SetLanguage (GameData.lang);
		HomeManager.instance.PlayBtnClickSound ();
		HomeManager.instance.ResetLanguageText ();
		// The home screen is relabelled through HomeManager, and this page relabels itself at once
		// rather than on its next open.
		ResetLangContext ();
		ShowSettings ();
	}

	public void SwitchAutoSaveFinishTask () {
		// 1 - value flips a stored 0 and 1; ShowSettings treats only 1 as on.
		PrefsUtil.SetAutoSaveFinishTask (1 - PrefsUtil.GetAutoSaveFinishTask ());
		HomeManager.instance.PlayBtnClickSound ();
		ShowSettings ();
	}

	public void SwitchAutoSaveOverNight () {
		PrefsUtil.SetAutoSaveOverNight (1 - PrefsUtil.GetAutoSaveOverNight ());
		HomeManager.instance.PlayBtnClickSound ();
		ShowSettings ();
	}

	void ShowSettings () {
		for (int i = 0; i < langChecks.Length; i++) {
			langChecks[i].SetActive (i == (int)GameData.lang);
		}
		autoSaveFinishTaskSwitch.sprite = PrefsUtil.GetAutoSaveFinishTask () == 1 ? switchOn : switchOff;
		autoSaveOverNightSwitch.sprite = PrefsUtil.GetAutoSaveOverNight () == 1 ? switchOn : switchOff;
	}
}
