/*
 * Simulates a placeable trap that catches items day by day and hands them to the player when
 * checked. Placement runs through ReadyToPut, CheckIfCanPut, then SureToPut or NotToPut. SureToPut
 * and RebuildSaveData both end in CommInit, which sets putFinish so Update and the trigger
 * handlers start working. Once a day has passed, Update calls ThinkCatchSomeThing, which fills
 * catchThings through CommCatchThing and switches between the trapBefore, trapAfter and trapBroken
 * visuals. The player then empties the trap with GetCatchThing, takes it back with GiveUpTrap or
 * salvages a broken one with HuishouBrokenTrap, and GetPlaceSave and RebuildSaveData carry
 * catchThings and the day counters across saves.
 */
using UnityEngine;
using System.Collections.Generic;

//劵的基础
public class BaseTrapWupi : BaseWupi
{
    /// <summary>
    /// Picks which catch branch ThinkCatchSomeThing runs and which materials HuishouBrokenTrap
    /// returns; it is also written to the save as the trap's name.
    /// </summary>
    public Wuping trapType;
    /// <summary>
    /// Filled in Awake; switched off in ReadyToPut so the preview cannot fire trigger events, and
    /// switched back on in CommInit.
    /// </summary>
    protected Collider[] colliders;
    /// <summary>
    /// Tinted to alpha 0.75 while previewing and back to opaque in CommInit; when in water they are
    /// moved to the Ground layer at order -4.
    /// </summary>
    public SpriteRenderer[] allSprites;
    /// <summary>
    /// Only used when inWater, where CommInit sets its order to -5 so it draws under the trap
    /// sprites at -4.
    /// </summary>
    public SpriteRenderer shadowSprite;

    /// <summary>
    /// trapBefore, trapAfter and trapBroken are the set, sprung and broken looks; whichever is
    /// active also decides the isEnd value written by GetPlaceSave.
    /// </summary>
    public GameObject trapBefore;
    public GameObject trapAfter;
    public GameObject trapBroken;
    /// <summary>
    /// Placement helper shown only while previewing; CheckIfCanPut relies on it, so a trap without
    /// one can never be placed.
    /// </summary>
    public BoxInput boxInput;
    /// <summary>
    /// Water traps skip the near-people check, draw beneath ground sprites and play a splash on
    /// place, empty and pickup.
    /// </summary>
    public bool inWater = false;

    //标记位
    private bool putFinish = false;
    /// <summary>
    /// Day the trap was placed; GetCatchThing refuses to open it on this day, and the breakage roll
    /// measures from it.
    /// </summary>
    private int lastPutDay;
    /// <summary>
    /// Last day a catch was evaluated; Update compares it with the current day to decide whether to
    /// run.
    /// </summary>
    private int checkPutDay;
    /// <summary>
    /// Caught item to count; one key per item type, so quantities add up under one entry.
    /// </summary>
    private Dictionary<Wuping, int> catchThings = new Dictionary<Wuping, int>();
    /// <summary>
    /// Cap on the total count across all entries, checked before each roll, so one roll that adds 2
    /// can take the total past it.
    /// </summary>
    public int catchMax = 1;
    /// <summary>
    /// Display slots filled one per caught unit by ShowThingsInTrap; an empty array turns display
    /// off.
    /// </summary>
    public SpriteRenderer[] catchInWupings;

    /// <summary>
    /// Hidden on the starting level once the player walks into the trap.
    /// </summary>
    public GameObject giveUpBtn;
    /// <summary>
    /// Shown instead of the normal buttons when the player touches a broken trap.
    /// </summary>
    public GameObject brokenBtn;

    void Awake()
    {
        colliders = this.GetComponents<Collider>();
    }

    void Start()
    {
        PlaceManager.instance.mySaveData.Add(this);       
    }
	
	void Update () {

        //勾子已经安置好时才进行计时
        if (!putFinish)
        {
            return;
        }     
        // Runs at most once per new day, because each ThinkCatchSomeThing call sets checkPutDay to
        // today.
        if (this.checkPutDay== HealthManager.instance.dayNum)
        {
            return;
        }
        // One roll per missed day, at most three: with checkPutDay 5 and dayNum 9 the loop runs
        // for i = 5, 6 and 7 and then breaks; with dayNum 6 it runs once.
        int doCatchThing = 0;
        for(int i= this.checkPutDay; i <  HealthManager.instance.dayNum; i++)
        {
            ThinkCatchSomeThing();
            doCatchThing++;
            // doCatchThing reaches 3 after the third roll, which is what stops the loop.
            if (doCatchThing > 2)
            {
                break;
            }
        }
        
    }

