/*
 * Small list entry for one hidden task: SetActive sets the icon, SetTitle writes the progress
 * title, and a tap opens the big board for the last stored progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 任务小内容展示
/// </summary>
public class HideTaskSmallItem : MonoBehaviour {

    public Text contentText;
    public Image taskImage;

    private HideTask myHideTask;
    private int myEnd;

    public void SetActive(HideTask hideTask) {
        this.myHideTask = hideTask;
        this.taskImage.sprite = HideTaskUtil.GetTaskIconSprite(hideTask);
    }

    /// <summary>
    /// 顺便还检查一下小任务是否终结 执行任务完成操作 （每秒都检测）
    /// </summary>
    public void SetTitle(HideTask hideTask, int end) {
        if (HideTaskContants.hideTaskEnd[hideTask] == end) {//任务已经结束 要把这里设置成不可用
            // Hands the finish to HideTaskManager and returns before myEnd or the title change, so
            // the last shown progress stays.
            HideTaskManager.instance.SetFinishHideTask(hideTask, false);
            return;
        }
        myEnd = end;
        this.contentText.text = HideTaskUtil.GetTaskNameTaskTitle(hideTask, end);
    }

    public void SetHidden() {
        this.gameObject.SetActive(false);
    }

    public void ShowBigBoard() {
        HideTaskManager.instance.ShowBigBoard(myHideTask, myEnd);
    }

    public void ShowPointTip() {
        StartCoroutine(LazyPointShow());
    }

    /// <summary>
    /// Waits one frame, then gives this entry's RectTransform to the pointer-tip manager.
    /// </summary>
    private IEnumerator LazyPointShow() {
        yield return null;
        PointTipNewManager.instance.GiveThePointTip(gameObject.GetComponent<RectTransform>(), PointTipTime.NormalTime);
    }
}
