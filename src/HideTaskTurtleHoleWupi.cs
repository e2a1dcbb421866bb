/*
 * Offers a one-time inspection of a turtle hole while CatchTurtle is at status 0. Entering the
 * trigger shows the buttons until the hole has been looked at. LookDetail shows a 5 s text, hides
 * the buttons and sets status 1 once the text ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideTaskTurtleHoleWupi : BaseWupi
{
    /// <summary>
    /// Covers the 5 s before status 1 is saved. This is only a field of this instance and is not
    /// stored elsewhere.
    /// </summary>
    private bool isLooked;

    public override void LookDetail()
    {
        if (HideTaskManager.instance.GetTaskEnd(HideTask.CatchTurtle) == 0 && !isLooked)
        {
            isLooked = true;
            if (GameData.lang.Equals(Language.Chinese))
            {
                LookTextManager.instance.ShowLookTextWithTime("这是一个大乌龟洞,可能会有一直很大的甲鱼", 5f);
            }
            else if (GameData.lang.Equals(Language.ChineseFt))
            {
                LookTextManager.instance.ShowLookTextWithTime("這是一個大烏龜洞,可能會有一直很大的甲魚", 5f);
            }
            else
            {
                LookTextManager.instance.ShowLookTextWithTime("This is a big turtle hole.", 5f);
            }
            // The status is set 5 s later, when the 5 s text ends; isLooked keeps the buttons
            // hidden meanwhile.
            StartCoroutine(ChangeTaskStatus());
            buttons.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            // Once status is 1 or higher, the buttons never appear again.
            if (HideTaskManager.instance.GetTaskEnd(HideTask.CatchTurtle) > 0 || isLooked)
            {
                return;
            }
            else
            {
                buttons.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            // Only active buttons are hidden.
            if (buttons.activeSelf)
            {
                buttons.SetActive(false);
            }
        }
    }

    IEnumerator ChangeTaskStatus()
    {
        yield return new WaitForSeconds(5f);
        // Status 1 is what permanently stops OnTriggerEnter from showing the buttons.
        HideTaskManager.instance.SetTaskToEndWithPoint(HideTask.CatchTurtle, 1);
    }
}
