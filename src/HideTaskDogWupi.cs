/*
 * Drives the dog in the HelpOldMan hidden task through stages kept in HideTaskManager. The
 * player's trigger picks the action by stage: barking below 2, and a remark at 2 that moves the
 * task to 3 after three seconds. Stages 3, 4 and 5 then show the water, meat and bandage buttons.
 * Each give method takes the items, plays the player's give animation and starts a two-second
 * coroutine that advances the stage and shows the next button, and isEating holds back the buttons
 * meanwhile. From stage 6, Status6Running lets FixedUpdate follow the player toward a fixed
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HideTaskDogWupi : BaseWupi
{
	public Animator anim;
	public Rigidbody rigbody;
	private bool isKelian;

	public GameObject drinkWaterBtn;
	public GameObject drinkWaterObj;
	public GameObject eatMeatBtn;
	public GameObject baozaBtn;
	private bool isEating;
	private bool isRuning;
	private bool willDisable;
	public GameObject baozaObj;

	/// <summary>
	/// A fixed world point for the escort. Within 25 units of it, the dog stops for good.
	/// </summary>
	private Vector3 target = new Vector3(-43.25f, 0, 21.64f);

	float preMoveX;
	float preMoveY;
	float moveX;
	float moveY;
	float speed = 2f;
	private bool faceRight;
	/// <summary>
	/// Seconds until the next steering decision. It is reset to a random 1 to 3 seconds after each
	/// decision, while ToMove runs every step in between.
	/// </summary>
	private float checkTime = 0.2f;
	void FixedUpdate()
	{
		if (isRuning) {
			// Inside FixedUpdate, Time.deltaTime gives the fixed step length.
			checkTime -= Time.deltaTime;

			if (checkTime <= 0) {
				int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan);
				// Past stage 6, the dog disappears at the next check, and willDisable stops any
				// further steering.
				if (st > 6) {
					willDisable = true;
					gameObject.SetActive (false);
					isShow = false;
				}
				if (!willDisable) {
					// Reaching the target sets willDisable, so later checks skip steering and
					// ToMove returns early on the zero direction.
					if (Vector3.Distance (target, transform.position) < 25f) {
						ToIdle ();
						preMoveX = 0f;
						preMoveY = 0f;
						willDisable = true;
					} else if (Vector3.Distance (PeoplePlayer.instance.transform.position, transform.position) < 2f) {
						ToIdle ();
						preMoveX = 0f;
						preMoveY = 0f;
					} else {
						ToRun ();
						// Aims at the player's current X and Z. ToMove normalizes this vector, so
						// distance doesn't change the speed.
						preMoveX = PeoplePlayer.instance.transform.position.x - transform.position.x;
						preMoveY = PeoplePlayer.instance.transform.position.z - transform.position.z;
						// The sprite flips only when the side changes, comparing X alone.
						if (preMoveX > 0) {
							if (!faceRight) {
								transform.localScale = new Vector3 (1, 1, 1);
								faceRight = true;
							}
						} else {
							if (faceRight) {
								transform.localScale = new Vector3 (-1, 1, 1);
								faceRight = false;
							}
						}
					}
				}
				checkTime = Random.Range (1f, 3f);
			}

			ToMove ();
		}
	}

	void ToMove()
	{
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

	void OnTriggerEnter(Collider collider)
	{
		if (Tags.Player.Equals(collider.tag))
		{
			// Each branch reads the stage again, so the prompt follows whatever stage is current
			// when the player enters.
			if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) < 2) {
				if (!isKelian) {
					if (GameData.lang.Equals (Language.Chinese)) {
						LookTextManager.instance.ShowLookText ("这里怎么会有一只狗");
					} else if (GameData.lang.Equals (Language.ChineseFt)) {
						LookTextManager.instance.ShowLookText ("這裏怎麽會有一只狗");
					} else {
						LookTextManager.instance.ShowLookText ("How can there be a dog here?");
					}
					isKelian = true;
				}
				ToShout ();
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 2) {
				if (GameData.lang.Equals (Language.Chinese)) {
					LookTextManager.instance.ShowLookText ("狗看起来也很渴");
				} else if (GameData.lang.Equals (Language.ChineseFt)) {
					LookTextManager.instance.ShowLookText ("狗看起來也很渴");
				} else {
					LookTextManager.instance.ShowLookText ("The dog looks very thirsty too.");
				}
				StartCoroutine (ShowGiveDogWater ());
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 3 && !isEating) {
				drinkWaterBtn.SetActive (true);
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 4 && !isEating) {
				eatMeatBtn.SetActive (true);
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 5 && !isEating) {
				baozaBtn.SetActive (true);
			}
		}
	}
	

	void OnTriggerExit(Collider collider)
	{
		if (Tags.Player.Equals(collider.tag))
		{
			// Leaving hides only the button that belongs to the current stage.
			if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) < 2) {
				ToIdle ();
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 3) {
				drinkWaterBtn.SetActive (false);
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 4) {
				eatMeatBtn.SetActive (false);
			} else if (HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan) == 5) {
				baozaBtn.SetActive (false);
			}
		}
	}

	IEnumerator WillGo()
	{
		yield return new WaitForSeconds (2);
		PeoplePlayer.instance.ToEndGiveWaterByOther ();
		// Advances to stage 6 and starts the escort right away, without waiting for BeShow.
		ChangeTaskStatus (6);
		isEating = false;
		if (GameData.lang.Equals (Language.Chinese)) {
			LookTextManager.instance.ShowLookText ("可以走动了吧，我带你去找主人");
		} else if (GameData.lang.Equals (Language.ChineseFt)) {
			LookTextManager.instance.ShowLookText ("可以走動了吧，我帶你去找主人");
		} else {
			LookTextManager.instance.ShowLookText ("I will take you to your owner.");
		}
		Status6Running ();
	}

	/// <summary>
	/// Starts the escort at stage 6: after the bandage, or when the dog is shown again after a new start.
	/// </summary>
	public void Status6Running()
	{
		isRuning = true;
		baozaObj.SetActive (true);
		// While it leads, its spot on the map places no second dog.
		PlaceManager.instance.followObjs.Add (nameTag);
	}

	public void DogBaoza()
	{
		var costDic = new Dictionary<Wuping, int>
		{
			{ Wuping.Shengjiang, 2 },
			{ Wuping.Tengtiao, 1 },
			{ Wuping.BigLeaf, 2}
		};
		// A true result from CheckIfLoseCailiao ends the call with nothing taken. The three items
		// are removed only after it passes.
		if (HandWupingManager.instance.CheckIfLoseCailiao (costDic)) {
			return;
		}
		isEating = true;
		baozaBtn.SetActive (false);
		PeoplePlayer.instance.ToDoGiveWaterByOther (Wuping.Shengjiang);
		HandWupingManager.instance.RemoveHandThing (Wuping.Shengjiang, 2);
		HandWupingManager.instance.RemoveHandThing (Wuping.Tengtiao, 1);
		HandWupingManager.instance.RemoveHandThing (Wuping.BigLeaf, 2);
		LookDetailNewManager.instance.CostWuping (costDic);
		StartCoroutine (WillGo ());
	}

	IEnumerator WillGiveBaoza()
	{
		yield return new WaitForSeconds (2);
		PeoplePlayer.instance.ToEndGiveWaterByOther ();
		ToIdle ();
		ChangeTaskStatus (5);
		isEating = false;
		if (GameData.lang.Equals (Language.Chinese)) {
			LookTextManager.instance.ShowLookText ("狗受伤了，需要包扎");
		} else if (GameData.lang.Equals (Language.ChineseFt)) {
			LookTextManager.instance.ShowLookText ("狗受傷了，需要包紮");
		} else {
			LookTextManager.instance.ShowLookText ("The dog needs to be bandaged");
		}
		baozaBtn.SetActive (true);
	}

	public void DogEatMeat()
	{
		var costDic = new Dictionary<Wuping, int>
		{
			{ Wuping.LittleMeatFresh, 1 }
		};
		if (HandWupingManager.instance.CheckIfLoseCailiao (costDic)) {
			return;
		}
		isEating = true;
		eatMeatBtn.SetActive (false);
		// The coroutine waits two seconds, so starting it before the meat is taken doesn't change
		// the result.
		StartCoroutine (WillGiveBaoza ());
		ToShout ();
		PeoplePlayer.instance.ToDoGiveWaterByOther (Wuping.LittleMeatFresh);
		HandWupingManager.instance.RemoveHandThing (Wuping.LittleMeatFresh, 1);
		LookDetailNewManager.instance.CostWuping (new Dictionary<Wuping, int>
			{
				{ Wuping.LittleMeatFresh, 1 }
			});
	}

	IEnumerator WillGiveFood()
	{
		yield return new WaitForSeconds (2);
		PeoplePlayer.instance.ToEndGiveWaterByOther ();
		drinkWaterObj.SetActive (false);
		ToIdle ();
		ChangeTaskStatus (4);
		isEating = false;
		if (GameData.lang.Equals (Language.Chinese)) {
			LookTextManager.instance.ShowLookText ("给狗吃点肉吧");
		} else if (GameData.lang.Equals (Language.ChineseFt)) {
			LookTextManager.instance.ShowLookText ("給狗吃點肉吧");
		} else {
			LookTextManager.instance.ShowLookText ("Give the dog some meat.");
		}
		eatMeatBtn.SetActive (true);
	}

	public void DogDrinkWater()
	{
		// Bamboo water is used first when both containers are held, and only one container is
		// taken.
		if (HandWupingManager.instance.GetHandThingNum (Wuping.BambooBoxWithWater) > 0  
			|| HandWupingManager.instance.GetHandThingNum (Wuping.ShupiBoxWithWater) > 0) {
			if (HandWupingManager.instance.GetHandThingNum (Wuping.BambooBoxWithWater) > 0) {
				HandWupingManager.instance.RemoveHandThing (Wuping.BambooBoxWithWater, 1);
				LookDetailNewManager.instance.CostWuping (new Dictionary<Wuping, int>
					{
						{ Wuping.BambooBoxWithWater, 1 }
					});
				PeoplePlayer.instance.ToDoGiveWaterByOther (Wuping.BambooBoxWithWater);
			} else if (HandWupingManager.instance.GetHandThingNum (Wuping.ShupiBoxWithWater) > 0) {
				HandWupingManager.instance.RemoveHandThing (Wuping.ShupiBoxWithWater, 1);
				LookDetailNewManager.instance.CostWuping (new Dictionary<Wuping, int>
					{
						{ Wuping.ShupiBoxWithWater, 1 }
					});
				PeoplePlayer.instance.ToDoGiveWaterByOther (Wuping.ShupiBoxWithWater);
			}
			isEating = true;
			drinkWaterObj.SetActive (true);
			StartCoroutine (WillGiveFood());
			drinkWaterBtn.SetActive (false);
			ToShout ();
		} else {
			if (GameData.lang.Equals (Language.Chinese)) {
				LookTextManager.instance.ShowLookText ("我需要用容器去灌点水");
			} else if (GameData.lang.Equals (Language.ChineseFt)) {
				LookTextManager.instance.ShowLookText ("我需要用容器去灌點水");
			} else {
				LookTextManager.instance.ShowLookText ("I need to pour some water.");
			}
		}
	}

	IEnumerator ShowGiveDogWater()
	{
		yield return new WaitForSeconds (3);
		// Stage 3 is set three seconds after the player entered at stage 2, and only then does the
		// water button appear.
		ChangeTaskStatus (3);
		drinkWaterBtn.SetActive (true);
	}

	private void ChangeTaskStatus(int end)
	{
		HideTaskManager.instance.SetTaskToEndWithPoint (HideTask.HelpOldMan, end);
	}

	private void ToRun()
	{
		anim.SetBool ("ToShout", false);
		anim.SetBool ("ToRun", true);
		// Running makes the body non-kinematic, and ToIdle makes it kinematic again.
		rigbody.isKinematic = false;
	}

	private void ToShout()
	{
		anim.SetBool ("ToShout", true);
		anim.SetBool ("ToRun", false);
	}

	private void ToIdle()
	{
		anim.SetBool ("ToShout", false);
		anim.SetBool ("ToRun", false);
		rigbody.isKinematic = true;
	}

	public override void BeHidden()
	{
		// A dog that is leading, or any dog past stage 5, is never hidden by the map.
		if (isRuning) {
			return;
		}
		int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan);
		if (st > 5) {
			return;
		}
		isShow = false;
		gameObject.SetActive (false);
	}

	public override void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild)
	{
		int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpOldMan);
		// A dog brought back to its owner is never shown again; one still leading (stage 6) goes on.
		if (st > 6) {
			gameObject.SetActive (false);
			isShow = false;
			return;
		}
		nameTag = tag;
		transform.position = pos;
		// Shown with an X scale of -1, matching faceRight's default of false, so the first turn to
		// the right flips it.
		transform.localScale = new Vector3 (-1, 1, 1);
		gameObject.SetActive (true);
		isShow = true;
		if (st == 6) {
			Status6Running ();
		}
	}
}
