/*
 * Fills one catch-list row with an item's sprite, name and four flag markers. It keeps the item so
 * its name can be relocalized later.
 */
using UnityEngine;
using UnityEngine.UI;

public class IndexCatchItem : MonoBehaviour {

	public Image catchIcon;
	public Text catchName;
	public GameObject[] catchEnable;
	private Wuping myWuping;

	public void ShowCatch (Wuping catchWp , int[] catchs) {
		myWuping = catchWp;
		catchIcon.sprite = BuildUtil.GetWupingSprite (catchWp);
		catchName.text = BuildUtil.GetWupingName (catchWp);
		// Flags beyond the number of markers are ignored. For example, {0,1,0,1} shows markers 1
		// and 3 and hides 0 and 2.
		for (int i = 0; i < catchs.Length; i++) {
			if(i < catchEnable.Length){
				if(catchs[i] > 0){
					catchEnable[i].SetActive(true);
				}else{
					catchEnable[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Relies on ShowCatch having stored myWuping first.
	/// </summary>
	public void ShowCatchText () { //show catch name
		catchName.text = BuildUtil.GetWupingName (myWuping);
	}
}
