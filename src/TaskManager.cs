using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡任务：任务列表、任务面板（TaskBigItem）和界面上的小任务（TaskSmallItem）。
/// Slot i of the list is shown by bigItems[i] and smallItems[i]. Finished tasks wait for the save,
/// which stores them, pays their gold radish and frees their slot; an empty slot gets a new task
/// each time the task timer runs out.
/// </summary>
public class TaskManager : MonoBehaviour {

	public static TaskManager instance;

	public GameObject taskBoard;
	public TaskBigItem[] bigItems;
	public TaskSmallItem[] smallItems;
	// 距离下一个任务的时间，只在有空位时显示
	public Text newTaskTimeText;
	// 空位补充新任务的间隔（秒）
	public float newTaskTime = 120f;
	public bool isOpen;

	private List<TaskParam> tasks = new List<TaskParam> ();
	private float taskTime;
	private bool init;

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
	}

	void Start ()
	{
		// Level 0 has no tasks.
		if (GameData.gameLevel > 0) {
			StartCoroutine (LazyLoadTasks ());
		}
	}

	/**
	 * 读取任务，等一帧让PlaceManager先恢复工具和天数
	 **/
	IEnumerator LazyLoadTasks ()
	{
		yield return null;
		tasks = SqliteUtil.ListMyTasks (GameData.gameLevel);
		taskTime = PrefsUtil.GetTaskTime (GameData.gameLevel);
		// A task time of 0 is never saved, so it marks the first visit: every slot gets a task.
		if (taskTime <= 0) {
			while (tasks.Count < bigItems.Length) {
				tasks.Add (TaskUtil.ProduceNewTask (tasks));
			}
			taskTime = newTaskTime;
		}
		init = true;
		ShowTasks ();
	}

	void Update ()
	{
		if (!init || tasks.Count >= bigItems.Length) {
			return;
		}
		taskTime -= Time.deltaTime;
		if (taskTime <= 0) {
			AddNewTask ();
		} else {
			int t = (int)taskTime + 1;
			newTaskTimeText.text = (t / 60) + ":" + (t % 60).ToString ("00");
		}
	}

	/**
	 * 空位补充一个新任务，并重新计时
	 **/
	public void AddNewTask ()
	{
		if (tasks.Count < bigItems.Length) {
			tasks.Add (TaskUtil.ProduceNewTask (tasks));
			ShowTask (tasks.Count - 1);
			smallItems [tasks.Count - 1].ShowPointTip ();
		}
		taskTime = newTaskTime;
	}

	/**
	 * 更换任务 id为任务的位置（TaskBigItem.ChangeTaskNow → LookAdTipManager看完广告后调用）
	 * The old task stays in the list while the new one is drawn, so the new one differs from it.
	 **/
	public void ChangeTask (int id)
	{
		if (id < tasks.Count && tasks [id].currentNum < tasks [id].totalNum) {
			tasks [id] = TaskUtil.ProduceNewTask (tasks);
			ShowTask (id);
			smallItems [id].ShowPointTip ();
		}
	}

	/**
	 * 刷新所有任务卡片
	 **/
	private void ShowTasks ()
	{
		for (int i = 0; i < bigItems.Length; i++) {
			ShowTask (i);
		}
	}

	/**
	 * 刷新一个位置的卡片
	 * Only the changed slot is redrawn elsewhere, since SetActive shows the reward rows again that a
	 * finished card has already paid and hidden.
	 **/
	private void ShowTask (int i)
	{
		if (i < tasks.Count) {
			TaskParam param = tasks [i];
			Sprite action = TaskUtil.GetActionIcons (param);
			Sprite wp = TaskUtil.GetWpingSprite (param);
			Sprite weather = TaskUtil.GetWeatherIcons (param);
			bigItems [i].SetActive (action, wp, weather, param, i);
			smallItems [i].SetActive (action, wp, weather, param, TaskUtil.GetIfBigWidth (param));
		} else {
			bigItems [i].SetHidden ();
			smallItems [i].SetHidden ();
		}
		newTaskTimeText.gameObject.SetActive (init && tasks.Count < bigItems.Length);
	}

	public void OpenTaskBoard ()
	{
		// Texts follow the current language.
		for (int i = 0; i < tasks.Count && i < bigItems.Length; i++) {
			bigItems [i].ResetTextValue (tasks [i]);
		}
		taskBoard.SetActive (true);
		isOpen = true;
	}

	public void CloseTaskBoard ()
	{
		taskBoard.SetActive (false);
		isOpen = false;
	}

	/**
	 * 保存任务：返回给存档线程的副本，已完成的任务发放金萝卜并移出列表
	 **/
	public List<TaskParam> SaveTasksAndChangeUI ()
	{
		List<TaskParam> saveTasks = new List<TaskParam> ();
		List<TaskParam> openTasks = new List<TaskParam> ();
		for (int i = 0; i < tasks.Count; i++) {
			saveTasks.Add (CopyTask (tasks [i]));
			if (tasks [i].currentNum < tasks [i].totalNum) {
				openTasks.Add (tasks [i]);
			} else {
				PrefsUtil.AddGoldLuoboNum (tasks [i].addGoldRadish);
			}
		}
		tasks = openTasks;
		if (init) {
			PrefsUtil.SetTaskTime ((int)taskTime + 1, GameData.gameLevel);
		}
		ShowTasks ();
		return saveTasks;
	}

	private TaskParam CopyTask (TaskParam p)
	{
		TaskParam x = new TaskParam ();
		x.weather = p.weather;
		x.taskType = p.taskType;
		x.wp = p.wp;
		x.bt = p.bt;
		x.currentNum = p.currentNum;
		x.totalNum = p.totalNum;
		x.diff = p.diff;
		x.addGoldRadish = p.addGoldRadish;
		x.addShiwu = p.addShiwu;
		x.addWater = p.addWater;
		x.addTili = p.addTili;
		x.addHealth = p.addHealth;
		x.level = p.level;
		x.finishTime = p.finishTime;
		return x;
	}

	/**
	 * 任务计数 ifWp：按物品区分；建造任务按建造物区分
	 * Only open tasks whose weather holds now (1 night, 2 rain) count. The count stops at the total,
	 * so the card pays its rewards once.
	 **/
	private void AddTaskNum (TaskType type, Wuping wp, BuildThing bt, bool ifWp, int num)
	{
		for (int i = 0; i < tasks.Count; i++) {
			TaskParam param = tasks [i];
			if (!type.Equals (param.taskType) || param.currentNum >= param.totalNum) {
				continue;
			}
			if (TaskType.BuildSomeThing.Equals (type)) {
				if (!bt.Equals (param.bt)) {
					continue;
				}
			} else if (ifWp && !wp.Equals (param.wp)) {
				continue;
			}
			if (param.weather == 1 && !DayManager.instance.IfNight ()) {
				continue;
			}
			if (param.weather == 2 && WeatherManager.instance.level <= 1) {
				continue;
			}
			param.currentNum += num;
			if (param.currentNum > param.totalNum) {
				param.currentNum = param.totalNum;
			}
			bigItems [i].SetNum (param);
			smallItems [i].SetNum (param);
			if (param.currentNum >= param.totalNum) {
				smallItems [i].ShowPointTip ();
			}
		}
	}

	public void CheckGetSomeThing (Wuping wp, int num)
	{
		AddTaskNum (TaskType.GetSomeThing, wp, 0, true, num);
	}

	public void CheckEatSomeThing (Wuping wp, int num)
	{
		AddTaskNum (TaskType.EatSomeThing, wp, 0, true, num);
	}

	public void CheckBuildSomeThing (BuildThing bt, int num)
	{
		AddTaskNum (TaskType.BuildSomeThing, 0, bt, false, num);
	}

	public void CheckCookSomeThing (Wuping wp, int num)
	{
		AddTaskNum (TaskType.CookSomeThing, wp, 0, true, num);
	}

	public void CheckFightSomeThing (Wuping wp, int num)
	{
		AddTaskNum (TaskType.FightSomething, wp, 0, true, num);
	}

	public void CheckCatchThingByStone (Wuping wp, int num)
	{
		AddTaskNum (TaskType.CatchThingByStone, wp, 0, true, num);
	}

	public void CheckCatchThingByZhucha (Wuping wp, int num)
	{
		AddTaskNum (TaskType.CatchThingByZhucha, wp, 0, true, num);
	}

	public void CheckCatchThingByGong (Wuping wp, int num)
	{
		AddTaskNum (TaskType.CatchThingByGong, wp, 0, true, num);
	}

	public void CheckCatchThingByTrap (Wuping wp, int num)
	{
		AddTaskNum (TaskType.CatchThingByTrap, wp, 0, true, num);
	}

	public void CheckSlideFloorWood (int num)
	{
		AddTaskNum (TaskType.SlideFloorWood, 0, 0, false, num);
	}

	public void CheckSlideFloorStone (int num)
	{
		AddTaskNum (TaskType.SlideFloorStone, 0, 0, false, num);
	}

	public void CheckDrinkWaterInRiver (int val)
	{
		AddTaskNum (TaskType.DrinkWaterInRiver, 0, 0, false, val);
	}

	public void CheckDrinkWaterInBox (int val)
	{
		AddTaskNum (TaskType.DrinkWaterInBox, 0, 0, false, val);
	}

	public void CheckEatFruit (int num)
	{
		AddTaskNum (TaskType.EatFruit, 0, 0, false, num);
	}

	public void CheckEatMeat (int num)
	{
		AddTaskNum (TaskType.EatMeat, 0, 0, false, num);
	}

	public void CheckEatCo3 (int num)
	{
		AddTaskNum (TaskType.EatCo3, 0, 0, false, num);
	}

	public void CheckAddFireWood (int num)
	{
		AddTaskNum (TaskType.AddFireWood, 0, 0, false, num);
	}

	public void CheckTrustShiwu (int val)
	{
		AddTaskNum (TaskType.TrustShiwu, 0, 0, false, val);
	}

	public void CheckTrustWater (int val)
	{
		AddTaskNum (TaskType.TrustWater, 0, 0, false, val);
	}

	public void CheckTrustTili (int val)
	{
		AddTaskNum (TaskType.TrustTili, 0, 0, false, val);
	}

	public void CheckTrustHealth (int val)
	{
		AddTaskNum (TaskType.TrustHealth, 0, 0, false, val);
	}
}
