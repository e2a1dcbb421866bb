using UnityEngine;

/**
 * 地图物品的变化状态（按Tag存在PlaceManager.changeObjs中）
 */
public class PlaceChange
{
	public float wpType;

	// 0 shown, 1 gathered or hidden.
	public int status;

	// The day the object was changed.
	public int beChangeDay;

	// The day the object may come back.
	public int beRelifeNextDay;

	// Where the player moved the object; zero when it was never moved.
	public Vector3 newPos;
}
