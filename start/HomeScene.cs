// The Home scene: the slideshow, titles, buttons, falling leaves, intro talk and settings page that
// HomeManager, HomeLeaf, HomeTalkTip and IndexSettingsManager read.
using UnityEngine;
using UnityEngine.UI;

public static class HomeScene
{
	public static void Build()
	{
		Transform canvas = Prefabs.Ui("Canvas", null).transform;
		Image[] slides = new Image[3];
		// The three slides are full canvas images in order 1 to 3, each created above the one
		// before.
		for (int i = 0; i < slides.Length; i++) slides[i] = Prefabs.Image("Slide" + (i + 1), canvas, "HomeUI/homeBg" + (i + 1));

		HomeLeaf leaf = Prefabs.Ui("Leaves", canvas).AddComponent<HomeLeaf>();
		leaf.fengye = Prefabs.Rect(Prefabs.Image("Fengye", leaf.transform, "HomeUI/fengye"));
		leaf.fengyeShadow = Prefabs.Rect(Prefabs.Image("FengyeShadow", leaf.transform, "HomeUI/fengyeShadow"));
		leaf.normalye = Prefabs.Rect(Prefabs.Image("Normalye", leaf.transform, "HomeUI/normalye"));
		leaf.normalyeShadow = Prefabs.Rect(Prefabs.Image("NormalyeShadow", leaf.transform, "HomeUI/normalyeShadow"));
		// Each leaf and its shadow start at the same point, one pair at (500, 400) and the other
		// at (300, 420).
		leaf.fengye.anchoredPosition = leaf.fengyeShadow.anchoredPosition = new Vector2(500, 400);
		leaf.normalye.anchoredPosition = leaf.normalyeShadow.anchoredPosition = new Vector2(300, 420);

		GameObject homeObj = Prefabs.Obj("HomeManager", canvas, typeof(AudioSource));
		HomeManager home = homeObj.AddComponent<HomeManager>();
		home.images = slides;
		home.englishTitle = Prefabs.Image("TitleEnglish", canvas, "HomeUI/titleEnglish").gameObject;
		home.chineseTitle = Prefabs.Image("TitleChinese", canvas, "HomeUI/titleChinese").gameObject;
		// Both Chinese script marks are children of the Chinese title, so they show and hide with
		// it.
		home.danJt = Prefabs.Image("DanJt", home.chineseTitle.transform, "HomeUI/danJt").gameObject;
		home.danFt = Prefabs.Image("DanFt", home.chineseTitle.transform, "HomeUI/danFt").gameObject;

		Transform startBtn = Prefabs.Image("StartBtn", canvas, "HomeUI/startBtn").transform;
		Transform settingsBtn = Prefabs.Image("SettingsBtn", canvas, "HomeUI/settingsBtn").transform;
		GameObject rankingBtn = Prefabs.Image("RankingBtn", canvas, "HomeUI/rankingBtn").gameObject;
		home.newVersionObj = Prefabs.Image("NewVersion", canvas, "HomeUI/newVersion", false).gameObject;
		// Order matters: outlines are added to the first two texts only, Start and Settings, while
		// the new-version text gets none.
		home.langTexts = new[] { Prefabs.Lang(LangKey.Start, startBtn), Prefabs.Lang(LangKey.HomeSettings, settingsBtn), Prefabs.Lang(LangKey.NewVersion, home.newVersionObj.transform) };
		home.outlines = new[] { home.langTexts[0].text.gameObject.AddComponent<Outline>(), home.langTexts[1].text.gameObject.AddComponent<Outline>() };
		// Only the ranking button is listed here.
		home.androidNeedHide = new[] { rankingBtn };

		home.mengban = Prefabs.Image("Mengban", canvas, "HomeUI/mengban", false).gameObject;
		Text tip = Prefabs.Text("HomeTip", canvas);
		tip.gameObject.AddComponent<HomeTalkTip>();
		// The tip text starts hidden with its HomeTalkTip script on it.
		tip.gameObject.SetActive(false);
		home.homeTipObj = tip.gameObject;
		home.comeJiemianClip = Prefabs.Clip("Sound/comeJiemian");
		home.comBtnClickClip = Prefabs.Clip("Sound/btnClick");
		home.comCancelClip = Prefabs.Clip("Sound/cancel");

		// The player is built with home set to true, so it has hands, tools and sounds but no play
		// scripts and no aiming line.
		GamePlayScene.BuildPlayer(null, true);
		BuildSettings(canvas);
	}

	static void BuildSettings(Transform canvas)
	{
		IndexSettingsManager settings = Prefabs.Ui("Settings", canvas).AddComponent<IndexSettingsManager>();
		Transform page = Prefabs.Image("Page", settings.transform, "HomeUI/settingsBg").transform;
		settings.page = page.gameObject;
		settings.langTexts = new[] { Prefabs.Lang(LangKey.HomeSettings, page), Prefabs.Lang(LangKey.HomeSettingsLangTitle, page),
			Prefabs.Lang(LangKey.HomeSettingsAutoSaveTitle, page), Prefabs.Lang(LangKey.HomeSettingsAutoSaveFinishTaskTitle, page),
			Prefabs.Lang(LangKey.HomeSettingsAutoSaveOverNightTitle, page) };
		// In the order of the Language values; their names stay in their own language.
		string[] names = { "简体中文", "English", "繁體中文" };
		settings.langChecks = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each text is named after the Language value at index i, so names[i] must stay in
			// that enum's order.
			Text lang = Prefabs.Text(((Language)i).ToString(), page, names[i]);
			settings.langChecks[i] = Prefabs.Image("Check", lang.transform, "HomeUI/check").gameObject;
		}
		settings.switchOn = Prefabs.Sprite("HomeUI/switchOn");
		settings.switchOff = Prefabs.Sprite("HomeUI/switchOff");
		settings.autoSaveFinishTaskSwitch = Prefabs.Image("AutoSaveFinishTaskSwitch", page, null);
		settings.autoSaveOverNightSwitch = Prefabs.Image("AutoSaveOverNightSwitch", page, null);
		Prefabs.Image("CloseBtn", page, "HomeUI/closeBtn");
		// The settings page is built fully and then hidden, while its manager object stays active.
		page.gameObject.SetActive(false);
	}
}
