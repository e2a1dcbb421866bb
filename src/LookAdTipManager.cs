/*
 * Runs one confirm box for every rewarded-ad offer. Each Open method records what its reward
 * needs, a task id or an item, then calls OpenTip. OpenTip stores the LookAdType, shows the
 * message and an optional item icon, and sets tipOpen. LookAd closes the box and hands GiveReward
 * to RewardedAds.Show; GiveReward picks the reward from the stored type.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 看广告得奖励的确认框（LookAdType）：新任务、换任务、查看物品在哪里、快进到白天、购买地图。
/// 广告看完（RewardedAds）才给这一类的奖励，没看完提示暂时没有广告。打开期间 tipOpen 为 true（PlayerBeHidden 据此挡住场景点击）。
/// </summary>
public class LookAdTipManager : MonoBehaviour {

	public static LookAdTipManager instance;

	public bool tipOpen;

	public GameObject tipObj;
	public Text tipText;
	//查看物品时的物品图标
	public Image wpImage;

	/// <summary>
	/// Read by GiveReward when the ad callback arrives, so it must still hold the type the box was
	/// opened with.
	/// </summary>
	private LookAdType adType;
	private int taskId;
	private Wuping findWp;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		tipObj.SetActive (false);
	}

	/**
	 *看广告更换任务
	 **/
	public void OpenChangeTaskTip (int taskId) {
		this.taskId = taskId;
		OpenTip (LookAdType.ChangeTask, LangUtil.GetValue (LangKey.SwitchAd), null);
	}

	/**
	 *看广告获得新任务（任务有空位时）
	 **/
	public void OpenNewTaskTip () {
		OpenTip (LookAdType.NewTask, LangUtil.GetValue (LangKey.GiveNewAd), null);
	}

	/**
	 *看广告快进到白天（快进按钮）
	 **/
	public void OpenNightToDayTip () {
		OpenTip (LookAdType.NightToDay, LangUtil.GetValue (LangKey.NightToDay), null);
	}

	/**
	 *看广告获得地图（地图面板的锁）
	 **/
	public void OpenBuyDituTip () {
		OpenTip (LookAdType.BuyDituMap, LangUtil.GetValue (LangKey.BuyDituMap), null);
	}

	/**
	 *看广告查看物品在哪里
	 **/
	public void OpenWupingWhereTip (Wuping wp) {
		findWp = wp;
		OpenTip (LookAdType.LookWupingWhere, LangUtil.GetValue (LangKey.LookWhereIsWuping) + "『" + BuildUtil.GetWupingName (wp) + "』", BuildUtil.GetWupingSprite (wp));
	}

	private void OpenTip (LookAdType type, string msg, Sprite sp) {
		adType = type;
		tipText.text = msg;
		wpImage.sprite = sp;
		// The icon appears only for the item lookup offer; the other offers pass null.
		wpImage.gameObject.SetActive (sp != null);
		tipObj.SetActive (true);
		tipOpen = true;
		PeoplePlayer.instance.peopleSound.PlayJiemianBoard ();
	}

	/**
	 *看广告按钮：看完给这一类的奖励，没看完提示暂时没有广告
	 **/
	public void LookAd () {
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
		HideTip ();
		RewardedAds.Show (adType.ToString (), GiveReward);
	}

	private void GiveReward (bool finished) {
		if (!finished) {
			GMManager.instance.ShowText (LangUtil.GetValue (LangKey.AdsIsGone), 2f);
		} else if (LookAdType.NewTask.Equals (adType)) {
			TaskManager.instance.AddNewTask ();
		} else if (LookAdType.ChangeTask.Equals (adType)) {
			TaskManager.instance.ChangeTask (taskId);
		} else if (LookAdType.LookWupingWhere.Equals (adType)) {
			// 最近的几处在小地图上闪烁标出（30秒后消失）
			Dictionary<string, Vector3> places = SqliteUtil.ListMyFindThings (PlaceConstants.couldFindWuping [findWp], PeoplePlayer.instance.transform.position);
			foreach (KeyValuePair<string, Vector3> p in places) {
				MapManager.instance.BuildNewItemShowIcon (p.Key, p.Value, 2, BuildUtil.GetWupingSprite (findWp));
			}
		} else if (LookAdType.NightToDay.Equals (adType)) {
			DayManager.instance.FastPlayToDay ();
		} else {
			PrefsUtil.LockedDituStatus (GameData.gameLevel);
			MapManager.instance.OpenDitu ();
		}
	}

	/**
	 *放弃
	 **/
	public void GiveUp () {
		PeoplePlayer.instance.peopleSound.PlayCancelBoard ();
		HideTip ();
	}

	private void HideTip () {
		tipObj.SetActive (false);
		tipOpen = false;
	}
}
