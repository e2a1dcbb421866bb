/*
 * Tracks the progress number of each hidden task in the current level. It loads that progress from
 * the database in Awake and saves a locked copy from the save thread. Start, and Update once a
 * second, pass tasks through ShowTaskStatus. That method ignores tasks at 0 or already finished,
 * turns completed ones into finish icons, and otherwise creates or retitles a small list item.
 * SetTaskToEnd writes progress and refreshes at once, except when a listed task reaches its end,
 * which the periodic check handles. It also checks whether player-placed stones mark all four
 * points of the secret water.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 隐藏任务：每个任务的进度（end），界面上的小任务和完成图标，任务详情面板，神秘水源的标记石。
/// A task shows a small item once its end is above 0, and turns into a finish icon once its end
/// reaches HideTaskContants.hideTaskEnd.
/// </summary>
public class HideTaskManager : MonoBehaviour {

	public static HideTaskManager instance;

	public Transform smallItemParent, finishIconParent;
	public GameObject bigBoard;
	public Text bigBoardTitle, bigBoardContent;
	public Image bigBoardIcon;
	// 标记石距离水坑四个点多近才算标记上
	public float signDistance = 1.5f;

	// 神秘水源：标记石（只在本次游戏中有效）和水坑
	public Dictionary<string, HideTaskWaterSignStoneWupi> waterSignStones = new Dictionary<string, HideTaskWaterSignStoneWupi> ();
	public HideTaskWaterWupi waterSignPoint;

	// Read by the save thread, so writes and the save copy are locked.
	private Dictionary<HideTask, int> hideTasks = new Dictionary<HideTask, int> ();
	private Dictionary<HideTask, HideTaskSmallItem> smallItems = new Dictionary<HideTask, HideTaskSmallItem> ();
	private List<HideTask> finishTasks = new List<HideTask> ();
	private string smallItemPrefab = "Prefab/UI/HideTaskSmallItem";
	private string finishIconPrefab = "Prefab/UI/FinishHideTaskIcon";
	/// <summary>
	/// Counts down to the next status pass and is reset to 1 second each time.
	/// </summary>
	private float checkTime = 1f;

	/**
	 * 读取本关隐藏任务，其他物体的Start会用到
	 **/
	void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
		HideTask[] levelTasks = null;
		// For a level without an entry, null is passed to ListMyHideTasks.
		if (Constants.sceneHideTaskMap.ContainsKey (GameData.gameLevel)) {
			levelTasks = Constants.sceneHideTaskMap [GameData.gameLevel];
		}
		hideTasks = SqliteUtil.ListMyHideTasks (levelTasks);
	}

	void Start ()
	{
		List<HideTask> keys = new List<HideTask> (hideTasks.Keys);
		for (int i = 0; i < keys.Count; i++) {
			// isReload is true, so tasks already finished at load get their icon without the
			// finish tip.
			ShowTaskStatus (keys [i], true);
		}
	}

	/**
	 * 每秒检测一次小任务的标题和是否完成
	 **/
	void Update ()
	{
		checkTime -= Time.deltaTime;
		if (checkTime <= 0) {
			checkTime = 1f;
			// A copy, because finishing a task removes it from smallItems during the loop.
			List<HideTask> keys = new List<HideTask> (smallItems.Keys);
			for (int i = 0; i < keys.Count; i++) {
				ShowTaskStatus (keys [i], false);
			}
		}
	}

	public int GetTaskEnd (HideTask task)
	{
		int end = 0;
		// Tasks not in the dictionary read as 0, which ShowTaskStatus treats as not started.
		hideTasks.TryGetValue (task, out end);
		return end;
	}

	public void SetTaskToEnd (HideTask task, int end)
	{
		lock (hideTasks) {
			hideTasks [task] = end;
		}
		// A listed task that reaches its end is finished by the once-a-second check, after what its caller shows.
		if (!smallItems.ContainsKey (task) || end < HideTaskContants.hideTaskEnd [task]) {
			ShowTaskStatus (task, false);
		}
	}

	/**
	 * 设置任务进度，并提示玩家看这个任务
	 **/
	public void SetTaskToEndWithPoint (HideTask task, int end)
	{
		SetTaskToEnd (task, end);
		// The pointer tip shows only for a task that is still in progress and already has a list
		// item.
		if (smallItems.ContainsKey (task) && end < HideTaskContants.hideTaskEnd [task]) {
			smallItems [task].ShowPointTip ();
		}
	}

	/**
	 * 刷新一个任务的显示 isReload：读档时恢复，完成时不提示
	 * An end beyond the configured end (a sea star after the fifth, the pangolin's stage 3) also
	 * counts as finished.
	 **/
	private void ShowTaskStatus (HideTask task, bool isReload)
	{
		int end = GetTaskEnd (task);
		// finishTasks stops a second finish icon from being created.
		if (end <= 0 || finishTasks.Contains (task)) {
			return;
		}
		// If a task's configured end is 5, progress 5 or 6 finishes it, while 3 only retitles its
		// list item.
		if (end >= HideTaskContants.hideTaskEnd [task]) {
			SetFinishHideTask (task, isReload);
			return;
		}
		if (!smallItems.ContainsKey (task)) {
			// The first progress above 0 creates the item under smallItemParent at unit scale.
			GameObject pf = PrefabUtil.ProducePrefab (smallItemPrefab);
			pf.transform.SetParent (smallItemParent);
			pf.transform.localScale = new Vector3 (1, 1, 1);
			HideTaskSmallItem item = pf.GetComponent<HideTaskSmallItem> ();
			item.SetActive (task);
			smallItems.Add (task, item);
		}
		smallItems [task].SetTitle (task, end);
	}

	/**
	 * 任务完成：隐藏小任务，添加完成图标 isReload：读档恢复时不显示完成提示
	 **/
	public void SetFinishHideTask (HideTask task, bool isReload)
	{
		if (finishTasks.Contains (task)) {
			return;
		}
		finishTasks.Add (task);
		// A task finished straight from load never had a list item, so there may be nothing to
		// hide.
		if (smallItems.ContainsKey (task)) {
			smallItems [task].SetHidden ();
			smallItems.Remove (task);
		}
		GameObject pf = PrefabUtil.ProducePrefab (finishIconPrefab);
		pf.transform.SetParent (finishIconParent);
		pf.transform.localScale = new Vector3 (1, 1, 1);
		FinishHideTaskIcon icon = pf.GetComponent<FinishHideTaskIcon> ();
		icon.SetIcon (HideTaskUtil.GetTaskIconSprite (task), task);
		if (!isReload) {
			icon.ShowHideTaskFinishTip ();
		}
	}

	/**
	 * 打开任务详情
	 **/
	public void ShowBigBoard (HideTask task, int end)
	{
		bigBoardTitle.text = HideTaskUtil.GetTaskNameMenuTitle (task);
		bigBoardContent.text = HideTaskUtil.GetTaskNameContent (task, end);
		bigBoardIcon.sprite = HideTaskUtil.GetTaskIconSprite (task);
		bigBoard.SetActive (true);
	}

	public void CloseBigBoard ()
	{
		bigBoard.SetActive (false);
	}

	/**
	 * 检查标记石是否标记了水坑的四个点，每个点要有一块不同的石头
	 * Once SecretWater is 2 or more this only lights the signs again (BeShow hides them).
	 **/
	public void CheckTheWaterSignStatus ()
	{
		if (waterSignPoint == null) {
			return;
		}
		List<HideTaskWaterSignStoneWupi> signStones = new List<HideTaskWaterSignStoneWupi> ();
		// Each point claims the first unused stone within signDistance, so one stone cannot mark
		// two points.
		for (int i = 0; i < waterSignPoint.fourPoints.Length; i++) {
			Vector3 point = waterSignPoint.fourPoints [i].position;
			foreach (HideTaskWaterSignStoneWupi stone in waterSignStones.Values) {
				Vector3 pos = stone.transform.position;
				// Height is ignored: the stone's x and z are compared at the point's y, so a stone
				// 1.2 units away horizontally counts at any height.
				if (!signStones.Contains (stone) && Vector3.Distance (new Vector3 (pos.x, point.y, pos.z), point) < signDistance) {
					signStones.Add (stone);
					break;
				}
			}
		}
		// If any point is left without a stone, both the signs and the task stay untouched.
		if (signStones.Count < waterSignPoint.fourPoints.Length) {
			return;
		}
		for (int i = 0; i < signStones.Count; i++) {
			signStones [i].SetSignEnable ();
		}
		if (GetTaskEnd (HideTask.SecretWater) < 2) {
			waterSignPoint.FinishTheTask ();
		}
	}

	/**
	 * 存储隐藏任务（在存档线程中执行）
	 **/
	public void SaveHideTasks ()
	{
		Dictionary<HideTask, int> saveTasks;
		lock (hideTasks) {
			// The copy is taken under the lock, so the database write runs outside it.
			saveTasks = new Dictionary<HideTask, int> (hideTasks);
		}
		SqliteUtil.SaveMyHideTasks (saveTasks);
	}
}
