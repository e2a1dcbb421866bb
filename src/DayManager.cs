/*
 * Advances the day cycle each frame: it subtracts elapsed time from currentTime, sped up by
 * sleepSpeed while the player sleeps, and steps currentType when the time runs out. Wrapping back
 * to day runs the new-day work on other managers. ResetColor recomputes the night mask and
 * background tint every frame from the part of day and the weather level. firePoints keeps one
 * night light object per tag, shown only at dusk and night.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Day and night on the main camera: currentType 0 day, 1 dusk, 2 night; currentTime is the time
/// left in that part, saved with it. Each fire and the player's torch get a night light point, keyed
/// by their tag. Time stands still in the training level.
/// </summary>
public class DayManager : MonoBehaviour {

	public static DayManager instance;

	public int currentType = 0;
	public float currentTime = 300f;
	// 白天、黄昏、夜晚各多少秒
	public float[] typeTimes = new float[] { 300f, 60f, 240f };
	// 睡觉时时间过得快几倍
	public float sleepSpeed = 12f;
	// 夜晚遮罩的透明度，下雨每级再暗一点
	public float nightAlpha = 0.7f;
	public float rainAlpha = 0.1f;
	// 夜晚遮罩和地图底色（摄像机颜色）
	public SpriteRenderer nightMask;
	public SpriteRenderer backGround;

	private Color cameraColor = new Color(1f, 1f, 1f, 1f);
	private string nightPointPath = "Prefab/Other/NightPoint";
	private float bigHuobaScale = 1.5f;
	private float litHuobaScale = 1f;
	// 火堆和火把的光点
	private Dictionary<string, GameObject> firePoints = new Dictionary<string, GameObject>();

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	void Update () {
		// The colour is refreshed before the early return, so the mask still follows the weather
		// while time is frozen or the player is dead.
		ResetColor ();
		if (GameData.gameLevel == 0 || HealthManager.instance.isDie) {
			return;
		}
		float dt = Time.deltaTime;
		if (PeoplePlayer.instance.ifSleeping ()) {
			// With sleepSpeed at its default of 12, a 240 s night passes in 20 real seconds.
			dt *= sleepSpeed;
		}
		currentTime -= dt;
		// Overshoot carries over, because NextType adds the next part's length: -0.5 at the end of
		// day becomes 59.5 s of dusk.
		if (currentTime <= 0) {
			NextType ();
		}
	}

	public bool IfNight(){
		return currentType == 2;
	}

	/**
	 * 读取存档：时段和它剩余的时间
	 **/
	public void ReloadSaveData(int type, float time){
		currentType = type;
		currentTime = time;
		ShowFirePoints ();
		ResetColor ();
	}

	// 地图的底色
	public void SetCameraColor(Color c){
		cameraColor = c;
		ResetColor ();
	}

	/**
	 * 天气变了：下雨时提示，人在外面还会说话
	 **/
	public void TellChangeWeather(){
		ResetColor ();
		if (WeatherManager.instance.level > 2) {
			LookImageManager.instance.ShowLookImage (ImageMsg.WeatherRain);
			if (IfPeopleOut ()) {
				DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.OutWhenRain);
			}
		}
	}

	/**
	 * 快进到白天（营地里不能睡觉时的快进按钮）：火堆、火把和体能照样消耗跳过的时间
	 **/
	public void FastPlayToDay(){
		if (currentType == 0 || HealthManager.instance.isDie) {
			return;
		}
		// From dusk with 20 s left, 20 + 240 = 260 seconds are handed to fires, torch and health
		// before the clock jumps.
		float passTime = currentTime;
		for (int i = currentType + 1; i < typeTimes.Length; i++) {
			passTime += typeTimes[i];
		}
		FireManager.instance.FastPlayFire (passTime);
		ToolManager.instance.FastPlayHuoba (passTime);
		HealthManager.instance.PassTime (passTime);
		// Setting the last part with 0 left makes NextType wrap to day with a full day length and
		// run NewDay.
		currentType = typeTimes.Length - 1;
		currentTime = 0;
		NextType ();
	}

	public void BuildFirePoint(Transform target, string tag){
		BuildPoint (target, tag, 2.5f);
	}

	public void ChangeFireScale(string tag, float scale){
		if (firePoints.ContainsKey (tag)) {
			firePoints[tag].transform.localScale = new Vector3 (scale, scale, scale);
		}
	}

	public void RemoveFirePoint(string tag){
		if (firePoints.ContainsKey (tag)) {
			Destroy (firePoints[tag]);
			firePoints.Remove (tag);
		}
	}

	public void BuildPeopleFirePoint(Transform target, string tag, bool big){
		BuildPoint (target, tag, big ? bigHuobaScale : litHuobaScale);
	}

	public void ChangePeopleFireScale(string tag, bool big){
		ChangeFireScale (tag, big ? bigHuobaScale : litHuobaScale);
	}

	public void RemovePeopleFirePoint(string tag){
		RemoveFirePoint (tag);
	}

	private void BuildPoint(Transform target, string tag, float scale){
		// A tag built again reuses its existing object and only moves and rescales it.
		if (!firePoints.ContainsKey (tag)) {
			firePoints.Add (tag, PrefabUtil.ProducePrefab (nightPointPath));
		}
		NightPoint point = firePoints[tag].GetComponent<NightPoint> ();
		point.target = target;
		point.SetRightPosition ();
		ChangeFireScale (tag, scale);
		firePoints[tag].SetActive (currentType > 0);
	}

	/**
	 * 进入下一个时段，夜晚过去就是新的一天
	 **/
	private void NextType(){
		currentType++;
		if (currentType >= typeTimes.Length) {
			currentType = 0;
		}
		currentTime += typeTimes[currentType];
		ShowFirePoints ();
		if (currentType == 0) {
			NewDay ();
		} else if (IfNight () && IfPeopleOut ()) {
			DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.OutWhenNight);
		}
	}

	/**
	 * 每天清晨：天数加一，刷新地图数据，提交排行，叫醒睡觉的人，按设置自动保存
	 **/
	private void NewDay(){
		HealthManager.instance.AddOneDay ();
		PlaceManager.instance.FlushDataOneDayStart ();
		RankingUtil.SubmitRankingData (GameData.gameLevel, HealthManager.instance.dayNum);
		if (PeoplePlayer.instance.ifSleeping ()) {
			HealthManager.instance.WakeUp ();
		}
		if (PrefsUtil.GetAutoSaveOverNight () > 0) {
			ExitManager.instance.AutoSaveGame (7f);
		}
	}

	// 光点只在黄昏和夜晚亮
	private void ShowFirePoints(){
		foreach (KeyValuePair<string, GameObject> pair in firePoints) {
			pair.Value.SetActive (currentType > 0);
		}
	}

	// 不在营地也不在火堆旁
	private bool IfPeopleOut(){
		return PeoplePlayer.instance.lastMyYingdi == null && PeoplePlayer.instance.lastMyFire == null;
	}

	/**
	 * 黄昏慢慢变暗，夜晚最暗，下雨更暗
	 **/
	private void ResetColor(){
		float dark = 0f;
		if (currentType == 1) {
			// Dusk darkens linearly: 30 s left of 60 gives 0.7 × 0.5 = 0.35. Each weather level
			// above 1 adds rainAlpha, and the background keeps 1 − dark of the map colour.
			dark = nightAlpha * (1f - currentTime / typeTimes[1]);
		} else if (currentType == 2) {
			dark = nightAlpha;
		}
		dark += (WeatherManager.instance.level - 1f) * rainAlpha;
		nightMask.color = new Color (0f, 0f, 0f, dark);
		backGround.color = new Color (cameraColor.r * (1f - dark), cameraColor.g * (1f - dark), cameraColor.b * (1f - dark), cameraColor.a);
	}
}
