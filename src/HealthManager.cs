/*
 * Keeps the player's food, water, stamina and health plus the day count, drains and refills them
 * over time, and drives the bars, the floating change numbers, the warnings and the death panel.
 * Each frame, Update first drips in any pending meal amounts and adds river drinking. It then
 * applies the time-based costs, which run faster while sleeping, and finally redraws the bars and
 * checks status. Other systems change the stats through CostTineng, AddShiwuEnery and PassTime,
 * and DayManager calls AddOneDay at dawn. Stat changes during play go through SetNum, which clamps
 * to 0..maxNums. Once isDie is set, Update, CostTineng, AddShiwuEnery and CheckPeopleStatus do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The player's four stats, by kind: 0 food, 1 water, 2 stamina, 3 health (TinengChange order), and
/// the day count. Defaults live in the field initialisers, so a late Start can never overwrite what
/// PlaceManager.Start restored.
/// </summary>
public class HealthManager : MonoBehaviour {

	public static HealthManager instance;

	public float myShiwuNum = 80f;
	public float myWaterNum = 80f;
	// 1600是走路速度的基准值
	public float myTiliNum = 1600f;
	public float myHealthNum = 100f;
	// 上限，下标同体能种类；体力2400时走路最快
	public float[] maxNums = new float[] { 100f, 100f, 2400f, 100f };
	// 存档线程也读取天数，所以只能是普通字段
	public int dayNum = 1;

	// 每秒消耗的食物和水分，饿了或渴了每秒各损失的健康
	public float shiwuCutSpeed = 0.1f;
	public float waterCutSpeed = 0.12f;
	public float healthCutSpeed = 0.2f;
	// 睡觉每秒恢复的体力，在河里每秒喝到的水
	public float tiliSleepSpeed = 10f;
	public float drinkSpeed = 10f;
	// 体力低于它才睡得着
	public float sleepTili = 1600f;
	// 低于上限的这个比例就是危险值
	public float dangerRate = 0.2f;
	// 最近三天缺一类食物损失的健康
	public float lackFoodHealth = 5f;

	// 四个体能条和它们的飘字，下标同体能种类
	public TiliNumShow[] tinengShows;
	public TinengChangeItem[] tinengChanges;
	public Text dayText;
	// 死亡面板
	public GameObject dieObj;
	public Text dieText;
	public Text dieDayText;
	public LangTextCls[] langTexts;

	public bool isDie;
	private Color dangerColor = new Color(1f, 0.2f, 0.2f, 1f);
	/// <summary>
	/// Each bar's own colour, captured in Awake so CheckPeopleStatus can restore it once a stat
	/// leaves danger.
	/// </summary>
	private Color[] barColors = new Color[4];
	/// <summary>
	/// Last known danger, hunger and thirst states, so each warning fires only when its state
	/// changes from false to true.
	/// </summary>
	private bool[] inDangers = new bool[4];
	private bool inHungry;
	private bool inThirsty;
	private int showDay;
	// 吃东西时在吃的时间内慢慢加上的量和速度
	private float[] addLefts = new float[4];
	/// <summary>
	/// Units per second for the pending amount of each kind, recomputed whenever more is added.
	/// </summary>
	private float[] addSpeeds = new float[4];

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		for (int i = 0; i < tinengShows.Length; i++) {
			// Read before any danger colouring is applied, so it holds the bar's normal colour.
			barColors[i] = tinengShows[i].rectImage.color;
		}
		// Also sets showDay, so Update does not redraw the day text again until dayNum changes.
		ShowDayNum ();
	}

	void Update () {
		if (isDie) {
			return;
		}
		float dt = Time.deltaTime;
		// 吃下的东西慢慢加上
		for (int i = 0; i < addLefts.Length; i++) {
			if (addLefts[i] > 0) {
				float add = addSpeeds[i] * dt;
				// Capped at the remainder so the total added equals the meal. For example, 30 food
				// over 3 s adds 10 per second, and the last frame takes only what is left.
				if (add > addLefts[i]) {
					add = addLefts[i];
				}
				addLefts[i] -= add;
				SetNum (i, GetNum (i) + add);
			}
		}
		// 在河里喝水，喝饱了就停下
		if (PeoplePlayer.instance.ifDrinking () && PeoplePlayer.instance.willDoneAction == 0 && PeoplePlayer.instance.intoWater) {
			SetNum (1, myWaterNum + drinkSpeed * dt);
			if (myWaterNum >= maxNums[1]) {
				// Stops drinking once water is full; SetNum's clamp keeps the value at the
				// maximum.
				PeoplePlayer.instance.ToIdle ();
			}
		}
		// 新手关不消耗
		if (GameData.gameLevel > 0) {
			// 睡觉时时间过得快，体力在恢复
			bool sleeping = PeoplePlayer.instance.ifSleeping ();
			if (sleeping) {
				// Scaling dt makes one sleeping frame charge and restore dt × sleepSpeed seconds'
				// worth of food, water, hunger damage and stamina alike.
				dt *= DayManager.instance.sleepSpeed;
			}
			CostByTime (dt);
			if (sleeping) {
				SetNum (2, myTiliNum + tiliSleepSpeed * dt);
				// 白天睡饱了就醒，晚上睡到天亮
				if (myTiliNum >= maxNums[2] && DayManager.instance.currentType == 0) {
					WakeUp ();
				}
			}
		}
		ShowTinengNums ();
		CheckPeopleStatus ();
		// 新手关由TrainManager直接加天数
		if (showDay != dayNum) {
			ShowDayNum ();
		}
	}

	/**
	 * 消耗体能，kind 0食物 1水分 2体力 3健康，num为负数就是增加
	 * waitReCount 为true时由调用者最后调用ReCountTili
	 **/
	public void CostTineng(int kind, float num, bool waitReCount = false){
		if (isDie) {
			return;
		}
		// A negative num raises the stat. SetNum clamps either way, so a cost of 30 on 20 food
		// leaves 0.
		SetNum (kind, GetNum (kind) - num);
		// The floating text shows the requested change, not the clamped one.
		ShowChange (kind, -num);
		// Callers making several changes pass true and then redraw and recheck status once
		// themselves.
		if (!waitReCount) {
			ReCountTili ();
		}
	}

	/**
	 * 刷新体能条、走路速度和人物状态
	 **/
	public void ReCountTili(){
		ShowTinengNums ();
		PeoplePlayer.instance.ResetSpeed ();
		CheckPeopleStatus ();
	}

	/**
	 * 要加的食物或者水分还放得下才能吃（食物和水分每帧都在减少，所以不能只比较是否已满）
	 **/
	public bool CanEat(float shiwu, float water){
		// Pending drip counts as already eaten. With 70 food, 10 still dripping and a max of 100,
		// a meal of 20 fits but 25 does not. Either kind fitting is enough to allow eating.
		if (shiwu > 0 && myShiwuNum + addLefts[0] + shiwu <= maxNums[0]) {
			return true;
		}
		if (water > 0 && myWaterNum + addLefts[1] + water <= maxNums[1]) {
			return true;
		}
		return false;
	}

	/**
	 * 吃喝的收获，在time秒内加完，0为马上加上
	 **/
	public void AddShiwuEnery(float shiwu, float water, float health, float time){
		if (isDie) {
			return;
		}
		// Stamina is not changed by eating, and AddByTime skips non-positive amounts.
		AddByTime (0, shiwu, time);
		AddByTime (1, water, time);
		AddByTime (3, health, time);
	}

	/**
	 * 检查人物状态：危险色、饥饿、口渴的提示，健康为0就死亡；进入某状态时只提示一次
	 **/
	public void CheckPeopleStatus(){
		if (isDie) {
			return;
		}
		for (int i = 0; i < tinengShows.Length; i++) {
			// With dangerRate 0.2, this means below 20 food, water or health, or below 480
			// stamina.
			bool danger = GetNum (i) < maxNums[i] * dangerRate;
			tinengShows[i].rectImage.color = danger ? dangerColor : barColors[i];
			if (danger && !inDangers[i]) {
				if (i == 2) {
					DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.InLowPower);
				} else if (i == 3) {
					DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.InLowHealthy);
				} else {
					DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.TinengDanger);
				}
			}
			inDangers[i] = danger;
		}
		bool hungry = myShiwuNum <= 0;
		if (hungry && !inHungry) {
			DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.InHungry);
			LookImageManager.instance.ShowLookImage (ImageMsg.LoseShiwu);
		}
		inHungry = hungry;
		bool thirsty = myWaterNum <= 0;
		if (thirsty && !inThirsty) {
			DeyeTalkManager.instance.DeyeTalk (DeyeTalkType.InThirsty);
			LookImageManager.instance.ShowLookImage (ImageMsg.LoseWater);
		}
		inThirsty = thirsty;
		// Die sets isDie, so later calls to this method return at once.
		if (myHealthNum <= 0) {
			Die ();
		}
	}

	// 在河里喝水，水分满了就不能喝
	public bool CanDrink(){
		return myWaterNum < maxNums[1];
	}

	// 体力太多不能睡觉
	public bool CanSleep(){
		// With the defaults, stamina must be below 1600 out of 2400.
		return myTiliNum < sleepTili;
	}

	/**
	 * 读取存档：食物，水分，体力，健康
	 **/
	public void ReloadSaveData(float shiwu, float water, float tili, float health){
		// Stored values are taken as they are, without SetNum's clamp. Only the bars are redrawn
		// here; warnings and death are checked by the next Update.
		myShiwuNum = shiwu;
		myWaterNum = water;
		myTiliNum = tili;
		myHealthNum = health;
		ShowTinengNums ();
	}

	public void ReloadDayData(int day){
		dayNum = day;
		ShowDayNum ();
	}

	/**
	 * 新的一天（DayManager天亮时调用）
	 **/
	public void AddOneDay(){
		dayNum++;
		ShowDayNum ();
		// Runs after the increment, so the food window is measured from the new day.
		CheckFoodHistory ();
	}

	/**
	 * 快进跳过的时间照样消耗食物和水分
	 **/
	public void PassTime(float time){
		// Unlike Update, this skips the tutorial check and sleep scaling; the given seconds are
		// charged as awake time.
		CostByTime (time);
		ReCountTili ();
	}

	// 醒来
	public void WakeUp(){
		PeoplePlayer.instance.ToIdle ();
		ReCountTili ();
	}

	/**
	 * 死亡面板的按钮：重新加载存档
	 **/
	public void ReloadGame(){
		GameData.toGamePlay = true;
		SceneManager.LoadScene ("Loading");
	}

	/**
	 * 死亡面板的按钮：放弃本关的进度，回到选关
	 **/
	public void GiveUpGame(){
		// Removes this level's stored progress from both the database and prefs before loading.
		SqliteUtil.DeleteLevelData (GameData.gameLevel);
		PrefsUtil.ResetLevelData (GameData.gameLevel);
		GameData.toGamePlay = false;
		SceneManager.LoadScene ("Loading");
	}

	private void CostByTime(float time){
		// Food and water drop first, so hunger and thirst damage start in the same call that
		// empties them.
		SetNum (0, myShiwuNum - shiwuCutSpeed * time);
		SetNum (1, myWaterNum - waterCutSpeed * time);
		// Hunger and thirst each cost health separately: with both at 0 and the defaults, health
		// falls 0.4 per second.
		if (myShiwuNum <= 0) {
			SetNum (3, myHealthNum - healthCutSpeed * time);
		}
		if (myWaterNum <= 0) {
			SetNum (3, myHealthNum - healthCutSpeed * time);
		}
	}

	private void AddByTime(int kind, float num, float time){
		if (num <= 0) {
			return;
		}
		ShowChange (kind, num);
		if (time > 0) {
			// More food added while a drip is pending is merged. For example, 20 left plus 30 new
			// over 5 s gives 10 per second.
			addLefts[kind] += num;
			addSpeeds[kind] = addLefts[kind] / time;
		} else {
			SetNum (kind, GetNum (kind) + num);
		}
	}

	/**
	 * 最近三天没吃到某一类食物：提示并损失健康
	 **/
	private void CheckFoodHistory(){
		if (dayNum <= 3) {
			return;
		}
		// Totals for meat, fruit and co3, in that order, matching msgs below.
		float[] eats = new float[3];
		// 已存档的天数，加上还没存档的
		List<PlaceFood> foods = SqliteUtil.ListMyFoodHistory (GameData.gameLevel, dayNum - 4, dayNum);
		for (int i = 0; i < foods.Count; i++) {
			eats[0] += foods[i].meatFoodValue;
			eats[1] += foods[i].fruitFoodValue;
			eats[2] += foods[i].co3FoodValue;
		}
		foreach (KeyValuePair<int, PlaceFood> pair in PlaceManager.instance.foodHistory) {
			// In-memory days strictly between dayNum - 4 and dayNum; on day 5 that means days 2, 3
			// and 4.
			if (pair.Key > dayNum - 4 && pair.Key < dayNum) {
				eats[0] += pair.Value.meatFoodValue;
				eats[1] += pair.Value.fruitFoodValue;
				eats[2] += pair.Value.co3FoodValue;
			}
		}
		ImageMsg[] msgs = new ImageMsg[] { ImageMsg.NeedFoodMeat, ImageMsg.NeedFoodFruit, ImageMsg.NeedFoodCo3 };
		bool showed = false;
		for (int i = 0; i < eats.Length; i++) {
			// Each missing kind costs lackFoodHealth, so missing all three costs 15 with the
			// defaults. Only the first missing kind's icon shows. Each cost rechecks status and
			// can end in death.
			if (eats[i] <= 0) {
				if (!showed) {
					LookImageManager.instance.ShowLookImage (msgs[i]);
					showed = true;
				}
				CostTineng (3, lackFoodHealth);
			}
		}
	}

	private void Die(){
		isDie = true;
		LangKey reason = LangKey.IAmDieBySick;
		// Hunger wins over thirst when both are empty; otherwise the death is reported as
		// sickness.
		if (myShiwuNum <= 0) {
			reason = LangKey.IAmDieByHungry;
		} else if (myWaterNum <= 0) {
			reason = LangKey.IAmDieByThirsty;
		}
		// 像对话时一样锁住人物，受伤恢复等也解不开
		PeoplePlayer.instance.ToIdle ();
		PeoplePlayer.instance.isTalking = true;
		dieText.text = LangUtil.GetValue (reason);
		// English puts spaces around the day number; other languages join the parts directly.
		if (Language.English.Equals (GameData.lang)) {
			dieDayText.text = LangUtil.GetValue (LangKey.TotalSurviceDayTip1) + " " + dayNum + " " + LangUtil.GetValue (LangKey.TotalSurviceDayTip2);
		} else {
			dieDayText.text = LangUtil.GetValue (LangKey.TotalSurviceDayTip1) + dayNum + LangUtil.GetValue (LangKey.TotalSurviceDayTip2);
		}
		for (int i = 0; i < langTexts.Length; i++) {
			// The panel's fixed labels are refreshed in the current language before it is shown.
			langTexts[i].text.text = LangUtil.GetValue (langTexts[i].langKey);
		}
		dieObj.SetActive (true);
	}

	private void ShowTinengNums(){
		for (int i = 0; i < tinengShows.Length; i++) {
			tinengShows[i].ShowTinengNum (GetNum (i), maxNums[i]);
		}
	}

	private void ShowDayNum(){
		showDay = dayNum;
		dayText.text = LangUtil.GetValue (LangKey.TheNumDay) + " " + dayNum;
	}

	// 体能条上飘起 +N / -N
	private void ShowChange(int kind, float num){
		// Changes smaller than 1, such as a 0.5 cost, show no floating text.
		if (Mathf.Abs (num) >= 1f) {
			tinengChanges[kind].SetEnable (BuildUtil.GetTinengSprite (kind), num, tinengShows[kind].rect.position);
		}
	}

	private float GetNum(int kind){
		if (kind == 0) {
			return myShiwuNum;
		} else if (kind == 1) {
			return myWaterNum;
		} else if (kind == 2) {
			return myTiliNum;
		}
		// Any kind other than 0 to 2 reads health, matching SetNum's final branch.
		return myHealthNum;
	}

	// 限制在0到上限之间
	private void SetNum(int kind, float num){
		if (num < 0) {
			num = 0;
		} else if (num > maxNums[kind]) {
			num = maxNums[kind];
		}
		if (kind == 0) {
			myShiwuNum = num;
		} else if (kind == 1) {
			myWaterNum = num;
		} else if (kind == 2) {
			myTiliNum = num;
		} else {
			myHealthNum = num;
		}
	}
}
