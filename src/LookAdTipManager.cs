using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// "看广告换任务 / 看广告查看物品在哪里" 的确认框。游戏里没有广告接口，
/// 所以看广告只会提示暂时没有广告，不给任何东西。打开期间 tipOpen 为 true（PlayerBeHidden 据此挡住场景点击）。
/// </summary>
public class LookAdTipManager : MonoBehaviour {

	public static LookAdTipManager instance;

	public bool tipOpen;

	public GameObject tipObj;
	public Text tipText;
	//查看物品时的物品图标
	public Image wpImage;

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
		OpenTip (LangUtil.GetValue (LangKey.SwitchAd), null);
	}

	/**
	 *看广告查看物品在哪里
	 **/
	public void OpenWupingWhereTip (Wuping wp) {
		OpenTip (LangUtil.GetValue (LangKey.LookWhereIsWuping) + "『" + BuildUtil.GetWupingName (wp) + "』", BuildUtil.GetWupingSprite (wp));
	}

	private void OpenTip (string msg, Sprite sp) {
		tipText.text = msg;
		wpImage.sprite = sp;
		wpImage.gameObject.SetActive (sp != null);
		tipObj.SetActive (true);
		tipOpen = true;
		PeoplePlayer.instance.peopleSound.PlayJiemianBoard ();
	}

	/**
	 *看广告按钮：没有广告可看，关闭并提示，不给奖励
	 **/
	public void LookAd () {
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
		HideTip ();
		GMManager.instance.ShowText (LangUtil.GetValue (LangKey.AdsIsGone), 2f);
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
