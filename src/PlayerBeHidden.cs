/*
 * Runs the player's per-frame world interaction. A ray cast from the player's position against the
 * Tree layer calls Hidden on the TreeHidden it meets. Mouse input then takes one of two paths.
 * While the player's moveDrop is set and willDoneAction is 0, pressing on the carried object and
 * holding drags lastCarryObj across the floor. Otherwise a click is raycast against the Button
 * layer and routed by the hit button's name to an action on the object two transforms above it,
 * mostly behind a DoingSomething check.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerBeHidden : MonoBehaviour {

	/// <summary>
	/// This is a direction, not a target. The tree ray leaves the player's position along (0, 10,
	/// -10), up and toward negative z at 45 degrees. The 50f limit is a distance along that
	/// direction.
	/// </summary>
	private Vector3 rayForward = new Vector3 (0f, 10f, -10f);
	private RaycastHit hit;
	private RaycastHit hitBtn;
	private RaycastHit hitFloor;
	private RaycastHit hitDrop;
	/// <summary>
	/// Each mask array holds one layer name, filled in Awake and turned into a bitmask by
	/// LayerMask.GetMask on every raycast.
	/// </summary>
	private string[] layMasks = new string[1];
	private string[] layBtnMasks = new string[1];
	private string[] layFloorMasks = new string[1];
	private string[] layDropMasks = new string[1];
	private PeoplePlayer peoplePlayer;

	/// <summary>
	/// True only while a drag began on the carried object's collider. Any mouse release clears it,
	/// so a press that misses leaves dragging off.
	/// </summary>
	private bool moveDropThing;
	void Awake () {
		peoplePlayer = GetComponent <PeoplePlayer> ();
		layMasks[0] = Layers.Tree;
		layBtnMasks[0] = Layers.Button;
		layFloorMasks[0] = Layers.Floor;
		layDropMasks[0] = Layers.DropThing;
	}

	void Update () {
		// Raycast reports only the nearest Tree-layer collider within 50 units, so one tree at
		// most is hidden per frame. A hit tree without TreeHidden is skipped.
		if (Physics.Raycast (this.transform.position, rayForward, out hit, 50f, LayerMask.GetMask (layMasks))) {
			if (hit.transform.GetComponent <TreeHidden>() != null) {
				hit.transform.GetComponent <TreeHidden> ().Hidden ();
			}
		}

		//mouse
		if (peoplePlayer.moveDrop && peoplePlayer.willDoneAction == 0) {
			// A press starts a drag only if the hit DropThing collider's grandparent GameObject
			// has the same hash code as lastCarryObj. Pressing on any other drop object does
			// nothing.
			if (Input.GetMouseButtonDown(0)) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hitDrop, 50f, LayerMask.GetMask (layDropMasks))) {
					if (peoplePlayer.lastCarryObj.GetHashCode ().Equals (hitDrop.collider.transform.parent.parent.gameObject.GetHashCode ())) {
						moveDropThing = true;
					}
				}
			}

			if (Input.GetMouseButton (0) && moveDropThing) {
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hitFloor, 50f, LayerMask.GetMask (layFloorMasks))) {
					// The carried object follows the floor point under the cursor but is pinned to
					// y = 0. For example, a floor hit at (3, 0.4, -2) puts it at (3, 0, -2). If
					// the cursor is off the floor layer, the object stays where it was.
					peoplePlayer.lastCarryObj.transform.position = new Vector3 (hitFloor.point.x, 0f, hitFloor.point.z);
				}
			}

			// Cleared on every release, whether or not a drag was running.
			if (Input.GetMouseButtonUp (0)) {
				moveDropThing = false;
			}
		} else {
			if (Input.GetMouseButtonDown(0)) {
				// From level 1 up, a click is ignored while the ad tip, task panel, build panel or
				// storing flow is open. At level 0 or below these managers are not consulted.
				if (GameData.gameLevel > 0) {
					if (LookAdTipManager.instance.tipOpen || TaskManager.instance.isOpen || BuildManager.instance.isOpen || StoreWupingManager.instance.isDoingStore) {
						return;
					}
				}
				
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				if (Physics.Raycast (ray, out hitBtn, 50f, LayerMask.GetMask (layBtnMasks))) {
					// Buttons are matched by the hit collider's GameObject name. Each handler
					// looks up its component on the button's grandparent transform, so a button
					// must sit two levels below the object that owns the action. A missing
					// component there makes the call fail.
					GameObject hitObj = hitBtn.collider.gameObject;
					if ("CaijiBtn".Equals(hitObj.name)) {
						// Most actions return early while DoingSomething is true. The Look, Sleep,
						// Catch, PickThrow, Water and FengmiLook buttons skip that check, and
						// Sleep has its own checks instead.
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseWupi> ().StartCaiji ();
					} else if ("LookBtn".Equals(hitObj.name)) {
						hitObj.transform.parent.parent.GetComponent <BaseWupi> ().LookDetail();
					} else if ("PickBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseWupi> ().StartPick();
					} else if ("SleepBtn".Equals(hitObj.name)) {
						// Sleep is refused first when inDangerNum is above zero, with a timed
						// message of length 3, then when ifCanSleep is false. Only after both pass
						// is the sleep point taken from the camp object and passed to ToSleep.
						if (peoplePlayer.inDangerNum > 0) {
							LookTextManager.instance.ShowLookTextWithTime(LangUtil.GetValue(LangKey.DangerAnimalLookAtMe), 3f);
							return;
						}
						if (!peoplePlayer.ifCanSleep()) {
							LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
							return;
						}
						Vector3 sleepPoint = hitObj.transform.parent.parent.GetComponent <BaseYingdiWupi> ().SetPointSleep();
						peoplePlayer.ToSleep(sleepPoint);
					} else if ("CatchBtn".Equals(hitObj.name)) {
						hitObj.transform.parent.parent.GetComponent <BaseAI> ().BeCatch();
					} else if ("PickThrowBtn".Equals(hitObj.name)) {
						hitObj.transform.parent.parent.GetComponent <BaseThrowWupi> ().PickUp();
					} else if ("StoreBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						StoreWupingManager.instance.OpenStoreList (hitObj.transform.parent.parent.GetComponent <BaseYingdiWupi> ());
					} else if ("GetFireBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						// If ToolManager's toolHuoba object is already active, the click only
						// shows a message and nothing is spent.
						if (ToolManager.instance.toolHuoba.gameObject.activeSelf) {
							LookTextManager.instance.ShowLookText(LangUtil.GetValue (LangKey.IHaveOne));
							return;
						}
						Dictionary<Wuping, int> cost = new Dictionary<Wuping, int>()
						{
							{Wuping.FireWood , 1},
							{Wuping.Shuzhi , 1},
						};
						// The steps below run only when CheckIfLoseCailiao returns false. The tool
						// is started, then the same one-FireWood, one-Shuzhi cost is removed from
						// hand and camp, passed to LookDetailNewManager, and HandFire is counted
						// once toward the task.
						if (!HandWupingManager.instance.CheckIfLoseCailiao (cost)) {
							ToolManager.instance.GetHuobaStart ();
							HandWupingManager.instance.RemoveHandAndYingdiCailiao (cost);
							LookDetailNewManager.instance.CostWuping(cost);
							LookImageFollowManager.instance.ShowIconFollow (ImageFollowType.Huoba);
							TaskManager.instance.CheckBuildSomeThing (BuildThing.HandFire, 1);
						}
					} else if ("BigFireBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <FireWupi>().ToBigFire ();
					} else if ("WaterBtn".Equals(hitObj.name)) {
						peoplePlayer.ToDrink();
					} else if ("UpdateFireBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <FireWupi>().UpdateFire ();
					} else if ("ReGetFireBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <FireWupi>().ReGet ();
					} else if ("GiveUpTrapBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseTrapWupi>().GiveUpTrap ();
					} else if ("LookTrapBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseTrapWupi>().GetCatchThing ();
					} else if ("FenjieBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseFloorWupi>().FenjieToMucai ();
					} else if ("BrokenTrapBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseTrapWupi>().HuishouBrokenTrap();
					}  else if ("GetBoxBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaseBoxWupi>().GetBoxUp();
					} else if ("OldManWaterBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskOldManWupi>().OldManDrinkWater ();
					} else if ("DogWaterBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskDogWupi>().DogDrinkWater ();
					} else if ("DogMeatBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskDogWupi>().DogEatMeat ();
					} else if ("DogBaozaBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskDogWupi>().DogBaoza ();
					} else if ("OldManMaizangBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskOldManWupi>().StartMaiZang ();
					} else if ("OpenBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <BaoxiangWupi>().OpenBaoxiang ();
					} else if ("HelpCsjBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskChuansanjiaEnity>().HelpChuansanjia ();
					} else if ("HelpFindBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskChuansanjiaEnity>().ChuanSanjiaHelpFindStone ();
					} else if ("HuishouGuolvqiBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <GuolvqiWupi>().HuishouGuolvqi ();
					}  else if ("HuishouLubiaoBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <LubiaoWupi>().HuishouLubiao ();
					}  else if ("FengmiLookBtn".Equals(hitObj.name)) {
						hitObj.transform.parent.parent.GetComponent <HideTaskFengmiStoneEnity>().LookDetail ();
					} else if ("FengmiPutHuaBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskFengmiStoneEnity>().PutFollow ();
					} else if ("FengmiCaijiBtn".Equals(hitObj.name)) {
						if (peoplePlayer.DoingSomething ()) {
							return;
						}
						hitObj.transform.parent.parent.GetComponent <HideTaskFengcaoEnity>().StartCaiji ();
					}
				}
			}
		}
	}
}
