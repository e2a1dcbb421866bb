/*
 * Keeps the player's backpack: a count per item type (handThings), one UI cell per type
 * (handThingsItems), and a running total (wupingNum) checked against a capacity. Adds and removals
 * update the count, the cell, the visibility under the current filter and both counter labels
 * together. FloorTree and FloorStone are not held in the bag; they are counted and consumed from
 * registered scene objects within 6 units of a position. Build and crafting costs come from the
 * bag first, and any shortfall is taken from a camp's store. Selecting a cell calls ShowActionBtn,
 * which records lastSelectWuping; the GoTo* button handlers then act on that item.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HandWupingManager : MonoBehaviour
{
	/// <summary>
	/// Singleton handle; Awake only assigns it when it is still empty, so the first instance to
	/// wake keeps it.
	/// </summary>
	public static HandWupingManager instance;
	/// <summary>
	/// Count per item type. Entries are never removed by this class, so a count can fall to zero
	/// while its key and UI cell remain.
	/// </summary>
	public Dictionary<Wuping, int> handThings = new Dictionary<Wuping, int> ();
	/// <summary>
	/// UI cell per item type, created on the first AddHandThing for that type and kept for reuse
	/// afterwards.
	/// </summary>
	public Dictionary<Wuping, HandWupingItem> handThingsItems = new Dictionary<Wuping, HandWupingItem> ();
	/// <summary>
	/// Scene objects registered by type through RegisterFloorThing; disabled objects stay in the
	/// lists and are skipped when counting or removing.
	/// </summary>
	private Dictionary<Wuping, List<Transform>> floorThings = new Dictionary<Wuping, List<Transform>> ();
	// 当前背包的上限
	public int wupingNum = 0;
	/// <summary>
	/// Capacity used by CheckPagIsFull and by the "n / max" labels; Awake can raise it from 30 to
	/// 35.
	/// </summary>
	private int wupingMax = 30;
	/// <summary>
	/// Both labels always show the same "wupingNum / wupingMax" text and are refreshed together
	/// after every change.
	/// </summary>
	public Text wupingNumText, wupingNumText2;
	public GameObject handWupingList;
	public Transform gridParent;
	/// <summary>
	/// Action buttons for the selected item. putWaterBtn, dropWaterBtn, guolvWaterBtn, putOtherBtn,
	/// openBtn and drinkWaterBtn may be unassigned, so every use of them is null-checked.
	/// </summary>
	public GameObject dropBtn, storeBtn, storeAllBtn, closeBtn,needFireBtn, eatBtn, putBtn, killBtn, putWaterBtn, dropWaterBtn, guolvWaterBtn, putOtherBtn, openBtn, drinkWaterBtn;
	// string for item prefab
	private string prefabName="Prefab/UI/HandWupingItem";
	// store or cook
	private bool isStore;
	// --- build part
	private BuildEnity currentBuild;
	/// <summary>
	/// Player position captured by SureBuildThing; RemoveFloorThing measures the 6-unit radius from
	/// this point rather than from the player's current position.
	/// </summary>
	private Vector3 currentPos;
	/// <summary>
	/// Camp chosen in SureBuildThing; when it is null, StartBuildThing takes every material from
	/// the bag alone.
	/// </summary>
	private BaseYingdiWupi currentYingdi;

	// --- value a item
	public HandWupingItem lastSelectItem;

	// --- bag
	private Wuping lastSelectWuping;
	// --- 筛选物品 0=所有 1=食物 2=陷阱
	private int lookOne=0;
	/// <summary>
	/// Filter buttons for lookOne values 1, 2 and 3; the active one is tinted dark green and the
	/// others are greyed to 75% alpha.
	/// </summary>
	public GameObject lookShiwuBtn, lookTrapBtn, lookOtherBtn;

	// --- 加载各种物品音效
	private AudioSource audioSouce;
	/// <summary>
	/// Pickup clips chosen by PlayAddThingSound according to item category.
	/// </summary>
	public AudioClip addThingNormalClip, addThingMeatClip, addThingMucaiClip, addThingShupiClip, addThingWaterClip;

	/// <summary>
	/// Capacity and labels are set here so the counter is correct before the bag is first opened.
	/// </summary>
	void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
		// 有草筏子+5上限
		if (PrefsUtil.GetLevelStatus (4) > 2) {
			// 30 + 5 = 35 slots when the stored status value is above 2.
			wupingMax += 5;
		}
		wupingNumText.text = wupingNum + " / " + wupingMax;
		wupingNumText2.text = wupingNum + " / " + wupingMax;
		// Requires an AudioSource on the same GameObject, because PlayAddThingSound uses it
		// without a null check.
		audioSouce = GetComponent<AudioSource> ();
	}

	void Start ()
	{
	}

	// --- bag
	public void SelectLookOne (int look)
	{
		// Pressing the active filter again clears it to 0 (show all); pressing a different one
		// switches to it. Passing -1 skips the toggle and just re-lists with the current filter,
		// which is how ShowHandThingList opens the bag.
		if (look > -1) {
			if (lookOne == look) {
				lookOne = 0;
			} else {
				lookOne = look;
			}
			// While storing, the store-side list is filtered the same way so both panels match.
			if (isStore) {
				StoreWupingManager.instance.ListItems (lookOne);
			}
		}
		ListItems (lookOne);
	}

	/// <summary>
	/// Resets every filter button to grey and highlights the one matching lk (0 highlights none).
	/// It then clears the selection and action buttons and sets each cell active according to the
	/// filter.
	/// </summary>
	public void ListItems (int lk)
	{
		lookOne = lk;
		lookShiwuBtn.GetComponent<Image> ().color = new Color (0.8f, 0.8f, 0.8f, 0.75f);
		lookShiwuBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.75f);
		lookTrapBtn.GetComponent<Image> ().color = new Color (0.8f, 0.8f, 0.8f, 0.75f);
		lookTrapBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.75f);
		lookOtherBtn.GetComponent<Image> ().color = new Color (0.8f, 0.8f, 0.8f, 0.75f);
		lookOtherBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 0.75f);
		if (lookOne == 1) {
			lookShiwuBtn.GetComponent<Image> ().color = new Color (0.16f, 0.25f, 0f, 1f);
			lookShiwuBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1);
		} else if (lookOne == 2) {
			lookTrapBtn.GetComponent<Image> ().color = new Color (0.16f, 0.25f, 0f, 1f);
			lookTrapBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1);
		} else if (lookOne == 3) {
			lookOtherBtn.GetComponent<Image> ().color = new Color (0.16f, 0.25f, 0f, 1f);
			lookOtherBtn.GetComponentInChildren<Text> ().color = new Color (1, 1, 1, 1);
		}
		HideActionBtn ();
		lastSelectItem = null;
		// Cells whose count is 0 or less are not touched, so they keep whatever active state they
		// already had.
		foreach (var item in handThingsItems) {
			item.Value.ClearSelect ();
			if (handThings [item.Key] > 0) {
				if (lookOne == 1) {
					// Filter 1 shows food and items that must be killed first; filter 2 shows
					// traps; filter 3 shows everything in none of those three tables; any other
					// value shows all.
					if (Constants.foodParam.ContainsKey (item.Key) || Constants.needKill.ContainsKey (item.Key)) {
						item.Value.gameObject.SetActive (true);
					} else {
						item.Value.gameObject.SetActive (false);
					}
				} else if (lookOne == 2) {
					if (Constants.traps.ContainsKey (item.Key)) {
						item.Value.gameObject.SetActive (true);
					} else {
						item.Value.gameObject.SetActive (false);
					}
				} else if (lookOne == 3){
					if (Constants.traps.ContainsKey (item.Key) || Constants.foodParam.ContainsKey (item.Key) || Constants.needKill.ContainsKey (item.Key)) {
						item.Value.gameObject.SetActive (false);
					} else {
						item.Value.gameObject.SetActive (true);
					}
				}else{
					item.Value.gameObject.SetActive (true);
				}
			}
		}
	}

	// --- 添加背包内物品
	public void AddHandThing (Wuping wp, int num)
	{
		// An existing type only gets its count and cell updated. A new type gets a cell
		// instantiated from prefabName under gridParent.
		if (handThings.ContainsKey (wp)) {
			int curNum = 0;
			handThings.TryGetValue (wp, out curNum);
			handThings [wp] = curNum + num;
			handThingsItems [wp].SetItemValue (wp, curNum + num);
		} else {
			handThings.Add (wp, num);
			GameObject pf = PrefabUtil.ProducePrefab (prefabName);
			pf.transform.SetParent (gridParent);
			// SetParent keeps world scale by default, so the scale is reset to 1 to stop the cell
			// taking on the grid's scaling.
			pf.transform.localScale = new Vector3 (1, 1, 1);
			handThingsItems.Add (wp, pf.GetComponent<HandWupingItem> ());
			handThingsItems [wp].SetItemValue (wp, num);
		}
		// Applies the same filter as ListItems to this one cell. With lookOne 0 the active state
		// is left unchanged.
		if (handThings [wp] > 0) {
			if (lookOne == 1) {
				if (Constants.foodParam.ContainsKey (wp) || Constants.needKill.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (true);
				} else {
					handThingsItems [wp].gameObject.SetActive (false);
				}
			} else if (lookOne == 2) {
				if (Constants.traps.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (true);
				} else {
					handThingsItems [wp].gameObject.SetActive (false);
				}
			} else if (lookOne == 3){
				if (Constants.traps.ContainsKey (wp) || Constants.foodParam.ContainsKey (wp) || Constants.needKill.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (false);
				} else {
					handThingsItems [wp].gameObject.SetActive (true);
				}
			}
		}
		// The total grows by num without a capacity check; callers are expected to use
		// CheckPagIsFull first.
		wupingNum += num;
		wupingNumText.text = wupingNum + " / " + wupingMax;
		wupingNumText2.text = wupingNum + " / " + wupingMax;

		// 2-0 练习获得物品
		if (GameData.gameLevel == 0) {
			if (TrainManager.instance.trainStart == 1) {
				if (Wuping.BigLeaf.Equals (wp)) {
					if (handThings [wp] >= 18) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 2) {
				if (Wuping.Tengtiao.Equals (wp)) {
					if (handThings [wp] >= 4) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 10) {
				if (Wuping.HardLittleWood.Equals (wp)) {
					if (handThings [wp] >= 1) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 11) {
				if (Wuping.FireGrass.Equals (wp)) {
					if (handThings [wp] >= 3) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 12) {
				if (Wuping.Shuzhi.Equals (wp)) {
					if (handThings [wp] >= 1) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 13) {
				if (Wuping.FireWood.Equals (wp)) {
					if (handThings [wp] >= 4) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 15) {
				if (Wuping.FrogMeatCanEat.Equals (wp)) {
					if (handThings [wp] >= 1) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}

			if (TrainManager.instance.trainStart == 17) {
				if (Wuping.SmallWaterTrap.Equals (wp)) {
					if (handThings [wp] >= 1) {
						TrainManager.instance.FinishTheTask ();
					}
				}
			}
		} else if (GameData.gameLevel == 3) {
			// Level 3: the first fresh lobster picked up, while the hidden task has not ended,
			// shows a message, ends the task with 1 point and unlocks the lobster dinner build.
			// Later pickups do nothing here because the task is then ended.
			if (Wuping.DalongxiaFresh.Equals (wp)) {
				if (HideTaskManager.instance.GetTaskEnd (HideTask.CookHaixianDacan) == 0) {
					LookTextManager.instance.ShowLookTextWithTime (LangUtil.GetValue (LangKey.SoLuckToGetDalongxia), 4f);
					HideTaskManager.instance.SetTaskToEndWithPoint (HideTask.CookHaixianDacan, 1);
					BuildManager.instance.SetLongxiaDinnerEnable ();
				}
			}
		}
		// 材料刷新
		BuildManager.instance.ReCountCailiaoBySingle (wp);
	}
	// --- 移除包内物品
	public void RemoveHandThing (Wuping wp, int num)
	{
		// Zero is a no-op, so callers can pass a computed amount that happens to be 0.
		if (num == 0) {
			return;
		}
		// Floor types are consumed from the scene rather than from the bag, and the bag total is
		// not changed.
		if (Wuping.FloorTree.Equals (wp) || Wuping.FloorStone.Equals (wp)) {
			RemoveFloorThing (wp, num);
			return;
		}
		// The count can go negative if num exceeds what is held; nothing here clamps it.
		if (handThings.ContainsKey (wp)) {
			int curNum = 0;
			handThings.TryGetValue (wp, out curNum);
			handThings [wp] = curNum - num;
			handThingsItems [wp].SetItemValue (wp, curNum - num);
		}

		if (handThings [wp] > 0) {
			if (lookOne == 1) {
				if (Constants.foodParam.ContainsKey (wp) || Constants.needKill.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (true);
				} else {
					handThingsItems [wp].gameObject.SetActive (false);
				}
			} else if (lookOne == 2) {
				if (Constants.traps.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (true);
				} else {
					handThingsItems [wp].gameObject.SetActive (false);
				}
			} else if (lookOne == 3){
				if (Constants.traps.ContainsKey (wp) || Constants.foodParam.ContainsKey (wp) || Constants.needKill.ContainsKey (wp)) {
					handThingsItems [wp].gameObject.SetActive (false);
				} else {
					handThingsItems [wp].gameObject.SetActive (true);
				}
			}
		}

		// The total drops by num even when the type had no key, keeping wupingNum equal to the sum
		// of adds minus removals.
		wupingNum -= num;
		wupingNumText.text = wupingNum + " / " + wupingMax;
		wupingNumText2.text = wupingNum + " / " + wupingMax;
	}

	// --- 拿到包内物品数量
	public int GetHandThingNum (Wuping wp)
	{
		// Floor types report how many active registered objects lie within 6 units of the player
		// right now.
		if (Wuping.FloorTree.Equals (wp) || Wuping.FloorStone.Equals (wp)) {
			return CountFloorThingNum (wp, PeoplePlayer.instance.transform.position);
		}
		if (handThings.ContainsKey (wp)) {
			int curNum = 0;
			handThings.TryGetValue (wp, out curNum);
			return curNum;
		}
		return 0;
	}

	// --- 登记脚边固定物品
	public void RegisterFloorThing (Wuping wp, Transform tran)
	{
		// Registering the same Transform twice adds it twice, and it would then be counted twice.
		if (floorThings.ContainsKey (wp)) {
			floorThings [wp].Add (tran);
		} else {
			floorThings.Add (wp, new List<Transform> ());
			floorThings [wp].Add (tran);
		}
	}

	// --- 移除固定物件数量
	private void RemoveFloorThing (Wuping wp, int num)
	{
		// Walks the list in registration order, disabling active objects within 6 units of
		// currentPos and recording each one with PlaceManager, until num have been taken. Example:
		// num 2 with three nearby active trees disables the first two in list order.
		int removeNum = 0;
		if (floorThings.ContainsKey (wp)) {
			foreach (Transform w in floorThings[wp]) {
				if (!w.gameObject.activeSelf) {
					continue;
				}
				if (Vector3.Distance(w.position, currentPos) <= 6) {
					PlaceManager.instance.AddChangeObj (w.GetComponent<BaseWupi> ().nameTag, 1, w.GetComponent<BaseWupi> ().wpType);
					w.gameObject.SetActive (false);
					removeNum++;
				}
				// Checked after each element, even a distant one, so the loop stops as soon as
				// enough have been removed.
				if (removeNum >= num) {
					break;
				}
			}
		}
	}

	// --- 计算脚边固定物件数量
	private int CountFloorThingNum (Wuping wp, Vector3 centpos)
	{
		int curnum = 0;
		if (floorThings.ContainsKey (wp)) {
			foreach (Transform w in floorThings[wp]) {
				if (!w.gameObject.activeSelf) {
					continue;
				}
				if (Vector3.Distance(w.position, centpos) <= 6 && w.gameObject.activeSelf) {
					curnum++;
				}
			}
		}
		return curnum;
	}

	// --- 确定要建造某物件
	public void SureBuildThing (BuildEnity enity, BaseYingdiWupi yingdi)
	{
		// Position, build and camp are stored here and consumed later by StartBuildThing and
		// RemoveFloorThing, so this must be called first.
		currentPos = PeoplePlayer.instance.transform.position;
		currentBuild = enity;
		currentYingdi=yingdi;
	}

	// --- 点击开始建造
	public void StartBuildThing ()
	{
		// Without a prior SureBuildThing, or after GoToPut/GoToPutOther clear currentBuild,
		// nothing is built.
		if (currentBuild == null) {
			return;
		}
		// 减去包裹内材料
		if (currentYingdi == null) {
			foreach (var w in currentBuild.needCailiao) {
				RemoveHandThing (w.Key, w.Value);
			}
		} else {
			// The bag gives what it has and the remainder is taken from the camp. Example: needing
			// 5 and holding 3 removes 3 from the bag and 2 from the camp store and its storeNum.
			Dictionary<Wuping,int> lostCailiao = new Dictionary<Wuping, int> (); 
			foreach (var w in currentBuild.needCailiao) {
				int num = GetHandThingNum (w.Key);
				if (num < w.Value) {
					RemoveHandThing (w.Key, num);
					lostCailiao.Add (w.Key, w.Value-num);
				} else {
					RemoveHandThing (w.Key, w.Value);
				}
			}
			foreach (var l in lostCailiao) {
				// A shortfall type that the camp does not store is skipped, and nothing else
				// covers it.
				if (currentYingdi.storeThings.ContainsKey (l.Key)) {
					currentYingdi.storeThings [l.Key] -= l.Value;
					currentYingdi.storeNum -= l.Value;
				}
			}
			// The cached camp in the store manager is cleared after its contents change here.
			StoreWupingManager.instance.lastStoreYingdi = null;
		}
		// 减体力
		foreach (var n in currentBuild.needCost) {
			HealthManager.instance.CostTineng (n.Key, n.Value, true);
		}
		// 添加建筑
		LookDetailNewManager.instance.CostWuping(currentBuild.needCailiao);
		HealthManager.instance.ReCountTili ();
		BuildManager.instance.ReCountCailiaoByDetail (currentBuild.needCailiao);
		TaskManager.instance.CheckBuildSomeThing (currentBuild.buildThing, currentBuild.buildResultNum);
	}

	// --- 读取包内某材料物品是否足够
	public bool CheckPagIsFull (int num)
	{
		// True means adding num would go past capacity. Example: 28 held, max 30: num 3 gives 31 >
		// 30 (full), num 2 gives 30 (not full).
		if (wupingNum + num > wupingMax) {
			return true;
		}
		return false;
	}

	// --- 显示规定的背包内容 食物 材料 陷阱
	// --- 背包按钮点击显示背包所有物品
	public void ShowHandThingList (bool store)
	{
		// Training steps 15 and 19 point at the bag button, so opening the bag hides that pointer.
		if (GameData.gameLevel == 0) {
			if (TrainManager.instance.trainStart == 15 || TrainManager.instance.trainStart == 19) {
				PointTipNewManager.instance.SetDisable ();
			}
		}
		// isStore is set before the early returns, so it changes even when the panel does not
		// open.
		isStore = store;// 是否需求显示储存物件
		// An empty bag does not open on its own, but it does open in store mode so the store side
		// is reachable.
		if (wupingNum <= 0 && !isStore) {
			return;
		}
		if (PeoplePlayer.instance.CanLookSomething ()) {
			return;
		}
		// Store mode swaps the close button for "store all"; normal mode does the reverse.
		if (isStore) {
			storeAllBtn.SetActive (true);
			closeBtn.SetActive (false);
		} else {
			storeAllBtn.SetActive (false);
			closeBtn.SetActive (true);
		}
		// 显示全部		
		SelectLookOne (-1);

		PeoplePlayer.instance.isLookWuping = true;// 标记用来点击道具时屏蔽点击英地事件
		handWupingList.SetActive (true);
		// 播放音效声音
		PeoplePlayer.instance.peopleSound.PlayOpenPackage ();
	}

	public void HideHandThingList ()
	{
		// The panel only closes when IfCanCook allows it; otherwise the call is ignored.
		if (!PeoplePlayer.instance.IfCanCook ()) {
			return;
		}
		PeoplePlayer.instance.isLookWuping = false;
		handWupingList.SetActive (false);
	}

	/// <summary>
	/// In store mode only the store button is shown. Otherwise each action button is shown only
	/// when the item is in that action's table, and most are also hidden while a treasure chest is
	/// being handled.
	/// </summary>
	public void ShowActionBtn (Wuping wp)
	{
		// 显示存储按钮
		if (!isStore) {
			// 显示扔掉按钮
			// 如果是海星 不显示扔掉按钮
			if (GameData.gameLevel > 0 && !Wuping.SeaStar.Equals (wp)) {
				// Dropping is not offered in the training level (level 0) or for SeaStar.
				dropBtn.SetActive (true);
			} else {
				dropBtn.SetActive (false);
			}
			lastSelectWuping = wp;

			// 需要火才能吃的食物 加上判断是否在操作宝箱
			if (Constants.needFire.Contains (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
				needFireBtn.SetActive (true);
			} else {
				needFireBtn.SetActive (false);
			}
			// 食物的可吃行为
			if (Constants.canEat.Contains (wp)) {
				eatBtn.SetActive (true);
			} else {
				eatBtn.SetActive (false);
			}
			// 陷阱的可放置行为 练习中特殊 加上判断是否在操作宝箱
			if (Constants.traps.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
				if (GameData.gameLevel == 0) {
					// In training, traps can only be placed during step 19.
					if (TrainManager.instance.trainStart == 19) {
						putBtn.SetActive (true);
					} else {
						putBtn.SetActive (false);
					}
				} else {
					putBtn.SetActive (true);
				}
			} else {
				putBtn.SetActive (false);
			}
			// 需要击杀的物品
			if (Constants.needKill.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
				killBtn.SetActive (true);
			} else {
				killBtn.SetActive (false);
			}
			// 放置到水边的装水的宝箱
			if (putWaterBtn != null) {
				if (Constants.boxMap.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
					putWaterBtn.SetActive (true);
				} else {
					putWaterBtn.SetActive (false);
				}
			}
			// 放下过滤好的水
			if (dropWaterBtn != null) {
				if (Constants.boxGuolvMap.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
					dropWaterBtn.SetActive (true);
				} else {
					dropWaterBtn.SetActive (false);
				}
			}
			// 过滤水
			if (guolvWaterBtn != null) {
				if (Constants.boxGuolvMap.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
					guolvWaterBtn.SetActive (true);
				} else {
					guolvWaterBtn.SetActive (false);
				}
			}
			// 其他可放置的物品
			if (putOtherBtn != null) {
				if (Constants.otherPuts.ContainsKey (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
					putOtherBtn.SetActive (true);
				} else {
					putOtherBtn.SetActive (false);
				}
			}
			if (openBtn != null) {
				if(Constants.needOpen.ContainsKey(wp)&&!PeoplePlayer.instance.isLookBaoxiang){
					openBtn.SetActive (true);
				}else{
					openBtn.SetActive (false);
				}
			}
			if (drinkWaterBtn != null) {
				// Drinking is offered for items that appear as values in boxMap, while putting
				// water uses its keys.
				if (Constants.boxMap.ContainsValue (wp)&&!PeoplePlayer.instance.isLookBaoxiang) {
					drinkWaterBtn.SetActive (true);
				} else {
					drinkWaterBtn.SetActive (false);
				}
			}
		} else {
			storeBtn.SetActive (true);
		}
	}

	/// <summary>
	/// Hides every action button, checking the optional ones for null.
	/// </summary>
	public void HideActionBtn ()
	{
		dropBtn.SetActive (false);
		storeBtn.SetActive (false);
		needFireBtn.SetActive (false);
		eatBtn.SetActive (false);
		putBtn.SetActive (false);
		killBtn.SetActive (false);
		if (putWaterBtn != null) {
			putWaterBtn.SetActive (false);
		}
		if (drinkWaterBtn != null) {
			drinkWaterBtn.SetActive (false);
		}
		if (putOtherBtn != null) {
			putOtherBtn.SetActive (false);
		}
		if (openBtn != null) {
			openBtn.SetActive (false);
		}
		if (dropWaterBtn != null) {
			dropWaterBtn.SetActive (false);
		}
		if (guolvWaterBtn != null) {
			guolvWaterBtn.SetActive (false);
		}
	}

	public void DropLastSelectThing ()
	{
		// Dropping is ignored whenever IfCanCook refuses, matching HideHandThingList.
		if (!PeoplePlayer.instance.IfCanCook ()) {
			return;
		}
		if (lastSelectItem != null) {
			// Removes exactly one; the cell is deselected and the buttons hidden only once its
			// initNum reaches zero or below.
			RemoveHandThing (lastSelectItem.itemWp, 1);
			BuildManager.instance.ReCountCailiaoBySingle (lastSelectItem.itemWp);
			if (lastSelectItem.initNum <= 0) {
				lastSelectItem.ClearSelect ();
				lastSelectItem = null;
				HideActionBtn ();
			}
		}
	}

	/// <summary>
	/// Removes num of wp and deselects its cell when the count drops to 0 or below. This needs wp
	/// to already be a key, since handThings[wp] is read directly.
	/// </summary>
	public void DropLastCookThing(Wuping wp,int num)
	{
		RemoveHandThing (wp, num);
		BuildManager.instance.ReCountCailiaoBySingle (wp);
		if (handThings [wp] <= 0) {
			handThingsItems [wp].ClearSelect ();
			HideActionBtn ();
		}
	}

	// --- 往箱子里储存选中物件
	public void StoreLastSelectThing ()
	{
		if (lastSelectItem != null) {
			// The item leaves the bag only when the store manager reports it was stored, and only
			// one unit moves per press.
			if (StoreWupingManager.instance.StoreSomeThing (lastSelectItem.itemWp)) {
				PlayAddThingSound (lastSelectItem.itemWp);
				DropLastSelectThing ();
			}
		}
	}

	// --- 往箱子里储存所有物品
	public void StoreAllThings ()
	{
		// Clears the selection, hands the whole count dictionary to the store manager, then copies
		// each cell's initNum back into handThings so counts match the cells afterwards.
		if (wupingNum > 0) {
			if (lastSelectItem != null) {
				lastSelectItem.ClearSelect ();
				lastSelectItem = null;
				HideActionBtn ();
			}
			StoreWupingManager.instance.StoreAllThings (handThings);
			foreach (var h in handThingsItems) {
				handThings [h.Key] = h.Value.initNum;
			}
			wupingNumText.text = wupingNum + " / " + wupingMax;
			wupingNumText2.text = wupingNum + " / " + wupingMax;
			// 播放音效声音
			PeoplePlayer.instance.peopleSound.PlayOpenPackage ();
		}
	}

	// --- 检查建造需要的东西有没有缺失
	public bool CheckIfLoseCailiao (Dictionary<Wuping,int> needCailiao)
	{
		// Shortfalls are worked out from the bag first and then checked against the last camp, so
		// NeedWuping is called at most once per check. Example: need 4, hold 1 gives a shortfall
		// of 3; camp has 2, so 1 is still reported missing.
		bool hasLost = false;
		Dictionary<Wuping,int> losted = new Dictionary<Wuping, int> ();
		foreach (var p in needCailiao) {
			int np = GetHandThingNum (p.Key);
			if (p.Value > np) {
				losted.Add (p.Key, p.Value - np);
				hasLost = true;
			}
		}
		// 如果缺失进行了英地检查 (避免两次显示缺失页面)
		if (hasLost) {
			if (PeoplePlayer.instance.lastMyYingdi != null) {
				hasLost = false;
				Dictionary<Wuping,int> stillLost = new Dictionary<Wuping, int> ();
				foreach (var p in losted) {
					int np = PeoplePlayer.instance.lastMyYingdi.GetNumByWuping (p.Key);
					if (p.Value > np) {
						stillLost.Add (p.Key, p.Value - np);
						hasLost = true;
					}
				}
				if (hasLost) {
					LookDetailNewManager.instance.NeedWuping (stillLost);
				}
			} else {
				LookDetailNewManager.instance.NeedWuping (losted);
			}
		}
		return hasLost;
	}

	// --- 去烹饪物品
	public void GoToCook ()
	{
		// The GoTo* handlers act on lastSelectWuping, which ShowActionBtn sets when an item is
		// selected.
		PeoplePlayer.instance.ToCook (lastSelectWuping);
	}

	// --- 去吃物品
	public void GoToEat ()
	{
		PeoplePlayer.instance.ToEat (lastSelectWuping);
	}

	// --- 去往宝箱倒出水
	public void GoToDropWater ()
	{
		// Pouring adds one unit of the boxGuolvMap result for the selected container, then drops
		// one unit of the selected item through DropLastSelectThing.
		if (Constants.boxGuolvMap.ContainsKey (lastSelectWuping)) {
			AddHandThing (Constants.boxGuolvMap [lastSelectWuping],1);
			LookDetailNewManager.instance.GetOneWuping (Constants.boxGuolvMap [lastSelectWuping], 1);
		}
		DropLastSelectThing ();
	}

	// --- 去往宝箱过滤水
	public void GoToGuolvWater ()
	{
		// Filtering needs a usable filter and either a fire beside it or a lit torch; otherwise a
		// hint image is shown and nothing happens.
		if (PeoplePlayer.instance.lastGuolvqi == null || !PeoplePlayer.instance.lastGuolvqi.CanGuolvWater ()) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedGuolvqi);
			return;
		}
		if (PeoplePlayer.instance.lastMyFire == null || !PeoplePlayer.instance.lastMyFire.HaveSideFire ()) {
			if (!ToolManager.instance.toolHuoba.IfHuobaFire ()) {
				LookImageManager.instance.ShowLookImage (ImageMsg.NeedFire);
				return;
			}
		}
		PeoplePlayer.instance.ToGuolv (lastSelectWuping);
	}

	// --- 放置物品 check trap num 10 items near
	public void GoToPut ()
	{
		// Counts placed traps closer than 10 units; with 3 or more nearby, placing another is
		// refused with a message.
		int results=0;
		foreach (var t in PlaceManager.instance.trapTotals) {
			if (Vector3.Distance (t.Value, PeoplePlayer.instance.transform.position) < 10) {
				results++;
			}
		}
		if (results > 2) {
			LookTextManager.instance.ShowLookText (LangUtil.GetValue(LangKey.TooManyTrapsHere));
			return;
		}
		// currentBuild is cleared so a pending StartBuildThing cannot also fire for this
		// placement.
		currentBuild = null;
		if (Constants.traps.ContainsKey (lastSelectWuping)) {
			GameObject thing = PrefabUtil.ProducePrefab (Constants.traps [lastSelectWuping]);
			PeoplePlayer.instance.ToReadyBuild (thing);
			ActionManager.instance.Build ();
		}
		HideHandThingList ();
	}

	// --- 放置物品
	public void GoToPutOther ()
	{
		currentBuild = null;
		if (Constants.otherPuts.ContainsKey (lastSelectWuping)) {
			GameObject thing = PrefabUtil.ProducePrefab (Constants.otherPuts [lastSelectWuping]);
			PeoplePlayer.instance.ToReadyBuild (thing);
			ActionManager.instance.Build ();
		}
		HideHandThingList ();
	}

	// --- 实际放置物品
	public void PutTrapThing ()
	{
		// Takes one of the selected item once it has actually been placed.
		RemoveHandThing (lastSelectWuping, 1);
	}

	// --- 打开物品
	public void GoToOpen ()
	{
		PeoplePlayer.instance.ToOpen (lastSelectWuping);
	}

	// --- 击杀物品
	public void GoToKill ()
	{
		// Killing requires the stone knife tool to be active.
		if (!ToolDefaultManager.instance.knife.gameObject.activeSelf) {
			LookImageManager.instance.ShowLookImage (ImageMsg.NeedStoneKnife);
			return;
		}
		PeoplePlayer.instance.ToKill (lastSelectWuping);
	}
	// --- 圆水去放入装水容器
	public void GoToPutWater ()
	{
		PeoplePlayer.instance.ToPutWaterByBox (lastSelectWuping);
	}

	// --- 圆水去直接饮用物品
	public void GoToDrinkWater ()
	{
		PeoplePlayer.instance.ToDrinkWaterByBox (lastSelectWuping);
	}

	public void RemoveHandAndYingdiCailiao (Dictionary<Wuping,int> cailiao)
	{
		// Unlike StartBuildThing, this uses the player's last camp and takes at most what the camp
		// holds. Example: shortfall 3, camp holds 2, so the camp loses 2 and the remaining 1 is
		// not covered.
		bool enough = true;
		Dictionary<Wuping,int> lostCailiao = new Dictionary<Wuping, int> ();
		foreach (var c in cailiao) {
			int num = GetHandThingNum (c.Key);
			if (c.Value > num) {
				// Skips a zero removal, although RemoveHandThing would also ignore 0.
				if (num > 0) {
					RemoveHandThing (c.Key, num);
				}
				lostCailiao.Add (c.Key, c.Value - num);
				enough = false;
			} else {
				RemoveHandThing (c.Key, c.Value);
			}
		} 
		// The camp is touched only when the bag fell short and a last camp exists.
		if (!enough && PeoplePlayer.instance.lastMyYingdi != null) {
			// 英地仓库内减材料
			foreach (var l in lostCailiao) {
				if (PeoplePlayer.instance.lastMyYingdi.storeThings.ContainsKey (l.Key)) {
					int ynum = PeoplePlayer.instance.lastMyYingdi.GetNumByWuping (l.Key);
					if (l.Value > ynum) {
						PeoplePlayer.instance.lastMyYingdi.storeThings [l.Key] -= ynum;
						PeoplePlayer.instance.lastMyYingdi.storeNum -= ynum;
					} else {
						PeoplePlayer.instance.lastMyYingdi.storeThings [l.Key] -= l.Value;
						PeoplePlayer.instance.lastMyYingdi.storeNum -= l.Value;
					}
				}
			}
			StoreWupingManager.instance.lastStoreYingdi = null;
		}
		BuildManager.instance.ReCountCailiaoByDetail (cailiao);
	}

	// --- 读取背包物品宽高
	public Vector2 GetWupingHW (Wuping wp)
	{
		// Cell icon size in pixels: 70 for the birds and duck, 85 for lobster, 66 for rabbit, 61
		// and 55 for the listed items, and 45 for everything else.
		if (Wuping.SanjiBirdObj.Equals (wp) || Wuping.HainiaoObj.Equals (wp) || Wuping.YeyaObj.Equals (wp)) {
			return new Vector2 (70, 70);
		} else if (Wuping.NianyuFresh.Equals (wp) || Wuping.NianyuCanEat.Equals (wp)) {
			return new Vector2 (61, 61);
		} else if (Wuping.DalongxiaFresh.Equals (wp) || Wuping.DalongxiaCanEat.Equals (wp)) {
			return new Vector2 (85, 85);
		} else if (Wuping.TuziObj.Equals (wp)) {
			return new Vector2 (66, 66);
		} else if (Wuping.BigLeaf.Equals (wp) || Wuping.SeaLuyuFresh.Equals(wp) || Wuping.SeaLuyuCanEat.Equals(wp) || Wuping.BigShuihulu.Equals(wp)) {
			return new Vector2 (55, 55);
		} else {
			return new Vector2 (45, 45);
		}
	}
	// --- 播放物品存储音效
	public void PlayAddThingSound (Wuping wp)
	{
		// Branches are tried in order, so an item in both a meat set and waterPuts plays the meat
		// clip.
		if (Constants.homeMeats.Contains (wp) || Constants.meatFood.Contains (wp)) {
			audioSouce.clip = addThingMeatClip;
		} else if (Wuping.HardLittleWood.Equals (wp) || Wuping.FireWood.Equals (wp)) {
			audioSouce.clip = addThingMucaiClip;
		} else if (Wuping.Shupi.Equals (wp)) {
			audioSouce.clip = addThingShupiClip;
		} else if (Constants.waterPuts.ContainsKey (wp)) {
			audioSouce.clip = addThingWaterClip;
		} else {
			audioSouce.clip = addThingNormalClip;
		}
		SoundUtil.Play (audioSouce);
	}
}
