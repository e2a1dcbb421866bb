/*
 * Runs the HelpOldMan hidden task at one spot, driven by the task status in HideTaskManager. At
 * status 0 the old man mumbles, and after 2 s the status becomes 1 and a water button appears.
 * OldManDrinkWater takes one filled water box, plays the dialogue in StartTalk and sets status 2.
 * BeShow picks the living man, the body or the grave from the status and moves status 6 to 7.
 * Entering at 7 plays the long monologue in FindOldManDie, which ends at status 9 with a bury
 * button, and StartMaiZang finishes at 10.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HideTaskOldManWupi : BaseWupi
{
    public GameObject manLiveObj;
    public GameObject manDieObj;
    public GameObject fenmuObj;
    public GameObject dogObj;
    public Transform mousePoint;
    public GameObject waterBtn;
    public GameObject maizaBtn;
    public GameObject drinkWaterObj;
    /// <summary>
    /// True from the moment water is given until StartTalk ends, so re-entering the trigger during
    /// the dialogue does not restart SecondSee or the later branches.
    /// </summary>
    private bool isTalking;
    public AudioSource audioSource;
    /// <summary>
    /// Seconds left before Update calls LookImageManager.ResetMouse, after the LoseWater image was
    /// shown for the old man.
    /// </summary>
    private float oldManBackSayTime;

    private void OnTriggerEnter(Collider collider)
    {
        // While inDangerNum is above zero only the warning shows, and no task step runs.
        if (Tags.Player.Equals(collider.tag) && PeoplePlayer.instance.inDangerNum > 0)
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.DangerAnimalLookAtMe));
            return;
        }
        if (Tags.Player.Equals(collider.tag))
        {
            if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) == 0)
            {
                FirstSee();
                // ChangeTaskStart sets status 1 after 2 s and calls SecondSee itself, so a player
                // still standing here gets the water button without leaving and re-entering.
                StartCoroutine(ChangeTaskStart());
            }
            else if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) < 2 && !isTalking)
            {
                SecondSee();
            }
            else if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) == 7 && !isTalking)
            {
                // Status 7 is reached only through BeShow, which moves 6 to 7 when the dog is
                // shown.
                SoundUtil.Play(audioSource);
                // Background volume stays at 0 for the whole monologue, and FindOldManDie sets it
                // back to 1.
                ScenePlayBackSound.instance.SetVolumn(0f);
                StartCoroutine(FindOldManDie());
                PeoplePlayer.instance.isTalking = true;
                PeoplePlayer.instance.ToIdle();
            }
            else if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) == 9 && !isTalking)
            {
                // At status 9 the bury button returns each time the player comes back, because
                // OnTriggerExit hides it at that status.
                maizaBtn.SetActive(true);
            }
        }
    }

    IEnumerator MaizangEnd()
    {
        yield return new WaitForSeconds(2f);
        manLiveObj.SetActive(false);
        manDieObj.SetActive(false);
        fenmuObj.SetActive(true);
        maizaBtn.SetActive(false);
        PeoplePlayer.instance.ToEndGiveWaterByOther();
        // Status 10 makes BeShow show the grave from then on, and no OnTriggerEnter branch matches
        // it.
        ChangeTaskStatus(10);
    }

    public void StartMaiZang()
    {
        // The ToEndGiveWaterByOther call at the end of MaizangEnd closes this action, 2 s later.
        PeoplePlayer.instance.ToDoGiveByOther();
        StartCoroutine(MaizangEnd());
    }

    private void OnTriggerExit(Collider collider)
    {
        if (Tags.Player.Equals(collider.tag))
        {
            // Leaving hides only the button that belongs to the current status, the water button
            // for 0 or 1 and the bury button for 9.
            if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) < 2)
            {
                waterBtn.SetActive(false);
            }
            else if (HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan) == 9)
            {
                maizaBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each language branch uses the same waits, so from the call to status 9 takes about 80.5 s, a
    /// 2 s lead-in plus 78.5 s of lines.
    /// </summary>
    IEnumerator FindOldManDie()
    {
        yield return new WaitForSeconds(2f);
        // With status at 8, entering the trigger matches no branch, so the sequence is not started
        // again while it plays.
        ChangeTaskStatus(8);
        if (GameData.lang.Equals(Language.Chinese))
        {
            LookTextManager.instance.ShowLookText("可怜的老人");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("你的爱犬我带来了");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("可你没有撑到最后");
            // The rain starts right after the third line, and the 9 s pause lets it set in before
            // the next line.
            WeatherManager.instance.HelpOldManTaskToRain();
            yield return new WaitForSeconds(9f);
            LookTextManager.instance.ShowLookText("花开了，会有凋谢的一天");
            yield return new WaitForSeconds(3.5f);
            // Timed lines last 4.5 s and are followed by a 6 s wait, which leaves a 1.5 s gap
            // before the next line.
            LookTextManager.instance.ShowLookTextWithTime("星星是璀璨的，也会有消失光芒的一天", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("这个地球，太阳，银河系");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("甚至连整个宇宙，都有死亡的时候", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("人的一生和这些相比，简直就像是刹那间的事", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("在那样一个瞬间，人降生了");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("笑着、哭着");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("战斗、伤害");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("喜悦、悲伤");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("憎恶、爱");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("一切都只是刹那间的邂逅", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("而最后都要归入死的永眠", 4.5f);
            yield return new WaitForSeconds(12f);
            LookTextManager.instance.ShowLookText("可怜的狗");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("我要埋葬你的主人了");
        }
        else if (GameData.lang.Equals(Language.ChineseFt))
        {
            LookTextManager.instance.ShowLookText("可憐的老人");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("你的愛犬我帶來了");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("可你沒有撐到最後");
            WeatherManager.instance.HelpOldManTaskToRain();
            yield return new WaitForSeconds(9f);
            LookTextManager.instance.ShowLookText("花開了，會有凋謝的一天");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("星星是璀璨的，也會有消失光芒的一天", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("這個地球，太陽，銀河系");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("甚至連整個宇宙，都有死亡的時候", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("人的一生和這些相比，簡直就像是刹那間的事", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("在那樣一個瞬間，人降生了");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("笑著、哭著");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("戰鬥、傷害");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("喜悅、悲傷");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("憎惡、愛");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("一切都只是刹那間的邂逅", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("而最後都要歸入死的永眠", 4.5f);
            yield return new WaitForSeconds(12f);
            LookTextManager.instance.ShowLookText("可憐的狗");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("我要埋葬你的主人了");
        }
        else
        {
            LookTextManager.instance.ShowLookText("Poor old man.");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("Your dog, I brought it back.");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("But you are dead.");
            WeatherManager.instance.HelpOldManTaskToRain();
            yield return new WaitForSeconds(9f);
            LookTextManager.instance.ShowLookText("The flowers bloom, then wither away");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("Stars are bright, but they will disappear", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("The Earth, the Sun, and the Galaxy");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("Even the whole universe will die one day", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("Compared to these things, life is so short", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookText("At that moment, man was born");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("Smile, cry");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("Fight, hurt");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("Happiness, sadness");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookText("Hate and love");
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowLookTextWithTime("All these things happened just in an instant", 4.5f);
            yield return new WaitForSeconds(6f);
            LookTextManager.instance.ShowLookTextWithTime("Finally, all will be leaded to eternal sleep", 4.5f);
            yield return new WaitForSeconds(12f);
            LookTextManager.instance.ShowLookText("Poor dog.");
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowLookText("I am going to bury your owner.");
        }
        // These closing steps run after whichever language branch played.
        ScenePlayBackSound.instance.SetVolumn(1f);
        // From status 9, OnTriggerEnter and OnTriggerExit show and hide maizaBtn.
        ChangeTaskStatus(9);
        maizaBtn.SetActive(true);
        PeoplePlayer.instance.isTalking = false;
    }

    /// <summary>
    /// Starts after a 2 s wait for the giving action, then ends it. The lines alternate between two
    /// patterns: the old man speaks through SetOtherMouse(mousePoint) and ShowOtherText, and the
    /// player answers through ResetMouse and ShowLookText. Each branch takes about 30.5 s in total
    /// before status 2 is set.
    /// </summary>
    IEnumerator StartTalk()
    {
        yield return new WaitForSeconds(2f);
        drinkWaterObj.SetActive(false);
        PeoplePlayer.instance.ToEndGiveWaterByOther();
        if (GameData.lang.Equals(Language.Chinese))
        {
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("谢谢你..年轻人", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("我..时间不多了", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("希望你..能帮我", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("什么事");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("我和爱犬..遭遇了狼群..走散了", 4f);
            yield return new WaitForSeconds(4.5f);
            LookTextManager.instance.ShowOtherText("我侥幸逃脱..但受伤很严重", 2.5f);
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowOtherText("希望你..能帮我找到它", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("我该去哪找");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("走散的地方..是在东边", 3f);
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowOtherText("拜托了..尽快帮我找到", 2f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("放心吧，我会尽快找到它");
            yield return new WaitForSeconds(2.5f);
        }
        else if (GameData.lang.Equals(Language.ChineseFt))
        {
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("謝謝你..年輕人", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("我..時間不多了", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("希望你..能幫我", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("什麽事");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("我和愛犬..遭遇了狼群..走散了", 4f);
            yield return new WaitForSeconds(4.5f);
            LookTextManager.instance.ShowOtherText("我僥幸逃脫..但受傷很嚴重", 2.5f);
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowOtherText("希望你..能幫我找到它", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("我該去哪找");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("走散的地方..是在東邊", 3f);
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowOtherText("拜托了..盡快幫我找到", 2f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("放心吧，我會盡快找到它");
            yield return new WaitForSeconds(2.5f);
        }
        else
        {

            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("Thank you.. young people.", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("I don't.. have much time.", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ShowOtherText("I hope you.. can help me.", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("What's up?");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("The dog..a wolf group..gone away", 4f);
            yield return new WaitForSeconds(4.5f);
            LookTextManager.instance.ShowOtherText("I.. escape..but hurt..serious.", 2.5f);
            yield return new WaitForSeconds(3f);
            LookTextManager.instance.ShowOtherText("I hope you..can help me..find it.", 2f);
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("Where should I go?");
            yield return new WaitForSeconds(2.5f);
            LookTextManager.instance.SetOtherMouse(mousePoint);
            LookTextManager.instance.ShowOtherText("The place to go.. is east", 3f);
            yield return new WaitForSeconds(3.5f);
            LookTextManager.instance.ShowOtherText("Please..help me find it soon.", 2f);
            LookTextManager.instance.ResetMouse();
            LookTextManager.instance.ShowLookText("I will find it as soon as possible.");
            yield return new WaitForSeconds(2.5f);
        }
        // Clearing both talking flags and setting status 2 happens only here, at the end of the
        // dialogue.
        isTalking = false;
        PeoplePlayer.instance.isTalking = false;
        // At status 2, neither the 0 branch nor the below-2 branch in OnTriggerEnter applies any
        // more, so the water request stops.
        ChangeTaskStatus(2);
    }

    /// <summary>
    /// Consumes exactly one filled box. When the player holds both kinds, the bamboo box is taken
    /// first.
    /// </summary>
    public void OldManDrinkWater()
    {
        if (HandWupingManager.instance.GetHandThingNum(Wuping.BambooBoxWithWater) > 0
            || HandWupingManager.instance.GetHandThingNum(Wuping.ShupiBoxWithWater) > 0)
        {
            if (HandWupingManager.instance.GetHandThingNum(Wuping.BambooBoxWithWater) > 0)
            {
                HandWupingManager.instance.RemoveHandThing(Wuping.BambooBoxWithWater, 1);
                LookDetailNewManager.instance.CostWuping(new Dictionary<Wuping, int>() {
                    { Wuping.BambooBoxWithWater, 1},
                });
                PeoplePlayer.instance.ToDoGiveWaterByOther(Wuping.BambooBoxWithWater);
            }
            else if (HandWupingManager.instance.GetHandThingNum(Wuping.ShupiBoxWithWater) > 0)
            {
                HandWupingManager.instance.RemoveHandThing(Wuping.ShupiBoxWithWater, 1);
                LookDetailNewManager.instance.CostWuping(new Dictionary<Wuping, int>() {
                    { Wuping.ShupiBoxWithWater, 1},
                });
                PeoplePlayer.instance.ToDoGiveWaterByOther(Wuping.ShupiBoxWithWater);
            }
            // The shared steps below run for either kind of box.
            drinkWaterObj.SetActive(true);
            StartCoroutine(StartTalk());
            // StartCoroutine runs StartTalk only as far as its first 2 s wait, so setting the
            // flags after it still takes effect before any dialogue step.
            isTalking = true;
            PeoplePlayer.instance.isTalking = true;
            // Hiding the button stops a second box from being given during the dialogue.
            waterBtn.SetActive(false);
        }
        else
        {
            // Without water the old man repeats the LoseWater image, and Update clears it after 3
            // s.
            LookImageManager.instance.SetOtherMouse(mousePoint);
            LookImageManager.instance.ShowOtherImage(ImageMsg.LoseWater);
            oldManBackSayTime = 3f;
        }
    }

    private void Update()
    {
        // ResetMouse fires once, on the frame the countdown crosses zero. A value of 3 at 60 fps
        // lasts about 180 frames.
        if (oldManBackSayTime > 0)
        {
            oldManBackSayTime -= Time.deltaTime;
            if (oldManBackSayTime <= 0)
            {
                LookImageManager.instance.ResetMouse();
            }
        }
    }

    /// <summary>
    /// Shows the water button and the old man's LoseWater image, which Update clears after 3 s.
    /// </summary>
    private void SecondSee()
    {
        waterBtn.SetActive(true);
        LookImageManager.instance.SetOtherMouse(mousePoint);
        LookImageManager.instance.ShowOtherImage(ImageMsg.LoseWater);
        oldManBackSayTime = 3f;
    }

    /// <summary>
    /// The "..." line lasts 2 s, and GiveBackTextMousePoint resets the text speaker at 3 s.
    /// </summary>
    private void FirstSee()
    {
        LookTextManager.instance.SetOtherMouse(mousePoint);
        LookTextManager.instance.ShowOtherText("...", 2f);
        StartCoroutine(GiveBackTextMousePoint());
    }

    IEnumerator GiveBackTextMousePoint()
    {
        yield return new WaitForSeconds(3f);
        LookTextManager.instance.ResetMouse();
    }

    IEnumerator GiveBackMousePoint(float time)
    {
        yield return new WaitForSeconds(time);
        LookImageManager.instance.ResetMouse();
    }

    /// <summary>
    /// Every status change in this class goes through here with the HelpOldMan task.
    /// </summary>
    private void ChangeTaskStatus(int end)
    {
        HideTaskManager.instance.SetTaskToEndWithPoint(HideTask.HelpOldMan, end);
    }

    IEnumerator ChangeTaskStart()
    {
        yield return new WaitForSeconds(2f);
        ChangeTaskStatus(1);
        SecondSee();
    }

    /// <summary>
    /// The scal and status arguments are not read. The scale is always 1, and the visible model
    /// comes from the HelpOldMan status.
    /// </summary>
    public override void BeShow(Vector3 pos, float scal, string tag, int status
            , bool isFirstBuild)
    {
        nameTag = tag;
        transform.position = pos;
        transform.localScale = new Vector3(1f, 1f, 1f);
        this.gameObject.SetActive(true);
        isShow = true;
        int end = HideTaskManager.instance.GetTaskEnd(HideTask.HelpOldMan);
        // For example, status 3 shows the living man and no dog, status 8 the body and the dog,
        // and status 10 the grave and the dog.
        if (end < 6)
        {
            manLiveObj.SetActive(true);
            manDieObj.SetActive(false);
            fenmuObj.SetActive(false);
        }
        else if (end < 10)
        {
            manLiveObj.SetActive(false);
            manDieObj.SetActive(true);
            fenmuObj.SetActive(false);
        }
        else
        {
            manLiveObj.SetActive(false);
            manDieObj.SetActive(false);
            fenmuObj.SetActive(true);
        }
        if (end < 6)
        {
            dogObj.SetActive(false);
        }
        else
        {
            if (end == 6)
            {
                // Moving 6 to 7 here sets up the monologue in OnTriggerEnter for the player's next
                // approach, while the dog shows at once.
                ChangeTaskStatus(7);
            }
            dogObj.SetActive(true);
        }
    }
}
