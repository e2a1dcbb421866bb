/*
 * Fills the chest panel with a random handful of items from the map's chest pool and opens the bag
 * beside it. The panel reuses cells made from the bag's item prefab. Each item taken from a cell
 * reports through GetOneWuping, which closes the panel once every drawn unit is gone.
 * CloseBaoxiang also clears the player's isLookBaoxiang flag and hides the bag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宝箱面板：打开宝箱时从地图的宝箱物品里随机抽取，格子和背包用同一个预设，isBaoxiang为true，
/// 每点一次拿一个。拿完或者点关闭结束。
/// </summary>
public class BaoxiangManager : MonoBehaviour {

	public static BaoxiangManager instance;

	public GameObject baoxiangList;
	public Transform gridParent;
	private string prefabName = "Prefab/UI/HandWupingItem";
	private List<HandWupingItem> items = new List<HandWupingItem> ();
	// 宝箱里还剩的物品数量
	private int leftNum;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
	}

	/**
	 * 打开宝箱 随机抽3到5次，同时打开背包
	 **/
	public void OpenBaoxiang (BaoxiangWupi baoxiang) {
		List<Wuping> wupings = PlaceManager.instance.placeData.ListBaoxiangWupings ();
		Dictionary<Wuping,int> things = new Dictionary<Wuping, int> ();
		int times = Random.Range (3, 6);
		for (int i = 0; i < times; i++) {
			Wuping wp = wupings [Random.Range (0, wupings.Count)];
			if (things.ContainsKey (wp)) {
				things [wp] += 1;
			} else {
				things.Add (wp, 1);
			}
		}
		// 宝箱记录为已打开
		baoxiang.OpenBaoxiangAfter ();
		int n = 0;
		foreach (var t in things) {
			// Cells are kept between openings, and a new one is made only when this draw has more
			// distinct items than there are cells.
			if (n >= items.Count) {
				GameObject pf = PrefabUtil.ProducePrefab (prefabName);
				pf.transform.SetParent (gridParent);
				pf.transform.localScale = new Vector3 (1, 1, 1);
				HandWupingItem item = pf.GetComponent<HandWupingItem> ();
				item.isBaoxiang = true;
				items.Add (item);
			}
			// 先清空，格子才会换成新物品的图标
			items [n].SetItemValue (t.Key, 0);
			items [n].SetItemValue (t.Key, t.Value);
			n++;
		}
		// Cells left over from a bigger earlier chest are set to count 0, so they keep their last
		// item but show it empty.
		for (; n < items.Count; n++) {
			items [n].SetItemValue (items [n].itemWp, 0);
		}
		// This counts units, not cells. For example, draws A, B, A give two cells but leftNum 3,
		// so three takes close the panel.
		leftNum = times;
		PeoplePlayer.instance.isLookBaoxiang = true;
		baoxiangList.SetActive (true);
		HandWupingManager.instance.ShowHandThingList (false);
	}

	// 宝箱格子给出了一个物品
	public void GetOneWuping () {
		leftNum--;
		if (leftNum <= 0) {
			CloseBaoxiang ();
		}
	}

	public void CloseBaoxiang () {
		baoxiangList.SetActive (false);
		PeoplePlayer.instance.isLookBaoxiang = false;
		HandWupingManager.instance.HideHandThingList ();
	}
}
