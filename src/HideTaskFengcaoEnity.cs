/*
 * Handles the beehive of the TasteOfHoney hidden task. The first visit moves the task to stage 1
 * with a remark, and FengmiCome makes honey ready. StartCaiji checks pack space, the high tool, a
 * fire and stamina of at least 40, then plays the gathering and hands over one honey after a
 * second, moving stage 1 to 2.
 */
using UnityEngine;
using System.Collections;

public class HideTaskFengcaoEnity : MonoBehaviour {
	public bool canCaijiFengmi;
	public GameObject fengmiObj;
	public GameObject buttons;

	void OnTriggerEnter(Collider collider)
	{
		if(Tags.Player.Equals(collider.tag))
		{
			int st = HideTaskManager.instance.GetTaskEnd (HideTask.TasteOfHoney);
			// The first visit shows only the remark, even if honey is ready. The buttons appear on
			// later visits.
			if (st == 0) {
				HideTaskManager.instance.SetTaskToEndWithPoint (HideTask.TasteOfHoney, 1);
				if (Language.Chinese.Equals (GameData.lang)) {
					LookTextManager.instance.ShowLookText ("一个蜂巢...");
				} else if (Language.ChineseFt.Equals (GameData.lang)) {
					LookTextManager.instance.ShowLookText ("一個蜂巢...");
				} else {
					LookTextManager.instance.ShowLookText ("A hive...");
				}
			} else {
				if (canCaijiFengmi) {
					buttons.SetActive (true);
				}
			}
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if(Tags.Player.Equals(collider.tag))
		{
			// With no honey ready, the buttons are left as they are.
			if (canCaijiFengmi) {
				buttons.SetActive (false);
			}
		}
	}

	public void FengmiCome()
	{
		canCaijiFengmi = true;
		fengmiObj.SetActive (true);
	}

	public void StartCaiji()
	{
		if (HandWupingManager.instance.CheckPagIsFull (1)) {
			LookImageManager.instance.ShowLookImage (ImageMsg.PackageFull);
			return;
		}

		if (!ToolDefaultManager.instance.highTool.gameObject.activeSelf) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedHighTool);
			return;
		}

		// A fire in PeoplePlayer.lastMyFire or a lit torch, as reported by IfHuobaFire, lets
		// gathering continue.
		if (PeoplePlayer.instance.lastMyFire == null && !ToolManager.instance.toolHuoba.IfHuobaFire()) {
			if (Language.Chinese.Equals (GameData.lang)) {
				LookTextManager.instance.ShowLookText ("没有火我会被蛰的");
			} else if (Language.ChineseFt.Equals (GameData.lang)) {
				LookTextManager.instance.ShowLookText ("沒有火我會被蟄的");
			} else {
				LookTextManager.instance.ShowLookText ("I will be attacked without fire.");
			}
			return;
		}

		if (HealthManager.instance.myTiliNum < 40) {
			LookImageManager.instance.ShowLookImage (ImageMsg.LoseTili);
			return;
		}

		ToolDefaultManager.instance.highTool.CutStone (8);
		HealthManager.instance.CostTineng (2, 30, false);

		PeoplePlayer.instance.ShowDefaultTool (4);
		PeoplePlayer.instance.ToCaiji ();
		PeoplePlayer.instance.peopleSound.PlayCaijiAudio ();

		buttons.SetActive (false);
		// Cleared at once, so the buttons can't start a second gathering before EndCaiji runs.
		canCaijiFengmi = false;
		StartCoroutine (EndCaiji ());
	}

	IEnumerator EndCaiji()
	{
		yield return new WaitForSeconds (1);
		PeoplePlayer.instance.HideDefaultTool ();
		PeoplePlayer.instance.ToIdle ();

		fengmiObj.SetActive (false);
		HandWupingManager.instance.AddHandThing (Wuping.Fengmi, 1);
		LookDetailNewManager.instance.GetOneWuping (Wuping.Fengmi, 1);
		int st = HideTaskManager.instance.GetTaskEnd (HideTask.TasteOfHoney);
		// Only stage 1 moves to 2. Later gatherings add honey without changing the task.
		if (st == 1) {
			HideTaskManager.instance.SetTaskToEnd (HideTask.TasteOfHoney, 2);
		}
	}
}
