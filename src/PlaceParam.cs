using UnityEngine;

/**
 * 地图上的一个静态物品（格子数据）
 */
public class PlaceParam
{
	public string wpTag;

	public float wpType;

	public Vector3 pos;

	// Negative mirrors the object; 0 means unit scale.
	public float scale;

	// 0 shown, 1 gathered or hidden.
	public int status;

	// Resources path of the prefab, also the pool key.
	public string prefabName;
}
