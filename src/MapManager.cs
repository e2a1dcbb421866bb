/*
 * Keeps minimap icons placed around the player and opens the full map panel. Each caller tag gets
 * one icon, made from a prefab under iconParent and kept in showIcons. Every frame, each icon is
 * given the player's world position to place itself. Awake must run before BuildNewItemShowIcon,
 * because it reads the map size that every icon receives. The map panel shows the level's map
 * image only when the saved map status is above zero, and it fills the findable-item list once per
 * manager.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// 小地图：中间是自己的箭头，营地、路标、物品等用ItemShowIcon按和玩家的距离显示，标识是调用者给的tag。
/// 点击小地图打开地图面板：买过地图(首次充值赠送)显示整张地图，下面列出本地图可以寻找的物品。
/// </summary>
public class MapManager : MonoBehaviour {

	public static MapManager instance;

	// 小地图上图标的父物体 (中心是玩家)，它的大小就是小地图的大小
	public RectTransform iconParent;
	public RectTransform myPosIcon;
	/// <summary>
	/// Copied from iconParent in Awake, so later size changes to iconParent are not seen.
	/// </summary>
	private float mapWidth, mapHeight;
	private string prefabName = "Prefab/UI/ItemShowIcon";
	/// <summary>
	/// Keyed by the caller's tag, one icon per tag; entries leave only through RemoveShowIcon.
	/// </summary>
	private Dictionary<string, ItemShowIcon> showIcons = new Dictionary<string, ItemShowIcon> ();

	// --- 地图面板
	public GameObject dituObj;
	public Image dituImage;
	// 没有地图时的提示 (首次充值赠送地图)
	public GameObject dituLockObj;
	public Transform findGrid;
	private string findPrefabName = "Prefab/UI/FindWupingItem";
	private bool findInit;

	void Awake () {
		if (instance == null) {
			instance = this;
		}
		mapWidth = iconParent.sizeDelta.x;
		mapHeight = iconParent.sizeDelta.y;
	}

	void Update () {
		Vector3 pos = PeoplePlayer.instance.transform.position;
		// All icons get the same player position and work out their own offset from it.
		foreach (var icon in showIcons) {
			icon.Value.SetIconPosition (pos);
		}
	}

	/**
	 * 添加地图图标 同一个tag再次添加时只更新
	 * type 0显示距离 1超出地图隐藏 2闪烁30秒后消失
	 **/
	public void BuildNewItemShowIcon (string tag, Vector3 pos, int type, Sprite sprite) {
		ItemShowIcon icon;
		if (showIcons.ContainsKey (tag)) {
			icon = showIcons [tag];
		} else {
			GameObject pf = PrefabUtil.ProducePrefab (prefabName);
			pf.transform.SetParent (iconParent);
			pf.transform.localScale = new Vector3 (1, 1, 1);
			icon = pf.GetComponent<ItemShowIcon> ();
			showIcons.Add (tag, icon);
		}
		// Runs for both new and reused icons, so a second call with the same tag updates the one
		// icon instead of adding another.
		icon.SetIconActive (tag, mapWidth, mapHeight, pos, type, sprite);
	}

	public void RemoveShowIcon (string tag) {
		if (showIcons.ContainsKey (tag)) {
			Destroy (showIcons [tag].gameObject);
			showIcons.Remove (tag);
		}
	}

	/**
	 * 自己的箭头指向移动方向 (x向右 y向上)
	 **/
	public void SetMyPosIconRotation (float x, float y) {
		// Vector3.Angle only returns 0 to 180, so the sign comes from y. For (0,-1) the angle is
		// 90 and becomes -90, pointing down.
		float angle = Vector3.Angle (new Vector3 (1, 0, 0), new Vector3 (x, y, 0));
		if (y < 0) {
			angle = -angle;
		}
		myPosIcon.localRotation = Quaternion.Euler (0, 0, angle);
	}

	/**
	 * 点击小地图 打开地图面板
	 **/
	public void OpenDitu () {
		// 练习关没有地图
		if (GameData.gameLevel == 0) {
			return;
		}
		if (PrefsUtil.GetDituStatus (GameData.gameLevel) > 0) {
			dituImage.sprite = Resources.Load (Constants.sceneDituMap [GameData.gameLevel], typeof(Sprite)) as Sprite;
			dituImage.gameObject.SetActive (true);
			dituLockObj.SetActive (false);
		} else {
			dituImage.gameObject.SetActive (false);
			dituLockObj.SetActive (true);
		}
		// The list is built only on the first open; later opens show the same rows.
		if (!findInit) {
			List<Wuping> wupings = PlaceManager.instance.placeData.ListCouldFindWupings ();
			for (int i = 0; i < wupings.Count; i++) {
				GameObject pf = PrefabUtil.ProducePrefab (findPrefabName);
				pf.transform.SetParent (findGrid);
				pf.transform.localScale = new Vector3 (1, 1, 1);
				pf.GetComponent<FindWupingItem> ().SetActive (wupings [i]);
			}
			findInit = true;
		}
		dituObj.SetActive (true);
		PeoplePlayer.instance.peopleSound.PlayOpenDitu ();
	}

	public void CloseDitu () {
		dituObj.SetActive (false);
		PeoplePlayer.instance.peopleSound.PlayCancelBoard ();
	}
}
