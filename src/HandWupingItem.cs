/*
 * One backpack or storage slot. SetItemValue hides the slot for a count of zero or less and resets
 * initNum. It performs full setup only when initNum is not positive, and otherwise just rewrites
 * the count. A tap on a chest slot moves one item into the hand. On any other slot, a tap toggles
 * selection through the hand or store manager, which keeps a lastSelectItem and shows or hides
 * action buttons for the selected item.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背包每一个格子的脚本
/// </summary>
public class HandWupingItem : MonoBehaviour {

    private Image itemBackImage;
    public Text itemName;
    public Text itemNum;
    public Image itemHeader;

    public Wuping itemWp;
    public int initNum;

    public bool beSelect;
    public bool storeThing;

    public GameObject addShiwuObj;
    public GameObject addWaterObj;
    public GameObject addHealthObj;

    public Text addShiwuNum;
    public Text addWaterNum;
    public Text addHealthNum;

    public bool isBaoxiang;

    void Awake() {
        itemBackImage = GetComponent<Image>();
    }

    public void SetItemValue(Wuping wp, int num) {
        if (num <= 0) {
            initNum = 0;
            this.gameObject.SetActive(false);
            return;
        }
        if (initNum <= 0) {//未初始化，初始化 否则什么都不做，只改变数量
            itemWp = wp;
            itemName.text = BuildUtil.GetWupingName(itemWp);
            itemHeader.sprite = BuildUtil.GetWupingSprite(itemWp);
            itemHeader.GetComponent<RectTransform>().sizeDelta = HandWupingManager.instance.GetWupingHW(wp);
            // Entries 2, 3 and 4 of the foodParam row fill the shiwu, water and health badges,
            // each shown only for a positive value; items without a row hide all three.
            if (Constants.foodParam.ContainsKey(itemWp)) {
                float shiwu = Constants.foodParam[itemWp][2];
                float water = Constants.foodParam[itemWp][3];
                float health = Constants.foodParam[itemWp][4];

                if (shiwu > 0) {
                    addShiwuNum.text = shiwu + string.Empty;
                    addShiwuObj.SetActive(true);
                }
                else {
                    addShiwuObj.SetActive(false);
                }

                if (water > 0) {
                    addWaterNum.text = water + string.Empty;
                    addWaterObj.SetActive(true);
                }
                else {
                    addWaterObj.SetActive(false);
                }

                if (health > 0) {
                    addHealthNum.text = health + string.Empty;
                    addHealthObj.SetActive(true);
                }
                else {
                    addHealthObj.SetActive(false);
                }
            }
            else {
                addShiwuObj.SetActive(false);
                addWaterObj.SetActive(false);
                addHealthObj.SetActive(false);
            }
            this.gameObject.SetActive(true);
        }
        // Runs on every positive call, so a slot that is already set up only changes its count.
        initNum = num;
        itemNum.text = initNum + string.Empty;
    }

    //点击后的逻辑
    public void SelectThis() {
        // Chest slots hand over one item per click, and only when CheckPagIsFull(1) is false.
        // Otherwise the "package full" text is shown.
        if (isBaoxiang) {
            // Checks for room for one item, then adds it to the hand, reports it to task tracking,
            // plays the sound and tells BaoxiangManager before lowering this slot's count; the
            // slot hides when the count reaches zero.
            if (!HandWupingManager.instance.CheckPagIsFull(1)) {
                HandWupingManager.instance.AddHandThing(itemWp, 1);
                TaskManager.instance.CheckGetSomeThing(itemWp, 1);
                HandWupingManager.instance.PlayAddThingSound(itemWp);
                initNum = initNum - 1;
                BaoxiangManager.instance.GetOneWuping();
                itemNum.text = initNum + string.Empty;
                if (initNum <= 0) {
                    this.gameObject.SetActive(false);
                }
            }
            else {
                GMManager.instance.ShowText(LangUtil.GetValue(LangKey.PackageIsFull), 2.0f);
            }
        }
        else {
            // Non-chest taps are ignored while IfCanCook returns false, so the selection and the
            // action buttons stay as they were.
            if (!PeoplePlayer.instance.IfCanCook()) return;
            // A second tap on the selected slot clears the manager's selection and hides its
            // buttons. A tap on another slot first clears the previous slot through ClearSelect,
            // then records this one and shows buttons for its item.
            if (beSelect) {
                if (!storeThing) {
                    HandWupingManager.instance.lastSelectItem = null;
                    HandWupingManager.instance.HideActionBtn();
                }
                else {
                    StoreWupingManager.instance.lastSelectItem = null;
                    StoreWupingManager.instance.HideActionBtn();
                }
            }
            else {
                if (!storeThing) {
                    if (HandWupingManager.instance.lastSelectItem != null) {
                        HandWupingManager.instance.lastSelectItem.ClearSelect();
                    }
                    HandWupingManager.instance.lastSelectItem = this;
                    HandWupingManager.instance.ShowActionBtn(itemWp);
                }
                else {
                    if (StoreWupingManager.instance.lastSelectItem != null) {
                        StoreWupingManager.instance.lastSelectItem.ClearSelect();
                    }
                    StoreWupingManager.instance.lastSelectItem = this;
                    StoreWupingManager.instance.ShowActionBtn(itemWp);
                }
            }
            // Toggled after the manager is updated; the background darkens to grey while selected
            // and returns to white otherwise.
            beSelect = !beSelect;

            if (beSelect) {
                itemBackImage.color = new Color(0.44f, 0.44f, 0.44f, 1f);
            }
            else {
                itemBackImage.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }

    /// <summary>
    /// Only resets the look and the flag; the manager's lastSelectItem is left to the caller.
    /// </summary>
    public void ClearSelect() {
        if (!beSelect) return;
        itemBackImage.color = new Color(1f, 1f, 1f, 1f);
        beSelect = false;
    }


}
