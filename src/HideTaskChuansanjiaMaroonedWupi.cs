/*
 * Places the stuck pangolin and its stone. Both show while the HelpChuansanjia stage is below 2
 * and both hide from then on, while EndHelpChuansanjia hides only the stone.
 */
using UnityEngine;

public class HideTaskChuansanjiaMaroonedWupi : BaseWupi
{
	public GameObject maroonedStone;
	public GameObject chuanSanjia;

	public void EndHelpChuansanjia(){
		maroonedStone.SetActive (false);
	}

	public override void BeShow(Vector3 pos, float scal, string tag, int status, bool isFirstBuild)
	{
		nameTag = tag;
		transform.position = pos;
		transform.localScale = new Vector3 (1, 1, 1);
		gameObject.SetActive (true);
		isShow = true;

		int st = HideTaskManager.instance.GetTaskEnd (HideTask.HelpChuansanjia);
		if (st < 2) {
			maroonedStone.SetActive (true);
			chuanSanjia.SetActive (true);
		} else {
			maroonedStone.SetActive (false);
			chuanSanjia.SetActive (false);
		}
	}
}
