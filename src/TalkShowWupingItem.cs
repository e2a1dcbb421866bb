/*
 * Brief notice for an item change, showing the item, its count and a type sprite. SetEnable resets
 * the alphas to 0 and sets showTime. FixedUpdate fades in at 4 alpha per second while more than a
 * quarter second remains, fades out in the last quarter second, then hides the object. Type 2 can
 * also show a lose-alarm badge, and LookAd opens the where-to-find tip for the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalkShowWupingItem : MonoBehaviour {

    private bool enable;

    public Image typeIcon;//传过来的图标类型：加，减
    public Image icon;//物品图标
    public Text numText;
    public Image loseAlarmIcon;//丢失警告

    private float showTime;
    private int currentType;
    private Wuping currentWp;

    private void FixedUpdate() {
        if (showTime > 0) {
            showTime -= Time.deltaTime;
            if (showTime > 0.25f) {
                // From 0, an element reaches full alpha in a quarter second; the checks stop
                // adding once alpha is 1 or more.
                if (typeIcon.color.a < 1) {
                    typeIcon.color = new Color(typeIcon.color.r, typeIcon.color.g, typeIcon.color.b, typeIcon.color.a + Time.deltaTime * 4f);
                }
                if (icon.color.a < 1) {
                    icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, icon.color.a + Time.deltaTime * 4f);
                }
                if (numText.color.a < 1) {
                    numText.color = new Color(numText.color.r, numText.color.g, numText.color.b, numText.color.a + Time.deltaTime * 4f);
                }
                if (currentType == 2) {
                    if (loseAlarmIcon.color.a < 1) {
                        loseAlarmIcon.color = new Color(loseAlarmIcon.color.r, loseAlarmIcon.color.g, loseAlarmIcon.color.b, loseAlarmIcon.color.a + Time.deltaTime * 4f);
                    }
                }
            }
            else {
                // Fade-out subtracts without a check, so from 1 it reaches about 0 over the final
                // quarter second.
                typeIcon.color = new Color(typeIcon.color.r, typeIcon.color.g, typeIcon.color.b, typeIcon.color.a - Time.deltaTime * 4f);
                icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, icon.color.a - Time.deltaTime * 4f);
                numText.color = new Color(numText.color.r, numText.color.g, numText.color.b, numText.color.a - Time.deltaTime * 4f);
                if (currentType == 2) {
                    loseAlarmIcon.color = new Color(loseAlarmIcon.color.r, loseAlarmIcon.color.g, loseAlarmIcon.color.b, loseAlarmIcon.color.a - Time.deltaTime * 4f);
                }
            }

            if (showTime <= 0) {
                SetDisable();
            }
        }
    }

    public void SetEnable(Wuping wp, int num, int type, float time, Sprite sp) {
        typeIcon.sprite = sp;
        currentType = type;
        currentWp = wp;
        showTime = time;
        icon.sprite = BuildUtil.GetWupingSprite(wp);
        numText.text = num + string.Empty;
        typeIcon.color = new Color(typeIcon.color.r, typeIcon.color.g, typeIcon.color.b, 0f);
        icon.color = new Color(icon.color.r, icon.color.g, icon.color.b, 0f);
        numText.color = new Color(numText.color.r, numText.color.g, numText.color.b, 0f);
        // The alarm badge shows only when all of these hold: type 2 or higher, an item listed in
        // couldFindWuping, a gameLevel above 0, and a current place whose findable list contains
        // the item. Its alpha is reset to 0 only in that case.
        if (type < 2 || !PlaceConstants.couldFindWuping.ContainsKey(wp)) {
            loseAlarmIcon.transform.parent.gameObject.SetActive(false);
        }
        else {
            if (GameData.gameLevel > 0) {
                if (PlaceManager.instance.placeData.ListCouldFindWupings().Contains(wp)) {
                    loseAlarmIcon.color = new Color(loseAlarmIcon.color.r, loseAlarmIcon.color.g, loseAlarmIcon.color.b, 0f);
                    loseAlarmIcon.transform.parent.gameObject.SetActive(true);
                }
                else {
                    loseAlarmIcon.transform.parent.gameObject.SetActive(false);
                }
            }
            else {
                loseAlarmIcon.transform.parent.gameObject.SetActive(false);
            }
        }
        this.gameObject.SetActive(true);
        enable = true;
    }

    public void SetDisable() {
        // Skipped while the component itself is disabled; also reached from FixedUpdate when
        // showTime runs out.
        if (!this.enabled) return;
        this.gameObject.SetActive(false);
        enable = false;
    }

    public void LookAd() {
        LookAdTipManager.instance.OpenWupingWhereTip(currentWp);
    }
}