    //锁定动物
    private bool CommCatchThing(BuildThing trapType,int catchNum)
    {
        // The trap-type table gives the candidate items, and each item has its own catch
        // probability between 0 and 1.
        if (PlaceManager.instance.placeData.ListTrap2Wuping().ContainsKey(trapType))
        {
            Wuping[] wupings = PlaceManager.instance.placeData.ListTrap2Wuping()[trapType];
            // Candidates are tried in order, and the first one whose roll succeeds wins, so
            // earlier entries come up more often. With a probability of 0.3, a roll below 30
            // catches it.
            for(int i=0;i< wupings.Length; i++)
            {
                //物品 存在 并且 占比于 随机数
                if (PlaceManager.instance.placeData.ListTrapWupingCatchProbability().ContainsKey(wupings[i]) && UnityEngine.Random.Range(0f, 100f) < PlaceManager.instance.placeData.ListTrapWupingCatchProbability()[wupings[i]] * 100f) {
                    // Adds to an existing entry, so repeated catches of one item stack in one key.
                    if (this.catchThings.ContainsKey(wupings[i]))
                    {
                        this.catchThings[wupings[i]] += catchNum;
                    }
                    else
                    {
                        this.catchThings.Add(wupings[i], catchNum);
                    }
                    // At most one item type is caught per call; false means every candidate failed
                    // or the trap type is not in the table.
                    return true;
                }
              
            }
            
        }
        return false;
    }

    //检查是放置到特殊陷阱地点
    private bool CheckTrapInWrongZone(BuildThing trapType,Vector3 trapPos)
    {
        //新手村里没有禁地
        if (GameData.gameLevel == 0)
        {
            return false;
        }
        //检查是否是符合地点
        if (PlaceManager.instance.placeData.ListTrapZone().ContainsKey(trapType))
        {
            // Each string is one allowed rectangle on the X/Z plane, written as
            // minX|maxX|minZ|maxZ.
            string[] areas = PlaceManager.instance.placeData.ListTrapZone()[trapType];
            for(int i=0;i< areas.Length; i++)
            {
                // A string with fewer than four parts is skipped and cannot make the position
                // valid.
                string[] zones = areas[i].Split('|');
                if (zones.Length > 3)
                { 
                    float minX = System.Convert.ToSingle(zones[0]);
                    float maxX = System.Convert.ToSingle(zones[1]);
                    float minZ = System.Convert.ToSingle(zones[2]);
                    float maxZ = System.Convert.ToSingle(zones[3]);
                    // Bounds are strict. With "10|20|-5|5", the position (15, y, 0) is inside and
                    // the method returns false, while x = 10 is outside.
                    if (trapPos.x> minX && trapPos.x< maxX && trapPos.z> minZ && trapPos.z< maxZ)
                    {
                        return false;
                    }
                }
            }            
        }
        // True means a wrong zone: the position is outside every rectangle, or the trap type has
        // no zones listed at all.
        return true;
    }

    //检查附近是否有人存在
    private bool CheckIfNearPeople()
    {
        Vector3 trapPos = this.transform.position;
        // The player counts as near within 15 units.
        if (Vector3.Distance(trapPos, PeoplePlayer.instance.transform.position) < 15)
        {
            return true;
        }
        //检查附近的船只
        for(int i=0;i < PlaceManager.instance.awayFromTrapVe3.Count; i++)
        {
            // awayFromTrapVe3 holds extra positions with the same 15-unit radius; the first one in
            // range ends the check.
            if (Vector3.Distance(trapPos, PlaceManager.instance.awayFromTrapVe3[i]) < 15)
            {
                return true;
            }
        }
        return false;
    }

