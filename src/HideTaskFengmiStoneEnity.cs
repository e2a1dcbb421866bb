/*
 * Lets the player set three ShuihuluHua items at this spot to start the honey-bee sequence.
 * Entering the trigger shows the buttons only once TasteOfHoney has started and no placement or
 * bee run is under way. PutFollow takes the items, then after one second shows the flowers and
 * calls fengmiWupi.SetMifengGo. SetMifengGo later calls HideFollow to remove the flowers again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideTaskFengmiStoneEnity : MonoBehaviour
{
    public HideTaskFengmiWupi fengmiWupi;
    public GameObject buttons;
    public GameObject flowObjs;

    /// <summary>
    /// The three early returns keep the buttons hidden in three cases: the flowers are already
    /// shown, the bees are flying, or fengcao.canCaijiFengmi is already true.
    /// </summary>
    private void OnTriggerEnter(Collider collider)
    {
        if (flowObjs.activeSelf)
        {
            return;
        }
        if (fengmiWupi.mifengGo)
        {
            return;
        }
        if (fengmiWupi.fengcao.canCaijiFengmi)
        {
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            int status = HideTaskManager.instance.GetTaskEnd(HideTask.TasteOfHoney);
            if (status > 0)
            {
                buttons.SetActive(true);
            }
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            buttons.SetActive(false);
        }
    }

    public void LookDetail()
    {
        if (Language.Chinese.Equals(GameData.lang))
        {
            LookTextManager.instance.ShowLookText("花放这应该会吸引到蜜蜂");
        }
        else if (Language.ChineseFt.Equals(GameData.lang))
        {
            LookTextManager.instance.ShowLookText("花放這應該會吸引到蜜蜂");
        }
        else
        {
            LookTextManager.instance.ShowLookText("Put the flower here, it will attract the bees.");
        }
    }

    public void PutFollow()
    {
        HandWupingManager hwm = HandWupingManager.instance;
        Dictionary<Wuping, int> lack = new Dictionary<Wuping, int>();
        lack.Add(Wuping.ShuihuluHua, 3);
        // When CheckIfLoseCailiao returns true for the need of three ShuihuluHua, the method stops
        // before anything is taken or started.
        if (hwm.CheckIfLoseCailiao(lack))
        {
            return;
        }
        PeoplePlayer.instance.ToDoGiveWaterByOther(Wuping.ShuihuluHua);
        HandWupingManager.instance.RemoveHandThing(Wuping.ShuihuluHua, 3);
        PeoplePlayer.instance.peopleSound.PlayCaijiAudio();
        LookDetailNewManager.instance.CostWuping(new Dictionary<Wuping, int>() {
                { Wuping.ShuihuluHua, 3},
            });
        buttons.SetActive(false);
        // The one-second wait in EndPutFollow passes before the flowers appear and the bees start,
        // and their own timers count from then.
        StartCoroutine(EndPutFollow());
    }

    public void HideFollow()
    {
        // HideTaskFengmiWupi calls this when the bees turn back, four seconds after SetMifengGo.
        flowObjs.SetActive(false);
    }

    IEnumerator EndPutFollow()
    {
        yield return new WaitForSeconds(1f);
        flowObjs.SetActive(true);
        PeoplePlayer.instance.ToEndGiveWaterByOther();
        fengmiWupi.SetMifengGo();
    }
}
