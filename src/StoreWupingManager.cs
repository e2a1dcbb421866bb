/*
 * Runs a camp's storage list beside the bag, moving items between the camp's storeThings counts
 * and the bag one at a time or all at once. OpenStoreList sets currentYingdi, which every store
 * and take method reads, so they must only run after it. Rows are made once per item from a shared
 * prefab and kept. A row is hidden or refilled, never destroyed, and the counts are refilled only
 * when a different camp is opened. After each change, ResetYingdiShow updates the camp model and
 * its count text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 营地仓库的列表，和背包一起打开（背包为存储模式）。格子和背包用同一个预设，storeThing为true。
/// </summary>
public class StoreWupingManager : MonoBehaviour {

	public static StoreWupingManager instance;

	// 正在操作仓库 (打开时屏蔽点击场景)
	public bool isDoingStore;
	public GameObject storeWupingList;
	public Transform gridParent;
	public Text storeNumText;
	// 取出按钮
	public GameObject getUpBtn;

	public HandWupingItem lastSelectItem;
	// 列表是按哪个营地生成的，营地数量被别处改动后置空，下次打开时重新生成
	public BaseYingdiWupi lastStoreYingdi;
	private BaseYingdiWupi currentYingdi;

	/// <summary>
	/// One row for each item ever shown. Rows persist across camps and show 0 for items the current
	/// camp lacks.
	/// </summary>
	private Dictionary<Wuping, HandWupingItem> storeThingsItems = new Dictionary<Wuping, HandWupingItem> ();
	private string prefabName = "Prefab/UI/HandWupingItem";
	// 筛选 和背包一致 0=所有 1=食物 2=陷阱 3=其他
	private int lookOne = 0;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	/**
	 * 打开营地仓库，同时以存储模式打开背包
	 **/
	public void OpenStoreList (BaseYingdiWupi yingdi) {
		currentYingdi = yingdi;
		HandWupingManager.instance.ShowHandThingList (true);
		// 人物正忙时背包没有打开
		if (!PeoplePlayer.instance.isLookWuping) {
			return;
		}
		// Switching camps first sets every row to 0, then fills only items with a positive count.
		// A row for something this camp lacks therefore shows 0.
		if (lastStoreYingdi != yingdi) {
			foreach (var item in storeThingsItems) {
				item.Value.SetItemValue (item.Key, 0);
			}
			foreach (var s in yingdi.storeThings) {
				if (s.Value > 0) {
					GetItem (s.Key).SetItemValue (s.Key, s.Value);
				}
			}
			lastStoreYingdi = yingdi;
		}
		isDoingStore = true;
		storeWupingList.SetActive (true);
		// 两个列表都回到显示全部 (存储模式下背包会同步调用ListItems)
		HandWupingManager.instance.SelectLookOne (0);
		storeNumText.text = yingdi.GetStoreNumStr ();
	}

	/**
	 * 关闭仓库和背包，没有打开仓库时只关闭背包
	 **/
	public void CloseStoreList () {
		if (isDoingStore) {
			if (lastSelectItem != null) {
				lastSelectItem.ClearSelect ();
				lastSelectItem = null;
			}
			HideActionBtn ();
			isDoingStore = false;
			storeWupingList.SetActive (false);
		}
		HandWupingManager.instance.HideHandThingList ();
	}

	/// <summary>
	/// Same filter codes as the bag: 0 all, 1 food, 2 traps, 3 everything else.
	/// </summary>
	public void ListItems (int filter) {
		lookOne = filter;
		HideActionBtn ();
		lastSelectItem = null;
		foreach (var item in storeThingsItems) {
			item.Value.ClearSelect ();
			// Rows at 0 are skipped, so their active state is left as it was.
			if (item.Value.initNum > 0) {
				ShowByFilter (item.Key, item.Value);
			}
		}
	}

	public void ShowActionBtn (Wuping wp) {
		getUpBtn.SetActive (true);
	}

	public void HideActionBtn () {
		getUpBtn.SetActive (false);
	}

	/**
	 * 存入一个 仓库满了不接收
	 **/
	public bool StoreSomeThing (Wuping wp) {
		// Storing is refused whenever IfCanCook is false, the same check used when taking out.
		if (!PeoplePlayer.instance.IfCanCook ()) {
			return false;
		}
		// Full means storeNum has reached GetStoreMax, counted in single items, not kinds.
		if (currentYingdi.storeNum >= currentYingdi.GetStoreMax ()) {
			LookTextManager.instance.ShowLookText (LangUtil.GetValue (LangKey.YingdiIsFull));
			return false;
		}
		AddStoreThing (wp, 1);
		ResetYingdiShow ();
		return true;
	}

	/**
	 * 全部存入，背包格子和背包数量在这里先改好，背包再按格子数量重置
	 **/
	public void StoreAllThings (Dictionary<Wuping,int> handThings) {
		Dictionary<Wuping,int> stored = new Dictionary<Wuping, int> ();
		foreach (var h in handThings) {
			if (h.Value <= 0) {
				continue;
			}
			// Space is computed again for each item because AddStoreThing raises storeNum.
			// Example: max 20, storeNum 15, 8 stones in the bag. 5 are stored, the bag row shows
			// 3, and the next item finds space 0 and ends the loop.
			int space = currentYingdi.GetStoreMax () - currentYingdi.storeNum;
			if (space <= 0) {
				LookTextManager.instance.ShowLookText (LangUtil.GetValue (LangKey.YingdiIsFull));
				break;
			}
			int num = h.Value;
			if (num > space) {
				num = space;
				LookTextManager.instance.ShowLookText (LangUtil.GetValue (LangKey.YingdiIsFull));
			}
			AddStoreThing (h.Key, num);
			HandWupingManager.instance.handThingsItems [h.Key].SetItemValue (h.Key, h.Value - num);
			HandWupingManager.instance.wupingNum -= num;
			stored.Add (h.Key, num);
		}
		ResetYingdiShow ();
		// Only the amounts actually stored are passed on, so materials are recounted for what left
		// the bag.
		BuildManager.instance.ReCountCailiaoByDetail (stored);
	}

	/**
	 * 取出选中的一个放入背包
	 **/
	public void GetUpLastSelectThing () {
		if (!PeoplePlayer.instance.IfCanCook ()) {
			return;
		}
		if (lastSelectItem == null) {
			return;
		}
		// CheckPagIsFull(1) asks whether one more item fits in the bag.
		if (HandWupingManager.instance.CheckPagIsFull (1)) {
			LookImageManager.instance.ShowLookImage (ImageMsg.PackageFull);
			return;
		}
		Wuping wp = lastSelectItem.itemWp;
		// The item count and the total fall together, as they rise together in AddStoreThing, so
		// storeNum stays the sum of storeThings.
		currentYingdi.storeThings [wp] -= 1;
		currentYingdi.storeNum -= 1;
		lastSelectItem.SetItemValue (wp, currentYingdi.storeThings [wp]);
		HandWupingManager.instance.AddHandThing (wp, 1);
		HandWupingManager.instance.PlayAddThingSound (wp);
		ResetYingdiShow ();
		// Once the row reaches zero it is deselected and the take-out button hidden, so a further
		// press does nothing.
		if (lastSelectItem.initNum <= 0) {
			lastSelectItem.ClearSelect ();
			lastSelectItem = null;
			HideActionBtn ();
		}
	}

	private void AddStoreThing (Wuping wp, int num) {
		if (currentYingdi.storeThings.ContainsKey (wp)) {
			currentYingdi.storeThings [wp] += num;
		} else {
			currentYingdi.storeThings.Add (wp, num);
		}
		currentYingdi.storeNum += num;
		HandWupingItem item = GetItem (wp);
		item.SetItemValue (wp, currentYingdi.storeThings [wp]);
		// Applies the current filter, so a new row in a filtered view appears only if it matches.
		ShowByFilter (wp, item);
	}

	private HandWupingItem GetItem (Wuping wp) {
		if (!storeThingsItems.ContainsKey (wp)) {
			GameObject pf = PrefabUtil.ProducePrefab (prefabName);
			pf.transform.SetParent (gridParent);
			pf.transform.localScale = new Vector3 (1, 1, 1);
			HandWupingItem item = pf.GetComponent<HandWupingItem> ();
			item.storeThing = true;
			storeThingsItems.Add (wp, item);
		}
		return storeThingsItems [wp];
	}

	private void ShowByFilter (Wuping wp, HandWupingItem item) {
		// Food also covers items that must be killed first. An item that is both food and a trap
		// shows under filters 1 and 2, never under 3.
		bool food = Constants.foodParam.ContainsKey (wp) || Constants.needKill.ContainsKey (wp);
		bool trap = Constants.traps.ContainsKey (wp);
		if (lookOne == 1) {
			item.gameObject.SetActive (food);
		} else if (lookOne == 2) {
			item.gameObject.SetActive (trap);
		} else if (lookOne == 3) {
			item.gameObject.SetActive (!food && !trap);
		} else {
			item.gameObject.SetActive (true);
		}
	}

	// 营地上的存储物和肉的显示
	private void ResetYingdiShow () {
		if (currentYingdi.storeNum > 0) {
			currentYingdi.SetStoreObjShow ();
		} else {
			currentYingdi.SetStoreObjHidden ();
		}
		currentYingdi.CheckShowHomeMeats ();
		storeNumText.text = currentYingdi.GetStoreNumStr ();
	}
}
