/*
 * Shows an item's icon and name; LookAd opens the where-to-find tip for whichever item SetActive
 * last received.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindWupingItem : MonoBehaviour {

    public Image icon;
    public Text tip;

    private Wuping twp;

    public void SetActive(Wuping wp) {
        icon.sprite = BuildUtil.GetWupingSprite(wp);
        tip.text = BuildUtil.GetWupingName(wp);
        twp = wp;
    }

    public void LookAd() {
        LookAdTipManager.instance.OpenWupingWhereTip(twp);
    }
}
