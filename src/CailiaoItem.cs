/*
 * Fills one material slot with an item's sprite and an "available / required" count, where
 * available is the hand count plus, when the player's last yingdi exists, the amount stored there.
 * The count text turns dark red when required exceeds available, and green otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class CailiaoItem : MonoBehaviour {

    public Image cailiaoImage;
    public Text cailiaoNum;

    public Wuping currentWp;

    private int totalNum;
    private int currentNum;

    public void SetCailiaoEnable(Wuping wp, int num) {
        currentWp = wp;
        Sprite sprite = BuildUtil.GetWupingSprite(wp);
        cailiaoImage.sprite = sprite;
        totalNum = HandWupingManager.instance.GetHandThingNum(wp);

        if (PeoplePlayer.instance.lastMyYingdi != null) {
            totalNum += PeoplePlayer.instance.lastMyYingdi.GetNumByWuping(wp);
        }

        currentNum = num;
        cailiaoNum.text = totalNum + " / " + currentNum;
        if (currentNum > totalNum) {
            cailiaoNum.color = new Color(0.5f, 0.25f, 0.25f, 1.0f);
        }
        else {
            cailiaoNum.color = new Color(0.0f, 1.0f, 0.0f, 1.0f);
        }
        this.gameObject.SetActive(true);
    }

    public void SetCailiaoDisable() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns required minus available from the last SetCailiaoEnable call: needing 5 with 3
    /// available gives 2, and zero or less means enough.
    /// </summary>
    public int ifLoseCailiao() {
        return currentNum - totalNum;
    }

    public void ShowWupingName() {
        GMManager.instance.ShowText("『" + BuildUtil.GetWupingName(currentWp) + "』", 2.0f);
    }

}
