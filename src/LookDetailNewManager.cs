/*
 * Shows item gain, cost and shortage notices on a fixed ring of preset items, each notice taking
 * the next slot in turn. Gains and costs show for 3 seconds and shortages for 5, with type 0, 1 or
 * 2 passed to the item.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 物品变化提示：得到（加）、消耗（减）、缺少的物品。只负责显示，背包由调用方自己增减。
/// 提示条是预先摆好的一组 TalkShowWupingItem，轮流使用，全在显示时替换最早的一条。
/// </summary>
public class LookDetailNewManager : MonoBehaviour {

	public static LookDetailNewManager instance;

	public TalkShowWupingItem[] items;
	//类型图标：加、减、缺少
	public Sprite getSprite;
	public Sprite costSprite;
	public Sprite needSprite;

	private int nextIndex;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		for (int i = 0; i < items.Length; i++) {
			items [i].gameObject.SetActive (false);
		}
	}

	public void GetOneWuping (Wuping wp, int num) {
		ShowItem (wp, num, 0, 3f, getSprite);
	}

	public void GetSomeWuping (Dictionary<Wuping,int> things) {
		foreach (KeyValuePair<Wuping,int> p in things) {
			ShowItem (p.Key, p.Value, 0, 3f, getSprite);
		}
	}

	public void CostWuping (Dictionary<Wuping,int> things) {
		foreach (KeyValuePair<Wuping,int> p in things) {
			ShowItem (p.Key, p.Value, 1, 3f, costSprite);
		}
	}

	/**
	 *缺少的材料（只传缺的数量），显示久一些，能找到的物品带查找按钮
	 **/
	public void NeedWuping (Dictionary<Wuping,int> missing) {
		foreach (KeyValuePair<Wuping,int> p in missing) {
			ShowItem (p.Key, p.Value, 2, 5f, needSprite);
		}
	}

	private void ShowItem (Wuping wp, int num, int type, float time, Sprite sp) {
		items [nextIndex].SetEnable (wp, num, type, time, sp);
		// Wraps to 0: with four items, the fifth notice reuses the first slot even if it is still
		// showing.
		nextIndex = (nextIndex + 1) % items.Length;
	}
}
