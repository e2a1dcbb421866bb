/*
 * One recipe entry that combines its ingredient children with a tool need. It sets every image in
 * images to 0.95 alpha when all needs are met, and 0.75 otherwise. CheckVisibleBySingle and
 * CheckVisibleByCailiao run that full check only if a changed item concerns one of the children,
 * and CheckVisibleByKnife only if a knife or fire is needed. Each returns early while the entry is
 * inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示一个需求中的所有材料看看性材料够不够，形状刀有没有
/// </summary>
public class NeedCailiaoEnity : MonoBehaviour {

    /// <summary>
    /// 显示材料的孩子
    /// </summary>
    public NeedCailiaoChildEnity[] cailiaos;

    /// <summary>
    /// 用来设置成材料够或者不够的image
    /// </summary>
    public Image[] images;

    /// <summary>
    /// 这个item是否需要刀
    /// </summary>
    public bool needKnife;

    /// <summary>
    /// 这个item是否需要火
    /// </summary>
    public bool needFire;

    /// <summary>
    /// 刀背景的image
    /// </summary>
    public Image knifeBackImage;

    /// <summary>
    /// 刀的icon image
    /// </summary>
    public Image knifeIconImage;

    public int buildId;

    private Color knifeDisableColor = new Color(0.59f, 0.6f, 0.38f, 1f);
    private Color knifeEnableColor = new Color(0.97f, 1f, 0.65f, 1f);

    /// <summary>
    /// 我想知道服务器所说的有变动的材料是否在我的需求面板里面有。如果有，那么需要检查是否材料都够啦
    /// </summary>
    public void CheckVisibleBySingle(Wuping wp) {
        if (!this.isActiveAndEnabled) return;
        bool ifNeedCheck = false;
        // The loop does not stop at the first match; any match triggers one full check.
        for (int i = 0; i < cailiaos.Length; i++) {
            if (cailiaos[i].CheckVisiableBySingle(wp)) {
                ifNeedCheck = true;
            }
        }
        if (ifNeedCheck) {
            CheckVisible();
        }
    }

    public void CheckVisibleByCailiao(Dictionary<Wuping, int> cailiao) {
        if (!this.isActiveAndEnabled) return;
        bool ifNeedCheck = false;
        for (int i = 0; i < cailiaos.Length; i++) {
            if (cailiaos[i].CheckVisiableByCailiao(cailiao)) {
                ifNeedCheck = true;
            }
        }
        if (ifNeedCheck) {
            CheckVisible();
        }
    }

    /// <summary>
    /// needKnife wins over needFire. A knife counts when ToolDefaultManager's knife object is
    /// active, and a fire counts when the player has a last fire. The same knife images show either
    /// result, and they are left unchanged when neither is needed.
    /// </summary>
    public bool CheckKnifeVisible() {
        if (this.needKnife) {
            if (ToolDefaultManager.instance.knife.gameObject.activeSelf) {
                ShowKnifeEnable();
                return true;
            }
            else {
                ShowKnifeDisable();
                return false;
            }
        }
        else if (this.needFire) {
            if (PeoplePlayer.instance.lastMyFire != null) {
                ShowKnifeEnable();
                return true;
            }
            else {
                ShowKnifeDisable();
                return false;
            }
        }
        return true;
    }

    private void ShowKnifeEnable() {
        // Entries without knife images skip the recolouring but still report the result.
        if (knifeBackImage != null && knifeIconImage != null) {
            knifeBackImage.color = knifeEnableColor;
            knifeIconImage.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    private void ShowKnifeDisable() {
        if (knifeBackImage != null && knifeIconImage != null) {
            knifeBackImage.color = knifeDisableColor;
            knifeIconImage.color = new Color(1f, 1f, 1f, 0.56f);
        }
    }

    /// <summary>
    /// 检查材料和刀是否够，可以的话，该item点击后进入建造，否则材料或者刀会闪烁提示
    /// </summary>
    public void CheckVisible() {
        if (!this.isActiveAndEnabled) return;
        bool cailiaoEnough = true;
        for (int i = 0; i < cailiaos.Length; i++) {
            // Each child redraws its own icon first; "enough" then rests on ifEnough, which counts
            // hand plus yingdi for every child.
            cailiaos[i].CheckVisiable();//如果材料数量发生变动，那么材料icon会检测自己是否满足需求
            if (!cailiaos[i].ifEnough()) {
                cailiaoEnough = false;
            }
        }

        bool knifeEnough = CheckKnifeVisible();

        // All children and the tool check run before any image is recoloured, so one shortfall
        // dims them all.
        for (int i = 0; i < images.Length; i++) {
            if (cailiaoEnough && knifeEnough) {
                images[i].color = new Color(1, 1, 1, 0.95f);
            }
            else {
                images[i].color = new Color(1, 1, 1, 0.75f);
            }
        }
    }

    public void CheckVisibleByKnife() {
        if (!needKnife && !needFire) {
            return;
        }
        CheckVisible();
    }
}