    //计划 捕获的东西
    private void ThinkCatchSomeThing()
    {
        //新手村里获取的永远是虾和小鱼
        if (GameData.gameLevel == 0)
        {
            // On the starting level the count is set rather than added to, so the trap holds
            // exactly two fish and two shrimp no matter how many days have passed; the day is
            // used up as elsewhere.
            this.checkPutDay = HealthManager.instance.dayNum;
            if (this.catchThings.ContainsKey(Wuping.LittleFishMeat))
            {
                this.catchThings[Wuping.LittleFishMeat] = 2;
            }
            else
            {
                this.catchThings.Add(Wuping.LittleFishMeat, 2);
            }

            if (this.catchThings.ContainsKey(Wuping.ShrimpMeat))
            {
                this.catchThings[Wuping.ShrimpMeat] = 2;
            }
            else
            {
                this.catchThings.Add(Wuping.ShrimpMeat, 2);
            }
            return;
        }

        this.checkPutDay = HealthManager.instance.dayNum;
        // Total units already held across every caught item type; it gates further catching
        // against catchMax.
        int catchNum = 0;
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
            catchNum += each.Value;
        }
        //看看是否已经装满了东西
        if (catchNum >= this.catchMax)
        {
            return;
        }
        //如果是在周围有人的话，就不做计算
        if (this.trapAfter != null && this.trapAfter.activeSelf)
        {
            return;
        }
        // A sprung or broken trap catches nothing more; since checkPutDay was already moved to
        // today, these days are used up.
        if (this.trapBroken != null && this.trapBroken.activeSelf)
        {
            return;
        }
        // Land traps do not catch while the player or any listed position is within 15 units;
        // water traps ignore this.
        if (!inWater && CheckIfNearPeople())
        {
            return;
        }
        // buttons is shown while the player stands in the trigger, so no catch is made while the
        // trap's options are open.
        if (this.buttons.activeSelf)
        {
            return;
        }
        //如果2-4天不查看的话，就会被破坏掉了 
        int limitDay = 2;
        // Big traps survive twice as long unchecked.
        if (Wuping.BigAnimalTrap.Equals(trapType) || Wuping.BigWaterTrap.Equals(trapType))
        {
            limitDay = 4;
        }
        // Only an empty trap can break. It breaks when more than limitDay days have passed since
        // placing and a roll of 0 to 99 is above 85, a 14% chance. Example: placed on day 3 and
        // checked on day 6 gives 3, which is above 2 for small traps but not above 4 for big ones.
        if (catchNum == 0 && checkPutDay - lastPutDay > limitDay && UnityEngine.Random.Range(0, 100) > 85)
        {
            BrokenTheTrap();
            return;
        }
        // Both water traps and the shrimp trap catch 1 unit, or 2 when the float roll is above 75
        // (about a quarter of the time). They never change the visuals.
        if (Wuping.SmallWaterTrap.Equals(trapType))
        {    
            if (CheckTrapInWrongZone(BuildThing.SmallWaterTrap, this.transform.position))
            {
                return;
            }
            int newNum = 1;
            if(UnityEngine.Random.Range(0f, 100f) > 75)
            {
                newNum = 2;
            }
            CommCatchThing(BuildThing.SmallWaterTrap, newNum);
        }
        else if (Wuping.XiaTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.XiaTrap, this.transform.position))
            {
                return;
            }
            int newNum = 1;
            if (UnityEngine.Random.Range(0f, 100f) > 75)
            {
                newNum = 2;
            }
            CommCatchThing(BuildThing.XiaTrap, newNum);
        }
        else if (Wuping.SmallBirdTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.SmallBirdTrap, this.transform.position))
            {
                return;
            }
            //如果找到了东西
            if (CommCatchThing(BuildThing.SmallBirdTrap, 1))
            {
                // Land traps show the sprung look only on a catch, or on a 30% empty spring when
                // the roll fails.
                if (this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                }
                if (this.trapBefore != null)
                {
                    this.trapBefore.SetActive(false);
                }
            }
            else
            {
                //其他被破坏掉了
                if (UnityEngine.Random.Range(0f, 100f) > 70)
                {
                    // Empty spring: the trap looks sprung with nothing in it, and later days then
                    // skip it through the trapAfter check above.
                    if (this.trapAfter != null)
                    {
                        this.trapAfter.SetActive(true);
                    }
                    if (this.trapBefore != null)
                    {
                        this.trapBefore.SetActive(false);
                    }
                }
            }
        }
        else if (Wuping.BigWaterTrap.Equals(trapType))
        {
            // The special catch needs the hidden task at state 1, an int roll of 5 to 9 (half the
            // time) and a position within 10 units of a fixed point.
            bool canCatchJiayu = false;
            // Random.Range with ints excludes the upper bound, so the roll is 0 to 9.
            if (HideTaskManager.instance.GetTaskEnd(HideTask.CatchTurtle) == 1 && UnityEngine.Random.Range(0, 10) > 4 && Vector3.Distance(this.transform.position, new Vector3(-146.2695f,0f,-12.65901f)) < 10)
            {
                canCatchJiayu = true;
            }
            // It is added only once, and only while the trap holds fewer than two item types; it
            // bypasses the zone check and the probability table.
            if (!this.catchThings.ContainsKey(Wuping.JiayuFresh) && canCatchJiayu && catchThings.Count < 2)
            {
                this.catchThings.Add(Wuping.JiayuFresh, 1);
            }
            else
            {
                // On this path the zone and probability rules apply as for the other traps.
                if (CheckTrapInWrongZone(BuildThing.BigWaterTrap, this.transform.position))
                {
                    return;
                }
                int newNum = 1;
                if (UnityEngine.Random.Range(0f, 100f) > 75)
                {
                    newNum = 2;
                }
                CommCatchThing(BuildThing.BigWaterTrap, newNum);
            }            
        }
        else if (Wuping.BigBirdTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.BigBirdTrap, this.transform.position))
            {
                return;
            }
            // Same sprung or empty-spring handling as the small bird trap, except that an empty
            // spring happens only when trapAfter exists.
            if (CommCatchThing(BuildThing.BigBirdTrap, 1))
            {
                if (this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                }
                if (this.trapBefore != null)
                {
                    this.trapBefore.SetActive(false);
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0f, 100f) > 70 && this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                    if (this.trapBefore != null)
                    {
                        this.trapBefore.SetActive(false);
                    }
                }
            }
        }
        else if (Wuping.StoneTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.StoneTrap, this.transform.position))
            {
                return;
            }
            if (CommCatchThing(BuildThing.StoneTrap, 1))
            {
                if (this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                }
                if (this.trapBefore != null)
                {
                    this.trapBefore.SetActive(false);
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0f, 100f) > 70 && this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                    if (this.trapBefore != null)
                    {
                        this.trapBefore.SetActive(false);
                    }
                }
            }
        }
        else if (Wuping.BigAnimalTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.BigAnimalTrap, this.transform.position))
            {
                return;
            }
            if (CommCatchThing(BuildThing.BigAnimalTrap, 1))
            {
                if (this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                }
                if (this.trapBefore != null)
                {
                    this.trapBefore.SetActive(false);
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0f, 100f) > 70 && this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                    if (this.trapBefore != null)
                    {
                        this.trapBefore.SetActive(false);
                    }
                }
            }
        }
        else if (Wuping.YeziTrap.Equals(trapType))
        {
            if (CheckTrapInWrongZone(BuildThing.YeziTrap, this.transform.position))
            {
                return;
            }
            if (CommCatchThing(BuildThing.YeziTrap, 1))
            {
                if (this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                }
                if (this.trapBefore != null)
                {
                    this.trapBefore.SetActive(false);
                }
            }
            else
            {
                if (UnityEngine.Random.Range(0f, 100f) > 70 && this.trapAfter != null)
                {
                    this.trapAfter.SetActive(true);
                    if (this.trapBefore != null)
                    {
                        this.trapBefore.SetActive(false);
                    }
                }
            }
        }

        // Every early return above skips this, so new catches appear only when the day's roll goes
        // through all the checks; the starting level never reaches it.
        if (this.catchInWupings.Length < 1)
        {
            return;
        }
        //显示陷阱里的物品
        ShowThingsInTrap();
    }

    //将陷阱打坏
    private void BrokenTheTrap()
    {
        // With no broken look assigned, nothing changes and the trap stays as it was.
        if (this.trapBroken != null)
        {
            this.trapBroken.SetActive(true);
            this.trapBefore.SetActive(false);
            if (this.trapAfter != null)
            {
                this.trapAfter.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Brings the trap from preview to its working state; it is shared by fresh placement and save
    /// loading, and putFinish, set at the end, is what turns on Update and the triggers.
    /// </summary>
    private void CommInit()
    {
        //设置成正常的显示
        for (int i = 0; i < this.colliders.Length; i++)
        {
            // Turns the colliders back on; they were switched off in ReadyToPut.
            this.colliders[i].enabled = true;
        }
        for (int i = 0; i < this.allSprites.Length; i++)
        {
            this.allSprites[i].color = new Color(1, 1, 1, 1);
            // Water traps go to the Ground layer at a negative order so they draw under other
            // objects.
            if (this.inWater)
            {
                this.allSprites[i].sortingLayerName = SortingLayers.Ground.ToString();
                this.allSprites[i].sortingOrder = -4;
            }
        }
        // shadowSprite is only touched here, so a water trap needs one assigned.
        if (this.inWater)
        {
            this.shadowSprite.sortingOrder = -5;
            ThrowManager.instance.ShowWaterSlash(this.transform.position);
        }
        // Hides the placement helper once the trap is down.
        if (this.boxInput != null)
        {
            this.boxInput.gameObject.SetActive(false);
        }

        // Set only after the visuals are ready, so Update and the triggers never act on a half-set
        // trap.
        this.putFinish = true;
    }

    //在陷阱中显示出东西                       
    private void ShowThingsInTrap()
    {
        // Runs over all slots in dictionary order: each caught unit takes the next slot.
        int index = 0;
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
            //如果物品有指定比例的话，还需要修饰物品的大小
            if (Constants.foodParam.ContainsKey(each.Key))
            {
                for (int i = 0; i < each.Value; i++)
                {
                    this.catchInWupings[index].sprite = BuildUtil.GetWupingSprite(each.Key);
                    // The first foodParam value is used as a uniform scale for that item's sprite.
                    float worldScale = Constants.foodParam[each.Key][0];
                    this.catchInWupings[index].transform.localScale = new Vector3(worldScale, worldScale, worldScale);
                    this.catchInWupings[index].gameObject.SetActive(true);
                    index++;
                    // Stops when slots run out. With {A:2, B:1} and two slots, both slots show A
                    // and B is not shown.
                    if (index >= catchInWupings.Length)
                    {
                        return;
                    }
                }
            }
            else
            {
                for (int i = 0; i < each.Value; i++)
                {
                    this.catchInWupings[index].sprite = BuildUtil.GetWupingSprite(each.Key);
                    this.catchInWupings[index].gameObject.SetActive(true);
                    index++;
                    if (index >= catchInWupings.Length)
                    {
                        return;
                    }
                }
            }
        }
    }

    //准备摆放
    override public void ReadyToPut()
    {
        //设置成可以放置过的颜色
        for (int i = 0; i < this.allSprites.Length; i++)
        {
            // Alpha 0.75 marks the trap as a preview, not yet placed.
            this.allSprites[i].color = new Color(1, 1, 1, 0.75f);
        }
        //取消点击
        for (int i = 0; i < this.colliders.Length; i++)
        {
            // Colliders are off during preview so its trigger handlers cannot open buttons.
            this.colliders[i].enabled = false;
        }

        this.gameObject.SetActive(true);
        //激活处理输入的脚本
        if (this.boxInput != null)
        {
            // The helper is told whether it is checking a water placement.
            this.boxInput.gameObject.SetActive(true);
            this.boxInput.SetIfInWater(this.inWater);
        }
    }

    //没打算放
    override public void NotToPut()
    {
        // Unregisters the instance added in Start, so a cancelled preview is not saved.
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
        {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
            {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
        Destroy(this.gameObject);
    }

    //检查当前缩小的盒子是否有问题
    override public bool CheckIfCanPut()
    {
        // Whether the spot is valid is decided entirely by the placement helper.
        if (this.boxInput != null)
        {
            return this.boxInput.CanPut();
        }
        // With no helper the trap reports that it cannot be placed.
        return false;
    }


    //确定摆放，增加建造索引
    override public void SureToPut()
    {      
        // Positions the player at the trap before the build finishes.
        PeoplePlayer.instance.SetPositionFaceRight(this.transform.position);
        //初始化盒子状态
        CommInit();
        //修改指示器的显示（已建造状态）
        PeoplePlayer.instance.ToFinishBuild();
        //需要修改手上的物品
        HandWupingManager.instance.PutTrapThing();
        //建造好后，就默认为建造日期是将哪一天了
        lastPutDay = HealthManager.instance.dayNum;
        // Both counters start at today, so Update does nothing until the next day and
        // GetCatchThing reports an empty trap today.
        checkPutDay = HealthManager.instance.dayNum;

        // The icon key is built from the transform hash; GiveUpTrap and HuishouBrokenTrap build
        // the same key to remove it.
        MapManager.instance.BuildNewItemShowIcon("trap_" + this.transform.GetHashCode(), this.transform.position, 1, BuildUtil.GetWupingSprite(this.trapType));
        // trapTotals is keyed by the component hash with the position as value; the removals later
        // use the same key.
        if (!PlaceManager.instance.trapTotals.ContainsKey(this.GetHashCode()))
        {
            PlaceManager.instance.trapTotals.Add(this.GetHashCode(), transform.position);
        }

        // Only a warning: the trap is still placed, but ThinkCatchSomeThing will return before any
        // catch roll. The camp-distance warning is given only when the zone is fine and the trap
        // is on land.
        if (Constants.trapBuildMap.ContainsKey(this.trapType) && CheckTrapInWrongZone(Constants.trapBuildMap[this.trapType], this.transform.position))
        {
            LookTextManager.instance.ShowLookTextWithTime(LangUtil.GetValue(LangKey.ThisTrapIsNotGoodHere), 5f);
        }
        else if(!this.inWater)
        {
            //检查放置的陷阱是否靠近其他船只
            for (int i = 0; i < PlaceManager.instance.awayFromTrapVe3.Count; i++)
            {
                // Uses the same 15-unit radius as CheckIfNearPeople, so this warns about the trap
                // being blocked later.
                if (Vector3.Distance(this.transform.position, PlaceManager.instance.awayFromTrapVe3[i]) < 15)
                {
                    LookTextManager.instance.ShowLookTextWithTime(LangUtil.GetValue(LangKey.ThisTrapTooCloseYingdi), 5f);
                    break;
                }
            }
        }      

        // Placing the trap during tutorial step 19 completes that step.
        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 19)
        {
            //将陷阱放置在地图上
            TrainManager.instance.FinishTheTask();
        }

    }
    //玩家重新捡起陷阱
    public void GetCatchThing()
    {       
        //放置之日，不可能查看陷阱
        if (this.lastPutDay == HealthManager.instance.dayNum)
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.NothingInTrap));
            return;
        }
        //检查里面有没有物品
        int catchNum = 0;
        // Total units held; it is used both for the empty check and to size the inventory check.
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
            catchNum += each.Value;
        }
        // An empty check also resets an empty spring back to the set look, so catching can start
        // again.
        if (catchNum == 0)
        {
            if (this.trapAfter != null)
            {
                this.trapAfter.SetActive(false);
            }
            if (this.trapBefore != null)
            {
                this.trapBefore.SetActive(true);
            }
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.NothingInTrap));
            return;
        }
        //检查是否有足够的容器 如果
        if (HandWupingManager.instance.CheckPagIsFull(catchNum))
        {   
            // Nothing is taken when the inventory cannot hold the total count.
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }
        //播放下水的动画
        if (this.inWater)
        {
            ThrowManager.instance.ShowWaterSlash(this.transform.position);
        }       
        //将捕获的东西加入
        ClearCatchThing();
        // ClearCatchThing has already handed out the items and emptied catchThings; the trap then
        // returns to its set look.
        DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.TrapCatchAnimal);

        //变回之前的物品
        if (this.trapAfter != null)
        {
            this.trapAfter.SetActive(false);
        }
        if (this.trapBefore != null)
        {
            this.trapBefore.SetActive(true);
        }
    }

    //放弃陷阱
    public void GiveUpTrap()
    {
        // Starts at 1 to count the trap itself. Two fish and one shrimp need 4 free places.
        int catchNum = 1;
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
            catchNum += each.Value;
        }
        // Returns early, so the trap stays in place when the inventory is full.
        if (HandWupingManager.instance.CheckPagIsFull(catchNum))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
            return;
        }       
        //将陷阱里的东西放到地上
        ClearCatchThing();
        //将陷阱添加到物品栏
        LookDetailNewManager.instance.GetOneWuping(this.trapType, 1);
        //需要修改手上的物品
        HandWupingManager.instance.AddHandThing(this.trapType, 1);
        //播放下水的动画
        if (this.inWater)
        {
            ThrowManager.instance.ShowWaterSlash(this.transform.position);
        }

        //删除地图显示
        MapManager.instance.RemoveShowIcon("trap_" + this.transform.GetHashCode());

        if (PlaceManager.instance.trapTotals.ContainsKey(this.GetHashCode()))
        {
            PlaceManager.instance.trapTotals.Remove(this.GetHashCode());
        }
        // Destroy takes effect at the end of the frame, so the loop below still runs on this
        // object.
        Destroy(this.gameObject);
        // Removes this instance from the save list so the picked-up trap is not restored on load.
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
        {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
            {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
    }
    //玩家摧毁掉陷阱
    public void HuishouBrokenTrap()
    {
        // Each trap type returns its own materials, and the capacity check matches the number
        // returned, for example 5 places for three Tengtiao and two ShuLine.
        if (Wuping.SmallWaterTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(1))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.Tengtiao, 1);
            HandWupingManager.instance.AddHandThing(Wuping.Tengtiao, 1);
        }
        else if (Wuping.BigWaterTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(5))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetSomeWuping(new Dictionary<Wuping, int>() { { Wuping.Tengtiao, 3 }, { Wuping.ShuLine, 2 } });
            HandWupingManager.instance.AddHandThing(Wuping.Tengtiao, 3);
            HandWupingManager.instance.AddHandThing(Wuping.ShuLine, 2);
        }
        else if (Wuping.XiaTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(3))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetSomeWuping(new Dictionary<Wuping, int>() { { Wuping.Tengtiao, 1 }, { Wuping.YunshanLeaf, 2 } });
            HandWupingManager.instance.AddHandThing(Wuping.Tengtiao, 1);
            HandWupingManager.instance.AddHandThing(Wuping.YunshanLeaf, 2);
        }
        else if (Wuping.YeziTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(1))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.Shiban, 1);
            HandWupingManager.instance.AddHandThing(Wuping.Shiban, 1);
        }
        else if (Wuping.SmallBirdTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(1))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.HardLittleWood, 1);
            HandWupingManager.instance.AddHandThing(Wuping.HardLittleWood, 1);
        }
        else if (Wuping.BigBirdTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(2))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.ShuLine, 2);
            HandWupingManager.instance.AddHandThing(Wuping.ShuLine, 2);
        }
        else if (Wuping.StoneTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(1))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.ShuLine, 1);
            HandWupingManager.instance.AddHandThing(Wuping.ShuLine, 1);
        }
        else if (Wuping.BigAnimalTrap.Equals(trapType))
        {
            if (HandWupingManager.instance.CheckPagIsFull(3))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            LookDetailNewManager.instance.GetOneWuping(Wuping.ShuLine, 3);
            HandWupingManager.instance.AddHandThing(Wuping.ShuLine, 3);
        }
        else
        {
            // An unlisted trap type gives nothing and stays in the world.
            return;
        }

        //播放下水的动画
        if (this.inWater)
        {
            ThrowManager.instance.ShowWaterSlash(this.transform.position);
        }

        //删除地图显示
        MapManager.instance.RemoveShowIcon("trap_" + this.transform.GetHashCode());

        if (PlaceManager.instance.trapTotals.ContainsKey(this.GetHashCode()))
        {
            PlaceManager.instance.trapTotals.Remove(this.GetHashCode());
        }
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();
        // Cleanup matches GiveUpTrap: map icon, trapTotals entry and save-list entry are all
        // removed.
        Destroy(this.gameObject);
        for (int i = 0; i < PlaceManager.instance.mySaveData.Count; i++)
        {
            if (PlaceManager.instance.mySaveData[i].GetHashCode() == this.GetHashCode())
            {
                PlaceManager.instance.mySaveData.Remove(this);
            }
        }
    }

    //将物品脱离陷阱
    private void ClearCatchThing()
    {
        PeoplePlayer.instance.peopleSound.PlayCaijiAudioNoLoop();

        // Set when a catch becomes a spawned floor object; it suppresses the summary popup at the
        // end.
        bool canShowAnimal = false;
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
            TaskManager.instance.CheckCatchThingByTrap(each.Key, each.Value);
            // An item with a floor prefab is dropped at the trap for the player to pick up instead
            // of going into the inventory. The loop stops there, so entries after it are neither
            // handed out nor reported, and the Clear at the end drops them.
            if (Constants.floorAnimal.ContainsKey(each.Key))
            {
                GameObject floorThing = PrefabUtil.ProducePrefab(Constants.floorAnimal[each.Key]);
                floorThing.transform.localScale = new Vector3(1,1,1);
                floorThing.transform.position = this.transform.position;
                floorThing.GetComponent<BaseWupi>().StartPick();
                canShowAnimal = true;
                break;
            }
            else
            {
                HandWupingManager.instance.AddHandThing(each.Key, each.Value);
                TaskManager.instance.CheckGetSomeThing(each.Key, each.Value);
            }           
            // Collecting the special catch moves the hidden task from state 1 to 2, so the
            // BigWaterTrap special catch cannot happen again.
            if (Wuping.JiayuFresh.Equals(each.Key) && HideTaskManager.instance.GetTaskEnd(HideTask.CatchTurtle) == 1)
            {
                HideTaskManager.instance.SetTaskToEnd(HideTask.CatchTurtle, 2);
            }
            if (GameData.gameLevel == 4)
            {
                if (Wuping.XiaolongxiaFresh.Equals(each.Key))
                {
                    int catchLongxia = HideTaskManager.instance.GetTaskEnd(HideTask.Catch100Longxia);
                    // The counter moves only if it was already started, above 0, and is not yet
                    // finished.
                    if (catchLongxia > 0 && catchLongxia < 101)
                    {
                        catchLongxia += each.Value;
                        // Capped at 101: at 99, a catch of 3 gives 102, which is stored as 101.
                        if (catchLongxia > 101)
                        {
                            catchLongxia = 101;
                        }
                        HideTaskManager.instance.SetTaskToEnd(HideTask.Catch100Longxia, catchLongxia);
                    }
                }
            }

        }
        
        // The summary shows the whole catchThings dictionary, read before the Clear below.
        if (!canShowAnimal)
        {
            LookDetailNewManager.instance.GetSomeWuping(this.catchThings);
        }
        
        // Hides every display slot, not only the ones that were in use.
        for (int i = 0; i < this.catchInWupings.Length; i++)
        {          
            this.catchInWupings[i].gameObject.SetActive(false);
        }

        if (GameData.gameLevel == 0 && TrainManager.instance.trainStart == 21)
        {
            TrainManager.instance.FinishTheTask();
        }
        // Cleared last, because the loops and the summary above read it.
        this.catchThings.Clear();
    }

    /// <summary>
    /// Opens the trap's options when the player walks into its trigger.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        //勾子尚未放置好时不需要冲突检测
        if (!putFinish)
        {
            return;
        }

        // On the starting level the trap reacts only during tutorial step 21, and there the
        // give-up option is hidden.
        if (GameData.gameLevel == 0)
        {
            if (TrainManager.instance.trainStart != 21)
            {
                return;
            }
            if (this.giveUpBtn != null)
            {
                this.giveUpBtn.SetActive(false);
            }
        }
        //当前碰到的是人，则进行影响
        if (Tags.Player.Equals(collider.tag))
        {
            // A broken trap offers only the salvage button, and the normal buttons stay hidden.
            if (this.trapBroken != null && this.trapBroken.activeSelf)
            {
                DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.TrapBroken);
                this.brokenBtn.SetActive(true);
            }
            else
            {
                this.buttons.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Leaving hides both button sets; brokenBtn must be assigned, because it is hidden
    /// unconditionally.
    /// </summary>
    void OnTriggerExit(Collider collider)
    {
        //勾子尚未放置好时不需要冲突检测
        if (!putFinish)
        {
            return;
        }
        //当前碰到的是人，则进行影响
        if (Tags.Player.Equals(collider.tag))
        {
            // Hiding buttons here also lets ThinkCatchSomeThing catch again, since it skips while
            // they are shown.
            this.buttons.SetActive(false);
            this.brokenBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Writes the trap type, position, caught items, both day counters and the current look for
    /// RebuildSaveData.
    /// </summary>
    public override PlaceSave GetPlaceSave()
    {
        PlaceSave placeSave = new PlaceSave();
        placeSave.wpName  = this.trapType.ToString();
        placeSave.x = this.transform.position.x;
        placeSave.y = this.transform.position.y;
        placeSave.z = this.transform.position.z;
        string saveInfo = string.Empty;
        // Counts entries so the comma goes only between items. Two entries give
        // "LittleFishMeat:2,ShrimpMeat:2".
        int index = 0;
        foreach (KeyValuePair<Wuping, int> each in this.catchThings)
        {
          index++;            
          // Uses the enum name, which RebuildSaveData checks and parses back.
          saveInfo += each.Key.ToString() + ":" + each.Value;
          if (index < this.catchThings.Count)
          {
              saveInfo += ",";
          }
        }
        placeSave.saveData = saveInfo;
        placeSave.lastPutDay = this.lastPutDay;
        placeSave.checkPutDay = this.checkPutDay;
        // Broken takes priority over sprung: 2 broken, 1 sprung, 0 set.
        if (this.trapBroken != null && this.trapBroken.activeSelf)
        {
            placeSave.isEnd = 2;
        }
        else if (this.trapAfter != null && this.trapAfter.activeSelf) {
            placeSave.isEnd = 1;
        }
        else
        {
            placeSave.isEnd = 0;
        }
        return placeSave;
    }

    /// <summary>
    /// Restores a saved trap; it must end in CommInit so the loaded trap is live without going
    /// through placement.
    /// </summary>
    public override void RebuildSaveData(PlaceSave data)
    {
        Vector3 pos = new Vector3(data.x, data.y, data.z);
        this.transform.position = pos;
        // Records the position in awayFromHereVe3.
        PlaceManager.instance.awayFromHereVe3.Add(pos);
        if (!PlaceManager.instance.trapTotals.ContainsKey(this.GetHashCode()))
        {
            PlaceManager.instance.trapTotals.Add(this.GetHashCode(), this.transform.position);
        }
        // The isEnd value picks exactly one of the three looks, following the order GetPlaceSave
        // used.
        if (data.isEnd == 2)
        {
            if (this.trapBroken != null)
            {
                this.trapBroken.SetActive(true);
            }
            if (this.trapAfter != null)
            {
                this.trapAfter.SetActive(false);
            }
            if (this.trapBefore != null)
            {
                this.trapBefore.SetActive(false);
            }
        }
        else if (data.isEnd == 1)
        {
            if (this.trapBroken != null)
            {
                this.trapBroken.SetActive(false);
            }
            if (this.trapAfter != null)
            {
                this.trapAfter.SetActive(true);
            }
            if (this.trapBefore != null)
            {
                this.trapBefore.SetActive(false);
            }
        }
        else
        {
            if (this.trapBroken != null)
            {
                this.trapBroken.SetActive(false);
            }
            if (this.trapAfter != null)
            {
                this.trapAfter.SetActive(false);
            }
            if (this.trapBefore != null)
            {
                this.trapBefore.SetActive(true);
            }
        }

        // Restored before CommInit turns Update on, so days that passed since the last check are
        // rolled on the next frame, up to the three-roll cap.
        this.lastPutDay = data.lastPutDay;
        this.checkPutDay = data.checkPutDay;
        //初始化盒子状态
        CommInit();
        //储存的物品信息
        if (data.saveData != null && !string.Empty.Equals(data.saveData))
        {
            // Splits the string written by GetPlaceSave into item entries.
            string[] wupingArr = data.saveData.Split(',');
            if (wupingArr.Length > 0)
            {
                for (int i = 0; i < wupingArr.Length; i++)
                {
                    if (wupingArr[i] != null && !string.Empty.Equals(wupingArr[i]))
                    {
                        string[] wupAttr = wupingArr[i].Split(':');
                        // An entry without a colon is skipped.
                        if (wupAttr.Length > 1)
                        {
                            // An unknown item name is skipped, so a renamed enum value is dropped
                            // and does not stop the load.
                            if (System.Enum.IsDefined(typeof(Wuping), wupAttr[0]))
                            {
                                Wuping wp = (Wuping)System.Enum.Parse(typeof(Wuping), wupAttr[0]);
                                // Convert.ToInt32 throws on a count that is not a number.
                                this.catchThings.Add(wp, System.Convert.ToInt32(wupAttr[1]));
                            }                       
                        }
                    }
                }

            }
            //展示在陷阱中的物品
            if (this.catchInWupings.Length > 0)
            {
                // Brings back the display of items held at save time.
                this.ShowThingsInTrap();
            }
        }

        //增加指示器小图标            
        MapManager.instance.BuildNewItemShowIcon("trap_" + this.transform.GetHashCode(), this.transform.position, 1, BuildUtil.GetWupingSprite(this.trapType));
    }
}
