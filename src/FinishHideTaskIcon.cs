/*
 * Shows a finished hidden task's icon; when tapped, it shows the localized finished-task text
 * filled in with that task's menu title.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishHideTaskIcon : MonoBehaviour {

    public Image icon;
    private HideTask hideTask;

    public void SetIcon(Sprite sprite, HideTask task) {
        icon.sprite = sprite;
        this.hideTask = task;
    }

    public void ShowHideTaskFinishTip() {
        LookTextManager.instance.ShowLookText(string.Format(LangUtil.GetValue(LangKey.HideTaskIsFinished), HideTaskUtil.GetTaskNameMenuTitle(hideTask)));
    }
}
