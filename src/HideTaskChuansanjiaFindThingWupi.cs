/*
 * Places the spot for the pangolin's search and shows its two parts by the HelpChuansanjia stage:
 * only the hidden thing before stage 2, both at stage 2, and neither after it.
 */
using UnityEngine;

public class HideTaskChuansanjiaFindThingWupi : BaseWupi
{
	public GameObject hideThing;
	public GameObject chuanSanjia;

	public override void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild)
	{
		nameTag = tag;
		transform.position = pos;
		transform.localScale = new Vector3 (1, 1, 1);
		gameObject.SetActive (true);
		isShow = true;

		int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpChuansanjia);
		if (st > 2) {
			hideThing.SetActive (false);
			chuanSanjia.SetActive (false);
		} else if (st == 2) {
			hideThing.SetActive (true);
			chuanSanjia.SetActive (true);
		} else {
			hideThing.SetActive (true);
			chuanSanjia.SetActive (false);
		}
	}
}
