/*
 * Runs the tutorial as a step counter. StartStep prepares whatever step trainStart names, and
 * FinishTheTask clears that step's markers and hints before moving on. For steps listed in
 * stepWupings, every active item in caijiWupis or floorWupis whose Wuping matches gets a copy of
 * trainPoint. That copy is tracked in trainPoints until the item removes it or the step ends.
 * TrainTaskManager owns the panel text and counting icons that StartStep turns on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// 训练场（第0关）的新手引导。trainStart 是当前步骤，由各物品在完成动作时调用 FinishTheTask 推进；
/// 第6、8、18步没有别的脚本通知，在 Update 里检查。第21步完成后记录训练完成并回到选关。
/// </summary>
public class TrainManager : MonoBehaviour {

	public static TrainManager instance;
	public int trainStart = 0;
	/// <summary>
	/// FinishTheTask compares against this after incrementing, so step 21 is the last one shown;
	/// moving past it reaches 22 and starts EndTrain instead of StartStep.
	/// </summary>
	private int lastStep = 21;

	// 教学指示点的模板，复制到要操作的物品上
	public GameObject trainPoint;
	// 训练场里可采集的物品和可搬动的物品
	public BaseCaijiWupi[] caijiWupis;
	public BaseFloorWupi[] floorWupis;
	// 倒下的树要放到的位置
	public Transform treeRightPos;
	/// <summary>
	/// Strict bound in world units: a tree dropped 2.9 units from treeRightPos passes, and one
	/// dropped exactly 3 units away does not.
	/// </summary>
	private float rightPosDistance = 3f;

	// 界面提示的目标：摇杆、石头工具按钮、背包按钮
	public RectTransform moveRect;
	public RectTransform stoneRect;
	public RectTransform packageRect;

	// 指示点，key 是物品 transform 的 hash
	private Dictionary<int, GameObject> trainPoints = new Dictionary<int, GameObject>();

	// 每一步要拿到的物品（指示点、数量图标）
	private Dictionary<int, Wuping> stepWupings = new Dictionary<int, Wuping>() {
		{ 1, Wuping.BigLeaf },
		{ 2, Wuping.Tengtiao },
		{ 3, Wuping.FloorTree },
		{ 8, Wuping.FrogObject },
		{ 10, Wuping.HardLittleWood },
		{ 11, Wuping.FireGrass },
		{ 12, Wuping.Shuzhi },
		{ 13, Wuping.FireWood },
		{ 15, Wuping.FrogMeatCanEat },
		{ 17, Wuping.SmallWaterTrap }
	};

	// 第6步在草棚里躲雨的时间
	private float shelterTime;
	private float sleepTime = 5f;

	private string[] rainWords = new string[] { "下雨了，快到草棚里躲雨！", "下雨了，快到草棚裡躲雨！", "It's raining! Get into the shelter!" };
	private string[] wrongPosWords = new string[] { "不是这里，要放到指示的位置。", "不是這裡，要放到指示的位置。", "Not here. Put it at the marked spot." };
	private string[] wakeWords = new string[] { "睡得真好！", "睡得真好！", "What a good sleep!" };
	private string[] finishWords = new string[] { "训练完成，去真正的荒野吧！", "訓練完成，去真正的荒野吧！", "Training done. Off to the real wild!" };

	/// <summary>
	/// The first TrainManager to wake keeps the static instance; later ones leave it unchanged.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
		}
	}

	void Start() {
		// 训练场开局带一把石刀，第15步处理青蛙要用
		ToolDefaultManager.instance.SetKnifeEnable();
		// The field starts at 0, so it must be raised to 1 before StartStep, because ShowTask
		// reads taskTexts[step - 1].
		trainStart = 1;
		StartStep();
	}

	/**
	 * 没有别的脚本通知的步骤：6 躲雨，8 抓到青蛙，18 拿到火把
	 **/
	void Update() {
		if (trainStart == 6) {
			if (PeoplePlayer.instance.lastMyYingdi != null) {
				// The countdown runs only while the player is under a shelter, and it pauses
				// without resetting when they step out. So three seconds in total must be spent
				// inside, not three in a row.
				shelterTime -= Time.deltaTime;
				if (shelterTime <= 0f) {
					WeatherManager.instance.TrainStopRain();
					FinishTheTask();
				}
			}
		} else if (trainStart == 8) {
			if (HandWupingManager.instance.GetHandThingNum(Wuping.FrogObject) > 0) {
				FinishTheTask();
			}
		} else if (trainStart == 18) {
			if (ToolManager.instance.toolHuoba.gameObject.activeSelf) {
				FinishTheTask();
			}
		}
	}

	/**
	 * 完成当前步骤，进入下一步；最后一步完成后结束训练
	 **/
	public void FinishTheTask() {
		PointTipNewManager.instance.SetDisable();
		// Every remaining marker is destroyed and the map emptied before trainStart changes, so no
		// marker from the finished step carries over into the next one.
		foreach (KeyValuePair<int, GameObject> pair in trainPoints) {
			Destroy(pair.Value);
		}
		trainPoints.Clear();
		trainStart++;
		if (trainStart > lastStep) {
			StartCoroutine(EndTrain());
			return;
		}
		StartStep();
	}

	/**
	 * 开始当前步骤：任务面板、物品上的指示点、界面上的提示
	 **/
	private void StartStep() {
		TrainTaskManager.instance.ShowTask(trainStart);
		// Steps missing from stepWupings get no item markers and no counting icon. ShowTask has
		// already hidden the icons, so ShowTaskCount has to come after it.
		if (stepWupings.ContainsKey(trainStart)) {
			Wuping wp = stepWupings[trainStart];
			TrainTaskManager.instance.ShowTaskCount(wp);
			for (int i = 0; i < caijiWupis.Length; i++) {
				if (wp.Equals(caijiWupis[i].wupingName) && caijiWupis[i].gameObject.activeSelf) {
					AddTranPoint(caijiWupis[i].transform);
				}
			}
			for (int i = 0; i < floorWupis.Length; i++) {
				if (wp.Equals(floorWupis[i].wupingName) && floorWupis[i].gameObject.activeSelf) {
					AddTranPoint(floorWupis[i].transform);
				}
			}
		}
		if (trainStart == 1) {
			PointTipNewManager.instance.GiveThePointTip(moveRect, PointTipTime.AlwaysTime);
		} else if (trainStart == 4) {
			AddTranPoint(treeRightPos);
		} else if (trainStart == 6) {
			shelterTime = 3f;
			WeatherManager.instance.TrainStartRain();
			LookTextManager.instance.ShowLookTextWithTime(TrainTaskManager.GetLangText(rainWords), 3f);
		} else if (trainStart == 8) {
			PointTipNewManager.instance.GiveThePointTip(stoneRect, PointTipTime.AlwaysTime);
		} else if (trainStart == 15 || trainStart == 19) {
			PointTipNewManager.instance.GiveThePointTip(packageRect, PointTipTime.AlwaysTime);
		}
	}

	private void AddTranPoint(Transform target) {
		GameObject point = Instantiate(trainPoint, target.position, Quaternion.identity) as GameObject;
		point.SetActive(true);
		// Dictionary.Add throws if the same transform already has a marker in this step. The
		// transform's hash is the key that RemoveTranPoint later receives.
		trainPoints.Add(target.GetHashCode(), point);
	}

	/**
	 * 物品被采集或搬起时去掉它上面的指示点
	 **/
	public void RemoveTranPoint(int transformHash) {
		// An unknown hash, such as an item not marked in the current step, is ignored.
		if (trainPoints.ContainsKey(transformHash)) {
			Destroy(trainPoints[transformHash]);
			trainPoints.Remove(transformHash);
		}
	}

	/**
	 * 第4步：放下的倒树是否在指示的位置
	 **/
	public bool CheckTheFloorTreeIsRightPos() {
		// Measures from the object the player last carried, so the tree has to be that object when
		// this is called.
		if (Vector3.Distance(PeoplePlayer.instance.lastCarryObj.transform.position, treeRightPos.position) < rightPosDistance) {
			return true;
		}
		LookTextManager.instance.ShowLookText(TrainTaskManager.GetLangText(wrongPosWords));
		return false;
	}

	/**
	 * 第20步在草棚里睡觉：睡一会儿过一天（陷阱第二天才有收获），醒来进入第21步
	 **/
	public void SleepToWakeUp() {
		StartCoroutine(WakeUpLater());
	}

	private IEnumerator WakeUpLater() {
		yield return new WaitForSeconds(sleepTime);
		// The day count rises only after the wait; FinishTheTask then moves step 20 to 21.
		HealthManager.instance.dayNum++;
		PeoplePlayer.instance.ToIdle();
		LookTextManager.instance.ShowLookText(TrainTaskManager.GetLangText(wakeWords));
		FinishTheTask();
	}

	/**
	 * 训练完成：记录完成状态，回到选关
	 **/
	private IEnumerator EndTrain() {
		SqliteUtil.SaveTrainPlayOK();
		TrainTaskManager.instance.ShowFinish();
		LookTextManager.instance.ShowLookTextWithTime(TrainTaskManager.GetLangText(finishWords), 3f);
		// Waits one second longer than the three-second message before leaving the scene.
		yield return new WaitForSeconds(4f);
		GameData.toGamePlay = false;
		SceneManager.LoadScene("Loading");
	}
}
