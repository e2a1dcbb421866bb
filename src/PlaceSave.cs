/**
 * 玩家摆放的物品（陷阱、箱子、营地、火堆、过滤器、路标、猎物）
 */
public class PlaceSave
{
	// The Wuping or BuildThing name of the object.
	public string wpName;

	public float x;

	public float y;

	public float z;

	// Each object's own state as text, for example "Wuping:n,Wuping:n".
	public string saveData;

	public int lastPutDay;

	public int checkPutDay;

	// Trap: 0 ready, 1 sprung, 2 broken. Box: 1 full.
	public int isEnd;
}
