/*
 * Switches the right-hand buttons between the normal set and the placing set while the player
 * carries or places something, and shows the throw, torch and fast-play buttons on request.
 * Carrying goes ShowDropBtn, ReadyDrop, then SureDoing or CancelDoing, and ends with DropFinished.
 * Building goes Build, then SureDoing or CancelDoing, and ends with BuildFinished. The confirm and
 * cancel buttons serve both flows, so doingType, set at the start of each flow, decides which
 * PeoplePlayer call they make.
 */
using UnityEngine;

/// <summary>
/// The action buttons on the right: the throw button, the torch button, the fast-play button, and
/// the drop and build placing buttons that replace the normal set while the player carries or
/// places something.
/// </summary>
public class ActionManager : MonoBehaviour
{
	/// <summary>
	/// Only the first Awake sets this; a later copy still hides its own buttons but cannot be
	/// reached through instance.
	/// </summary>
	public static ActionManager instance;

	public GameObject normalBtns;    //平时的按钮，放置时隐藏
	public GameObject throwBtn;      //投掷（OnShootStayPressed）
	public GameObject huobaBtn;      //火把点着时显示
	public GameObject fastPlayBtn;   //快进到白天
	public GameObject dropBtn;       //携带物品时：放下
	public GameObject sureBtns;      //放置时：确定、取消

	private int doingType;   //1 放下携带的物品 2 建造
	private Vector3 sitPos;

	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		fastPlayBtn.SetActive(false);
		dropBtn.SetActive(false);
		sureBtns.SetActive(false);
	}

	void Update()
	{
		// 离开坐下的地方或者已经是白天，快进按钮消失
		if (fastPlayBtn.activeSelf) {
			// The player's position is compared with the spot ShowFastPlayBtn stored, so walking
			// more than 0.1 units away hides the button. currentType becoming 0 also hides it.
			if (DayManager.instance.currentType == 0 || Vector3.Distance(sitPos, PeoplePlayer.instance.transform.position) > 0.1f) {
				fastPlayBtn.SetActive(false);
			}
		}
	}

	public void ShowThrowBtn()
	{
		throwBtn.SetActive(true);
	}

	public void HideThrowBtn()
	{
		throwBtn.SetActive(false);
	}

	public void ShowHuobaBtn()
	{
		huobaBtn.SetActive(true);
	}

	public void HideHuobaBtn()
	{
		huobaBtn.SetActive(false);
	}

	/**
	 * 在营地里体力太多睡不着，可以看广告快进到白天（按钮点击是 LookAdTipManager.OpenNightToDayTip）
	 **/
	public void ShowFastPlayBtn()
	{
		sitPos = PeoplePlayer.instance.transform.position;
		fastPlayBtn.SetActive(true);
	}

	/**
	 * 拿起了物品：隐藏原有的按钮，显示放下
	 **/
	public void ShowDropBtn()
	{
		doingType = 1;
		normalBtns.SetActive(false);
		sureBtns.SetActive(false);
		dropBtn.SetActive(true);
	}

	/**
	 * 放下按钮：物品放到面前，可以拖动位置
	 **/
	public void ReadyDrop()
	{
		PeoplePlayer.instance.ToReadyDrop();
		dropBtn.SetActive(false);
		sureBtns.SetActive(true);
	}

	/**
	 * 准备建造：显示确定、取消
	 **/
	public void Build()
	{
		doingType = 2;
		normalBtns.SetActive(false);
		dropBtn.SetActive(false);
		sureBtns.SetActive(true);
	}

	/**
	 * 确定按钮：位置可以就走过去放下或者建造
	 **/
	public void SureDoing()
	{
		if (!PeoplePlayer.instance.CheckCanDrop()) {
			LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.CanNotPutThere));
			return;
		}
		sureBtns.SetActive(false);
		// Any doingType other than 1 takes the build branch, including 0 before either flow has
		// started.
		if (doingType == 1) {
			PeoplePlayer.instance.ToDoingDrop();
		} else {
			PeoplePlayer.instance.ToDoingBuild();
		}
	}

	/**
	 * 取消按钮：放下的回到携带，建造的直接取消
	 **/
	public void CancelDoing()
	{
		sureBtns.SetActive(false);
		if (doingType == 1) {
			PeoplePlayer.instance.ToNotDrop();
			dropBtn.SetActive(true);
		} else {
			PeoplePlayer.instance.ToNotBuild();
			normalBtns.SetActive(true);
		}
	}

	public void DropFinished()
	{
		dropBtn.SetActive(false);
		sureBtns.SetActive(false);
		normalBtns.SetActive(true);
	}

	public void BuildFinished()
	{
		sureBtns.SetActive(false);
		normalBtns.SetActive(true);
	}
}
