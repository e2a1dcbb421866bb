/*
 * Runs the in-game exit menu and a delayed auto-save, and sends every save to
 * PlaceManager.SaveChangeDataObj once CanSave has checked the body stats. AutoSaveGame only arms a
 * countdown; Update saves once when it crosses zero, and skips that save without a message if the
 * stats are dangerous at that moment. A manual save closes the menu and shows its success text a
 * second later from a coroutine. Save-and-quit waits two seconds before loading the Loading scene,
 * and isQuiting stops repeated quit clicks.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// 游戏中的退出菜单（继续游戏、保存游戏、返回菜单、保存并退出）和完成任务后的自动保存。
/// 保存都交给 PlaceManager.SaveChangeDataObj()；体能处于危险状态时不能保存。提示文字用 GMManager 显示。
/// </summary>
public class ExitManager : MonoBehaviour {

	public static ExitManager instance;

	public GameObject exitObj;
	//训练关不保存，隐藏这两个按钮
	public GameObject saveBtn;
	public GameObject saveAndQuitBtn;

	private float autoSaveTime;
	private bool isQuiting;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		exitObj.SetActive (false);
	}

	void Update () {
		if (autoSaveTime > 0) {
			autoSaveTime -= Time.deltaTime;
			// Only the frame that takes the time to zero or below can save, because the outer
			// check fails from then on.
			if (autoSaveTime <= 0 && CanSave ()) {
				GMManager.instance.ShowText (LangUtil.GetValue (LangKey.AutoSaveGame), 2f);
				PlaceManager.instance.SaveChangeDataObj ();
			}
		}
	}

	/**
	 *打开退出菜单
	 **/
	public void OpenExit () {
		// At level 0 both save buttons are hidden, leaving only continue and back to menu.
		saveBtn.SetActive (GameData.gameLevel > 0);
		saveAndQuitBtn.SetActive (GameData.gameLevel > 0);
		exitObj.SetActive (true);
		PeoplePlayer.instance.peopleSound.PlayJiemianBoard ();
	}

	/**
	 *继续游戏
	 **/
	public void CloseExit () {
		exitObj.SetActive (false);
		PeoplePlayer.instance.peopleSound.PlayCancelBoard ();
	}

	/**
	 *自动保存：time 秒后保存，期间再次调用重新计时，只保存一次
	 **/
	public void AutoSaveGame (float time) {
		autoSaveTime = time;
	}

	/**
	 *保存游戏
	 **/
	public void SaveGame () {
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
		if (!CanSave ()) {
			GMManager.instance.ShowText (LangUtil.GetValue (LangKey.CanNotSaveByDangerBody), 2f);
			return;
		}
		exitObj.SetActive (false);
		GMManager.instance.ShowText (LangUtil.GetValue (LangKey.DoSaving), 1f);
		PlaceManager.instance.SaveChangeDataObj ();
		StartCoroutine (ShowSaveSuccess ());
	}

	IEnumerator ShowSaveSuccess () {
		yield return new WaitForSeconds (1f);
		GMManager.instance.ShowText (LangUtil.GetValue (LangKey.SaveGameSuccess), 2f);
	}

	/**
	 *返回菜单（不保存）：经 Loading 回到选关
	 **/
	public void BackMenu () {
		if (isQuiting) {
			return;
		}
		isQuiting = true;
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
		GameData.toGamePlay = false;
		SceneManager.LoadScene ("Loading");
	}

	/**
	 *保存并退出，等后台保存写完再离开
	 **/
	public void SaveAndQuit () {
		if (isQuiting) {
			return;
		}
		PeoplePlayer.instance.peopleSound.PlayBtnClickBoard ();
		if (!CanSave ()) {
			GMManager.instance.ShowText (LangUtil.GetValue (LangKey.CanNotSaveByDangerBody), 2f);
			return;
		}
		// isQuiting is set only after CanSave passes, so a refused save-and-quit can be tried
		// again; BackMenu sets it straight away.
		isQuiting = true;
		exitObj.SetActive (false);
		GMManager.instance.ShowText (LangUtil.GetValue (LangKey.DoQuiting), 2f);
		PlaceManager.instance.SaveChangeDataObj ();
		StartCoroutine (LazyQuit ());
	}

	IEnumerator LazyQuit () {
		yield return new WaitForSeconds (2f);
		GameData.toGamePlay = false;
		SceneManager.LoadScene ("Loading");
	}

	/**
	 *体能（食物、水、体力、健康）任何一项处于危险值（低于上限的dangerRate）时不能保存
	 **/
	private bool CanSave () {
		HealthManager h = HealthManager.instance;
		// Entries pair with h.maxNums by position, so that array must hold the same four stats in
		// this order. Example: with a maximum of 100 and dangerRate 0.2, a value of 19 blocks
		// saving and 20 allows it.
		float[] nums = { h.myShiwuNum, h.myWaterNum, h.myTiliNum, h.myHealthNum };
		for (int i = 0; i < nums.Length; i++) {
			if (nums[i] < h.maxNums[i] * h.dangerRate) {
				return false;
			}
		}
		return true;
	}
}
