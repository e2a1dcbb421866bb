/*
 * One ingredient in a recipe display. iconBackShadow fills with owned over needed, and the icon
 * dims to 0.62 alpha while short; for example, owning 1 of 4 gives a 0.25 fill. With ifTaskCount
 * set, Update polls every half second, counts only hand items and redraws only when that count
 * changes. Otherwise, each CheckVisiable call counts hand plus yingdi and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NeedCailiaoChildEnity : MonoBehaviour {

    public Wuping needWpType;
    public int needWpNum;
    public Image iconBackShadow;
    public Image iconShadowImage;
    public bool ifTaskCount;

    private int lastCount = -1;
    private float taskCheckTime = 0.5f;

    private void Awake() {
        CheckVisiable();
    }

    private void Update() {
        if (ifTaskCount) {
            taskCheckTime -= Time.deltaTime;
            if (taskCheckTime <= 0f) {
                CheckVisiable();
                taskCheckTime = 0.5f;
            }
        }
    }

    /// <summary>
    /// Always counts hand plus the last yingdi, whatever ifTaskCount says, so the result can differ
    /// from what a task-count icon shows.
    /// </summary>
    public bool ifEnough() {
        int num = HandWupingManager.instance.GetHandThingNum(needWpType);
        if (PeoplePlayer.instance.lastMyYingdi != null) {
            num += PeoplePlayer.instance.lastMyYingdi.GetNumByWuping(needWpType);
        }
        if (num < needWpNum) {
            return false;
        }
        return true;
    }

    public bool CheckVisiableBySingle(Wuping wp) {
        if (!needWpType.Equals(wp)) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only the presence of the key matters, not its amount.
    /// </summary>
    public bool CheckVisiableByCailiao(Dictionary<Wuping, int> cailiao) {
        if (!cailiao.ContainsKey(needWpType)) {
            return false;
        }
        return true;
    }

    public void CheckVisiable() {
        // Also skipped while inactive, so a task-count icon's lastCount is not updated then.
        if (!this.isActiveAndEnabled) return;
        int num = HandWupingManager.instance.GetHandThingNum(needWpType);

        if (!ifTaskCount) {
            if (PeoplePlayer.instance.lastMyYingdi != null) {
                num += PeoplePlayer.instance.lastMyYingdi.GetNumByWuping(needWpType);
            }
        }
        else {
            if (lastCount == num) {
                return;
            }
            lastCount = num;
        }



        iconShadowImage.sprite = BuildUtil.GetWupingSprite(needWpType);
        float percent = 1f;
        if (num < needWpNum) {
            percent = (float)num / (float)needWpNum;
            iconShadowImage.color = new Color(1, 1, 1, 0.62f);
        }
        else {
            iconShadowImage.color = new Color(1, 1, 1, 1);
        }
        iconBackShadow.fillAmount = percent;

    }
}
