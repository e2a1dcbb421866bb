/*
 * Runs the hidden task of a pangolin stuck by a stone. Entering its trigger starts the task at
 * stage 1 and offers a save button. HelpChuansanjia checks for the stone axe, stamina of at least
 * 70 and a weather level of 2 or more, then plays a five-second dig before EndHelpChuansanjia
 * frees the pangolin at stage 2. FixedUpdate walks it along preMoveX and preMoveY until runTime
 * runs out, and runType picks what follows: FirstStop and DailuToStone for run 1, and hiding the
 * object for run 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HideTaskChuansanjiaEnity : MonoBehaviour
{
	public Animator anim;
	public GameObject saveBtn;

	private bool isRunning;
	public HideTaskChuansanjiaMaroonedWupi maroonedWupi;
	public HideTaskChuansanjiaFindThingWupi findThingWupi;

	float moveX;
	float moveY;
	/// <summary>
	/// Moves 0.2 faster than Speed.PeopleSpeed.
	/// </summary>
	float speed = Speed.PeopleSpeed+0.2f;
	float preMoveX;
	float preMoveY;

	float runTime;
	private int runType;

	void OnTriggerEnter(Collider collider)
	{
		// No new prompt while it walks or after any run has started, since runType stays above
		// zero from then on.
		if (isRunning) {
			return;
		}
		if (runType > 0) {
			return;
		}
		if (Tags.Player.Equals(collider.tag)) {
			int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpChuansanjia);
			// Only the first visit moves the task from 0 to 1 and shows the remark. Later visits
			// just show the button.
			if (st == 0) {
				HideTaskManager.instance.SetTaskToEndWithPoint (HideTask.HelpChuansanjia, 1);
				if (GameData.lang.Equals (Language.Chinese)) {
					LookTextManager.instance.ShowLookText ("好可怜的穿山甲,被石头卡住了");
				} else if (GameData.lang.Equals (Language.ChineseFt)) {
					LookTextManager.instance.ShowLookText ("好可憐的穿山甲,被石頭卡住了");
				} else {
					LookTextManager.instance.ShowLookText ("Poor pangolin, stuck in stone.");
				}
			}
			saveBtn.SetActive (true);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (Tags.Player.Equals(collider.tag)) {
			saveBtn.SetActive (false);
		}
	}

	public void HelpChuansanjia()
	{
		if (!ToolDefaultManager.instance.ax.gameObject.activeSelf) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedStoneAx);
			return;
		}
		if (HealthManager.instance.myTiliNum < 70f) {
			LookImageManager.instance.ShowLookImage (ImageMsg.LoseTili);
			return;
		}

		// Returns at no cost when the weather level is below 2, so stamina and axe wear are spent
		// only on an attempt that goes ahead.
		if (WeatherManager.instance.level < 2) {
			if (GameData.lang.Equals (Language.Chinese)) {
				LookTextManager.instance.ShowLookText ("在阳光的暴晒下这块石头非常坚硬");
			} else if (GameData.lang.Equals (Language.ChineseFt)) {
				LookTextManager.instance.ShowLookText ("在陽光的暴曬下這塊石頭非常堅硬");
			} else {
				LookTextManager.instance.ShowLookText ("This stone is very hard in the sun.");
			}
			return;
		}

		ToolDefaultManager.instance.ax.CutStone (18);
		HealthManager.instance.CostTineng (2, 60, false);

		saveBtn.SetActive (false);
		PeoplePlayer.instance.ToCaiji ();
		PeoplePlayer.instance.ShowDefaultTool (2);
		PeoplePlayer.instance.peopleSound.PlayCaijiDuanzaoAudio ();
		StartCoroutine (EndHelpChuansanjia ());
	}


	public void ChuanSanjiaHelpFindStone()
	{
		saveBtn.SetActive (false);
		anim.SetFloat (Anim.Speed, 1f);
		StartCoroutine (ChuansanjiaHelpFinding ());
	}

	IEnumerator ChuansanjiaHelpFinding()
	{
		yield return new WaitForSeconds (5);
		if (findThingWupi != null) {
			findThingWupi.hideThing.SetActive (false);
		}
		HideTaskManager.instance.SetTaskToEnd (HideTask.HelpChuansanjia, 3);
		isRunning = true;
		runTime = 4f;
		preMoveX = -1;
		runType = 2;
	}

	IEnumerator EndHelpChuansanjia()
	{
		yield return new WaitForSeconds (5);
		PeoplePlayer.instance.HideDefaultTool ();
		PeoplePlayer.instance.ToIdle ();

		HideTaskManager.instance.SetTaskToEnd (HideTask.HelpChuansanjia, 2);
		if (maroonedWupi != null) {
			maroonedWupi.maroonedStone.SetActive (false);
		}
		anim.SetFloat (Anim.Speed, 1f);

		isRunning = true;
		runTime = 2f;
		preMoveX = 1;
		runType = 1;
		// Sets PeoplePlayer.isTalking for the first leg. DailuToStone clears it again.
		PeoplePlayer.instance.isTalking = true;
	}

	void FixedUpdate()
	{
		if (isRunning) {
			ToMove ();
			runTime -= Time.deltaTime;
			if (runTime <= 0) {
				if (runType == 1) {
					FirstStop ();
				} else if (runType == 2) {
					SecondStop ();
				}
			}
		}
	}

	void ToMove()
	{
		// The direction is normalized so the speed is the same on diagonals. For DailuToStone's
		// (-2.2, -1), the length is about 2.42, giving a unit step of about (-0.91, -0.41) times
		// speed and frame time.
		if (preMoveX == 0 && preMoveY == 0) {
			return;
		}
		float hypotenuse = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
		if (hypotenuse > 0) {
			moveX = speed * Time.deltaTime * preMoveX / hypotenuse;
			moveY = speed * Time.deltaTime * preMoveY / hypotenuse;
			transform.position += new Vector3 (moveX, 0, moveY);
		}
	}

	void FirstStop()
	{
		isRunning = false;
		// Flips the sprite with a negative X scale to face the next leg, which heads toward
		// negative X.
		transform.localScale = new Vector3 (-1, 1, 1);
		anim.SetFloat (Anim.Speed, 0f);
		PeoplePlayer.instance.SetFaceRight (true);
		StartCoroutine (DailuToStone());
	}

	void SecondStop()
	{
		gameObject.SetActive (false);
	}

	IEnumerator DailuToStone()
	{
		yield return new WaitForSeconds (3);
		anim.SetFloat (Anim.Speed, 1f);
		isRunning = true;
		runTime = 15;
		preMoveX = -2.2f;
		preMoveY = -1f;
		runType = 2;
		PeoplePlayer.instance.isTalking = false;
		if (GameData.lang.Equals (Language.Chinese)) {
			LookTextManager.instance.ShowLookText ("穿山甲好像让我跟着它走");
		} else if (GameData.lang.Equals (Language.ChineseFt)) {
			LookTextManager.instance.ShowLookText ("穿山甲好像讓我跟著它走");
		} else {
			LookTextManager.instance.ShowLookText ("Seems to let me follow it");
		}
	}
}
