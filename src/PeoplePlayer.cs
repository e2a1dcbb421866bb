/*
 * Controls the player character: each physics step drains a stamina stat on rain and night timers,
 * advances the one timed action that willDoneAction names, and then walks the body along
 * preMoveX/preMoveY. The public To… methods, called from other managers and buttons, pass busy
 * checks, set willDoneAction with a countdown and animator flags, and often take an item from
 * HandWupingManager. When the countdown ends, FixedUpdate calls the matching End… method, which
 * grants results and usually returns to idle. Carrying, dropping and building share lastCarryObj
 * and steer the player toward it before confirming, while water, aiming and hurt states change
 * speed, sorting order and visuals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PeoplePlayer : MonoBehaviour
{
    /// <summary>
    /// Assigned only by the first instance to run Awake; later instances leave it as it is. Several
    /// of this class's own methods also reach the player through it rather than through this.
    /// </summary>
    public static PeoplePlayer instance;
    private string nameTag;
    private Animator anim;
    private Rigidbody rigidBody;
    /// <summary>
    /// preMoveX and preMoveY are a wanted direction on world x and z, not a distance: ToMove
    /// normalises them, and zero in both means stand still. moveX and moveY hold the offsets ToMove
    /// worked out in its last moving step.
    /// </summary>
    public float moveX, moveY, preMoveX, preMoveY;
    /// <summary>
    /// moveDrop is true from ToReadyDrop or ToReadyBuild until the matching confirm or cancel
    /// clears it.
    /// </summary>
    public bool isTalking, moveDrop;
    /// <summary>
    /// Set by ToReadyShoot and cleared only by ToResetShootFaceRight; while true, ResetSpeed picks
    /// a slower speed and ToMove redraws the aim line instead of turning the player.
    /// </summary>
    private bool readyShoot;
    /// <summary>
    /// Written only by EnterWater and OutWater; ToPutWaterByBox refuses to start unless it is true,
    /// and ToIdle and ToMove use it to hide or show enterWaterFollower.
    /// </summary>
    public bool intoWater;
    /// <summary>
    /// Stored by EnterWater; EndPutWaterByBox reads it to choose boxDirtyMap for 2, boxSeaMap for 1
    /// and boxMap for any other value.
    /// </summary>
    private int inWaterType; // 0河里(WaterEnter) 1海上(SeaEnter) 2沼泽(ZaozeEnter)
    public bool isLookWuping, isLookBaoxiang;
    public SpriteRenderer shadow;
    /// <summary>
    /// Moved to the Ground sorting layer at order -4 by EnterWater and back to Default at order 0
    /// by OutWater.
    /// </summary>
    public SpriteRenderer[] buttomLegs; // 对脚板上色
    // 携带物品 丢弃判断 建造判断
    public GameObject lastCarryObj;
    public SpriteRenderer carrySprite;
    /// <summary>
    /// Besides the listed codes, FixedUpdate also runs 8 into EndPutWaterByBox, 9 into
    /// EndDrinkWaterByBox, 10 into EndGuolvWater and 11 into EndOpen, plus the
    /// PeopleAction.FenjieStart and FenjieIng codes used by cooking. Any nonzero value makes
    /// IfCanCook, ifCanSleep, CanHandThing and CanLookSomething report the player as busy, which
    /// keeps a second action from starting on top of the first.
    /// </summary>
    public int willDoneAction; // 0 没事做 1 丢弃，2建造，3藏东西 4做饭，5做饭，6吃东西 7割东西
    // 藏建筑
    BuildThing stayBuildThing;
    // 手持物品
    private int handThingId;
    /// <summary>
    /// SwitchHandThing hides every entry here before showing the visual for the new handThingId. A
    /// handThingId of 4 also drives the throwGongClose/throwGongOpen swap in ToReadyShoot and
    /// ToResetShoot, and CanLookSomething puts away any nonzero handThingId.
    /// </summary>
    public GameObject[] handThings;// 对应手持物品
    public GameObject huobaHand;
    public GameObject throwStoneHand, throwZuziHand, throwGong, throwGongClose, throwGongOpen;
    // 喝
    public GameObject waterBtn, drinkWaterObj; // 喝的按钮 从盒子里拿水喝
    public SpriteRenderer waterBox; // 从盒子里拿取的图片信息
    // 操作搁炉
    public FireWupi lastMyFire; // 操作的搁炉
    public int lastMyFireHashCode; // 搁炉序列号
    /// <summary>
    /// Also pauses the stamina timers while set; ToSleep hides its buttons.
    /// </summary>
    public BaseYingdiWupi lastMyYingdi;
    public int lastMyYingdiHashCode;
    /// <summary>
    /// Only when set, ToGuolv calls SetFire(true) on it at the start and EndGuolvWater calls
    /// SetFire(false) at the end.
    /// </summary>
    public GuolvqiWupi lastGuolvqi;
    public int lastGuolvqiHashCode;
    // 做饭
    public GameObject meatObj;
    public SpriteRenderer meatSprite;
    /// <summary>
    /// Item chosen in ToCook; StartCook removes one of it from the inventory and EndCookie grants
    /// its cookMap result.
    /// </summary>
    Wuping lastCookThing; // 正在做的食物
    /// <summary>
    /// Despite its name, every container, food, filter, opening and cutting action stores its item
    /// here, and its End method reads it back. Sharing one field works because no new action can
    /// pass IfCanCook while willDoneAction is nonzero.
    /// </summary>
    Wuping lastKillThing; // 正在砍的东西
    /// <summary>
    /// Seconds left until EndCookie, taken from foodParam[1] or 5 by default.
    /// </summary>
    float cookTime; // 做饭时间
    /// <summary>
    /// Counts down from half of cookTime; when it reaches zero the cooked sprite replaces the raw
    /// one.
    /// </summary>
    float cookColorChangeTime; // 改变做饭颜色时间
    /// <summary>
    /// Shared countdown for action 6 (ToEat, length from foodParam[1] or 5) and action 9 (drinking
    /// from a container, 2 s).
    /// </summary>
    float eatTime; // 吃的时间
    /// <summary>
    /// Used as a countdown in seconds, not a count: ToKill and ToOpen set it to 2 for actions 7 and
    /// 11.
    /// </summary>
    float killTime; // 正在砍的生成物数量
    /// <summary>
    /// Two-second countdown for action 8, set by ToPutWaterByBox.
    /// </summary>
    float guanWaterTime; // 灌水
    /// <summary>
    /// Five-second countdown for action 10, set by ToGuolv.
    /// </summary>
    float guolvTime; // 过滤水时间
    //吃
    public GameObject eatObj;
    public SpriteRenderer eatSprite;
    // 下水
    public GameObject enterWaterFollower;
    // 工具
    public GameObject toolDefaultKnife, toolDefaultAx, toolDefaultWadiqi, toolDefaultHigh, openThing; // 默认工具
    // follow 节点
    public Transform mousePoint, headTopPoint;
    // 火把节点
    public EllipsoidParticleEmitter huobaParticle; // 开关火把小球粒子
    /// <summary>
    /// SetFaceRight and SetPositionFaceRight give its x scale the same sign as the player's.
    /// </summary>
    public Transform huobaFireObj; // 火把火焰反转
    public int inDangerNum = 0;
    // 音频
    public PeopleSound peopleSound;
    public ToolSound toolSound;
    public Other2DSound other2DSound;
    /// <summary>
    /// Lets the grass walking sound start once per walk: ToMove sets it when it starts the sound,
    /// and ToIdle and OutWater clear it.
    /// </summary>
    private bool walkGrass;
    /// <summary>
    /// When true, Awake skips the level start position and FixedUpdate does nothing.
    /// </summary>
    public bool ifHomeIndex;
    /// <summary>
    /// ChangeHuobaScale copies each array in order into huobaParticle's minSize, maxSize, minEnergy
    /// and maxEnergy.
    /// </summary>
    float[] bigFireParam = new float[] { 0.8f,1f,0.5f,0.8f};
    float[] litFireParam = new float[] { 0.5f, 0.6f, 0.5f, 0.6f };
    //消耗体力
    private float cutHealthRainTime = 20f;
    /// <summary>
    /// The running countdowns in seconds for the rain and night stamina costs are set from these;
    /// each restarts from its Max value after it fires.
    /// </summary>
    private float cutHealthNightTime = 40f;
    public float cutHealthRainTimeMax = 20f;
    public float cutHealthNightTimeMax = 40f;
    // speed
    public float speed = Speed.PeopleSpeed;
    /// <summary>
    /// Cleared by actions that must hold the player in place. ToMove still moves the player while
    /// it is false during willDoneAction 1 and 2, so the player can walk to a drop or build spot.
    /// </summary>
    public bool canMove = true;
    public List<int> lastSeaEnterHashCode = new List<int>();
    /// <summary>
    /// Caches the Animator and Rigidbody, which the rest of the class then uses without null
    /// checks.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();
        rigidBody = GetComponent<Rigidbody>();
        nameTag = "People_Tag";
        if (instance == null)
        {
            instance = this;
        }
        if (ifHomeIndex)
        {
            return;
        }
        // Level 0 places the player at a fixed world position with y at 0.
        if (GameData.gameLevel == 0)
        {
            transform.position = new Vector3(-0.551717f, 0f, 12.84168f);
        }
    }

    /// <summary>
    /// Needs at least two values: val[0] becomes the rain interval and val[1] the night interval.
    /// Both running timers restart at the new values, so a change takes effect on the next
    /// countdown rather than after the old one finishes.
    /// </summary>
    public void SetHealthCuntValue(float[] val)
    {
        cutHealthRainTimeMax = val[0];
        cutHealthNightTimeMax = val[1];
        cutHealthRainTime = cutHealthRainTimeMax;
        cutHealthNightTime = cutHealthNightTimeMax;
    }

    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime gives the fixed step length, so every countdown
    /// here drains in game seconds. The order is stamina, then the active action, then ToMove, so
    /// an action that clears preMoveX/preMoveY in this step also stops walking in this step.
    /// </summary>
    void FixedUpdate()
    {
        if (ifHomeIndex)
        {
            return;
        }
        // 消耗体力
        if (GameData.gameLevel > 0 && lastMyYingdi == null && lastMyFire == null)
        {
            // Costs apply only past level 0 and while neither lastMyYingdi nor lastMyFire is set.
            // Rain (weather level above 2) wins over night, and the night timer does not advance
            // while it rains. With the default 20 s rain interval, one minute of rain makes three
            // CostTineng(3, 1f) calls.
            if (WeatherManager.instance.level > 2)
            {
                //下雨
                cutHealthRainTime -= Time.deltaTime;
                if (cutHealthRainTime <= 0)
                {
                    HealthManager.instance.CostTineng(3,1f);
                    cutHealthRainTime = cutHealthRainTimeMax;
                }

            }
            else if (DayManager.instance.currentType == 2)
            {
                //夜晚
                cutHealthNightTime -= Time.deltaTime;
                if (cutHealthNightTime <= 0)
                {
                    HealthManager.instance.CostTineng(3,1f);
                    cutHealthNightTime = cutHealthNightTimeMax;
                }
            }
        }
        
        // 防止要做事，模型消失了
        if (willDoneAction > 0)
        {
            // willCheckTime serves several actions: it re-aims the walk for drop and build, times
            // action 3 and caps the walk to the fire for cooking; each path sets it back to 3
            // after use.
            willCheckTime -= Time.deltaTime;
            if (willDoneAction < 3)
            {
                // Every 3 s the walking direction is re-aimed at the carried object's current
                // position, so drift from collisions or rounding does not leave the player walking
                // past it.
                if (willCheckTime <= 0 && lastCarryObj != null)
                {
                    preMoveX = lastCarryObj.transform.position.x - transform.position.x;
                    preMoveY = lastCarryObj.transform.position.z - transform.position.z;
                    willCheckTime = 3f;
                }
                if (willDoneAction == 1)
                {
                    // Arrival is a square test, not a distance: both the x and z gaps must be
                    // under 2. A player at (0,0,0) with the object at (1.5,0,-1.9) confirms; with
                    // the object at (2.1,0,0) it does not.
                    if (Mathf.Abs(lastCarryObj.transform.position.x - transform.position.x) < 2)
                    {
                        if (Mathf.Abs(lastCarryObj.transform.position.z - transform.position.z) < 2)
                        {
                            ToSureDrop();
                            willCheckTime = 3f;
                        }
                    }
                }
                else if (willDoneAction == 2)
                {
                    if (Mathf.Abs(lastCarryObj.transform.position.x - transform.position.x) < 2)
                    {
                        if (Mathf.Abs(lastCarryObj.transform.position.z - transform.position.z) < 2)
                        {
                            ToSureBuild();
                            willCheckTime = 3f;
                        }
                    }
                }
            }
            else if (willDoneAction == 3)
            {
                // Action 3 has no position test; ResetStayBuild runs 3 s after ReadyStayBuild.
                if (willCheckTime <= 0)
                {
                    ResetStayBuild();
                }
            }
            else if (willDoneAction == PeopleAction.FenjieStart)
            {
                // Cooking begins when the player is within 1 unit of lastMyFire.sitPoint on both x
                // and z, or after 3 s of walking whatever the distance; StartCook then snaps the
                // player onto the point.
                if (willCheckTime <= 0)
                {
                    StartCook();
                    willCheckTime = 3f;
                }
                else if (Mathf.Abs(lastMyFire.sitPoint.position.x - transform.position.x) < 1f)
                {
                    if (Mathf.Abs(lastMyFire.sitPoint.position.z - transform.position.z) < 1f)
                    {
                        StartCook();
                        willCheckTime = 3f;
                    }
                }
            }
            else if (willDoneAction == PeopleAction.FenjieIng)
            {
                cookTime -= Time.deltaTime;
                // During the first half of the cook, each colour channel drops by 0.1 per second
                // while red is above 0.75. From white that floor is reached after 2.5 s, so a 4 s
                // cook darkens only to 0.8 before the swap. When cookColorChangeTime crosses zero,
                // CookChangeColor swaps in the cooked sprite at full white.
                if(cookColorChangeTime > 0)
                {
                    if(meatSprite.color.r > 0.75f)
                    {
                        meatSprite.color = new Color(meatSprite.color.r - Time.deltaTime * 0.1f, meatSprite.color.g - Time.deltaTime * 0.1f, meatSprite.color.b - Time.deltaTime * 0.1f, 1);
                    }
                    cookColorChangeTime -= Time.deltaTime;
                    if (cookColorChangeTime <= 0)
                    {
                        CookChangeColor();
                    }
                }
                // EndCookie sets willDoneAction to 0, so this branch runs once per cook.
                if (cookTime <= 0)
                {
                    EndCookie();
                }

            }else if (willDoneAction == 6)
            {
                // Actions 6 and 9 share eatTime and actions 7 and 11 share killTime; the remaining
                // branches only count down to their End method.
                eatTime -= Time.deltaTime;
                if (eatTime <= 0)
                {
                    EndEat();
                }
            }
            else if (willDoneAction == 7)
            {
                killTime -= Time.deltaTime;
                if (killTime <= 0)
                {
                    EndKill();
                }
            }
            else if (willDoneAction == 8)
            {
                guanWaterTime -= Time.deltaTime;
                if (guanWaterTime <= 0)
                {
                    EndPutWaterByBox();
                }
            }else if (willDoneAction == 9)
            {
                eatTime -= Time.deltaTime;
                if (eatTime <= 0)
                {
                    EndDrinkWaterByBox();
                }
            }else if (willDoneAction == 10)
            {
                guolvTime -= Time.deltaTime;
                if (guolvTime <= 0)
                {
                    EndGuolvWater();
                }
            }else if (willDoneAction == 11)
            {
                killTime -= Time.deltaTime;
                if (killTime <= 0)
                {
                    EndOpen();
                }
            }

        }
        // 移动
        ToMove();
    }

    // 点击喝盒子水
    public void ToDrinkWaterByBox(Wuping wp)
    {
        // IfCanCook passes only while the item view is open and nothing else is under way. The
        // stat gain and task checks happen here at once; EndDrinkWaterByBox later handles only the
        // container. If CanEat refuses, nothing changes and no action begins. An item missing from
        // foodParam still starts the 2 s drinking action, with no stat gain.
        if (!IfCanCook())
        {
            return;
        }
        // 回复滋润值
        if (Constants.foodParam.ContainsKey(wp))
        {
            if (!HealthManager.instance.CanEat(Constants.foodParam[wp][2], Constants.foodParam[wp][3]))
            {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.CanNotDrinkNow));
                return;
            }
            HealthManager.instance.AddShiwuEnery(Constants.foodParam[wp][2], Constants.foodParam[wp][3], Constants.foodParam[wp][4], Constants.foodParam[wp][1]);
            // 判断kpi
            int shiwuVal = (int)Constants.foodParam[wp][2];
            if (shiwuVal > 0)
            {
                TaskManager.instance.CheckTrustShiwu(shiwuVal);
            }
            int waterVal = (int)Constants.foodParam[wp][3];
            if (waterVal > 0)
            {
                TaskManager.instance.CheckTrustWater(waterVal);
                // Only here does the water value also count toward CheckDrinkWaterInBox; ToEat
                // does not make that call.
                TaskManager.instance.CheckDrinkWaterInBox(waterVal);
            }
            int healthVal = (int)Constants.foodParam[wp][4];
            if (healthVal > 0)
            {
                TaskManager.instance.CheckTrustHealth(healthVal);
            }
        }
        waterBox.sprite = BuildUtil.GetWupingSprite(wp);
        waterBox.gameObject.SetActive(true);
        lastKillThing = wp;
        willDoneAction = 9;
        eatTime = 2;
        anim.SetBool(Anim.DoDrink, true);
        anim.SetBool(Anim.DoSit, false);
        anim.SetFloat(Anim.Speed, 0);

        peopleSound.PlayDrinkAudio();

        drinkWaterObj.SetActive(true);


    }

    /// <summary>
    /// Finds the empty container by searching boxMap for the entry whose value is the drunk item,
    /// the reverse of the lookup EndPutWaterByBox makes. The drunk item is removed and, unless the
    /// roll breaks it, the key container is returned. Only the first match is used; with no match,
    /// the inventory is left unchanged and only the visuals and state reset.
    /// </summary>
    public void EndDrinkWaterByBox()
    {
        foreach (KeyValuePair<Wuping, Wuping> entry in Constants.boxMap)
        {
            if (entry.Value.Equals(lastKillThing))
            {
                // 1几率坏掉了 1.去盒子 2.坏掉
                int ranSuipian = UnityEngine.Random.Range(0, 100);

                // 移除脏水
                HandWupingManager.instance.DropLastCookThing(lastKillThing, 1);
                // 增加盒子
                if (ranSuipian > 92)
                {
                    //碎掉了
                    LookTextManager.instance.ShowLookText(BuildUtil.GetWupingName(entry.Key) + LangUtil.GetValue(LangKey.IsBroken));
                }
                else
                {
                    // ranSuipian comes from the int overload of Random.Range, which excludes 100.
                    // Rolls of 93 to 99 break the container, 7 chances in 100; any other roll
                    // returns it here.
                    HandWupingManager.instance.AddHandThing(entry.Key, 1);
                    LookDetailNewManager.instance.GetOneWuping(entry.Key, 1);
                }
                break;
            }
        }

        waterBox.gameObject.SetActive(false);

        drinkWaterObj.SetActive(false);
        willDoneAction = 0;
        ToIdle();
    }

    // 点击获取水
    public void ToPutWaterByBox(Wuping wp)
    {
        // Refuses outside water with an image message; the actual item swap waits 2 s for
        // EndPutWaterByBox.
        if (!IfCanCook())
        {
            return;
        }
        // 判断是不是在水里
        if (!(intoWater))
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.NeedInRiver);
            return;
        }
        waterBox.sprite = BuildUtil.GetWupingSprite(wp);
        waterBox.gameObject.SetActive(true);
        lastKillThing = wp;
        willDoneAction = 8;
        guanWaterTime = 2;
        anim.SetFloat(Anim.Speed, 0);
        anim.SetBool(Anim.DoCai, true);
        anim.SetBool(Anim.DoSit, false);

        peopleSound.PlayWalkWaterAudio();

        drinkWaterObj.SetActive(true);
    }
    /// <summary>
    /// inWaterType is read now, not when the action began, and OutWater does not reset it. A
    /// container absent from the chosen map changes nothing in the inventory, but the animation and
    /// state still reset.
    /// </summary>
    public void EndPutWaterByBox()
    {
        // 在不同的水里 装不同的水
        if (inWaterType == 2)
        {
            // 在沼泽里
            if (Constants.boxDirtyMap.ContainsKey(lastKillThing))
            {
                // 移除空的
                HandWupingManager.instance.DropLastCookThing(lastKillThing, 1);
                // 增加盒子脏水
                HandWupingManager.instance.AddHandThing(Constants.boxDirtyMap[lastKillThing], 1);
                LookDetailNewManager.instance.GetOneWuping(Constants.boxDirtyMap[lastKillThing], 1);
            }
        }
        else if (inWaterType == 1)
        {
            // 海水里
            if (Constants.boxSeaMap.ContainsKey(lastKillThing))
            {
                // 移除空的
                HandWupingManager.instance.DropLastCookThing(lastKillThing, 1);
                // 增加盒子海水
                HandWupingManager.instance.AddHandThing(Constants.boxSeaMap[lastKillThing], 1);
                LookDetailNewManager.instance.GetOneWuping(Constants.boxSeaMap[lastKillThing], 1);
            }
        }
        else
        {
            // 在河里 干净的水盒子
            if (Constants.boxMap.ContainsKey(lastKillThing))
            {
                // 移除空的
                HandWupingManager.instance.DropLastCookThing(lastKillThing, 1);
                // 增加盒子净水
                HandWupingManager.instance.AddHandThing(Constants.boxMap[lastKillThing], 1);
                LookDetailNewManager.instance.GetOneWuping(Constants.boxMap[lastKillThing], 1);
            }
        }

        waterBox.gameObject.SetActive(false);

        drinkWaterObj.SetActive(false);
        willDoneAction = 0;
        ToIdle();
    }
    // 过滤器过滤
    public void ToGuolv(Wuping wp)
    {
        // The input item is removed now and the output is decided later by EndGuolvWater; items
        // without a boxGuolvMap entry start nothing.
        if (!IfCanCook())
        {
            return;
        }
        // 过滤
        if (Constants.boxGuolvMap.ContainsKey(wp))
        {
            lastKillThing = wp;
            // 移除
            HandWupingManager.instance.DropLastCookThing(wp, 1);
            willDoneAction = 10;
            guolvTime = 5;
            anim.SetFloat(Anim.Speed, 0);
            anim.SetBool(Anim.DoCai, true);
            anim.SetBool(Anim.DoSit, false);

            peopleSound.PlayWalkWaterAudio();

            drinkWaterObj.SetActive(true);
            // 打开过滤器燃烧
            if (lastGuolvqi != null)
            {
                lastGuolvqi.SetFire(true);
            }
        }
    }

    /// <summary>
    /// Resolves the output in two steps: boxGuolvMap turns the input into an intermediate item, and
    /// boxMap turns that into the granted item. With A→B in boxGuolvMap and B→C in boxMap,
    /// filtering A grants C; if either lookup is missing, the input already removed in ToGuolv is
    /// not replaced.
    /// </summary>
    private void EndGuolvWater()
    {
        if (Constants.boxGuolvMap.ContainsKey(lastKillThing))
        {
            Wuping wp = Constants.boxGuolvMap[lastKillThing];
            if (Constants.boxMap.ContainsKey(wp))
            {
                // 获取到过滤后的水
                HandWupingManager.instance.AddHandThing(Constants.boxMap[wp], 1);
                LookDetailNewManager.instance.GetOneWuping(Constants.boxMap[wp], 1);
            }
        }
        willDoneAction = 0;
        ToIdle();
        // 关闭过滤器燃烧
        if (lastGuolvqi != null)
        {
            lastGuolvqi.SetFire(false);
        }
    }

    // 打开陷阱
    public void ToOpen(Wuping wp)
    {
        // Removes the item at once and shows openThing, because ShowDefaultTool treats 0 as its
        // fallback case; EndOpen decides the contents after 2 s.
        if (!IfCanCook())
        {
            return;
        }
        if (Constants.needOpen.ContainsKey(wp))
        {
            lastKillThing = wp;
            // 移除陷阱
            HandWupingManager.instance.DropLastCookThing(wp, 1);
            willDoneAction = 11;
            killTime = 2;
            anim.SetFloat(Anim.Speed, 0);
            anim.SetBool(Anim.DoCai, true);
            anim.SetBool(Anim.DoSit, false);

            peopleSound.PlayCaijiAudio();

            ShowDefaultTool(0);
        }
    }
    /// <summary>
    /// Rolls each candidate in the order needOpen's collection enumerates it and stops at the first
    /// success, so at most one item is gained. With chances 0.3 then 0.5, the first is gained 30%
    /// of the time and the second 0.7 × 0.5 = 35%, leaving 35% for the empty message.
    /// </summary>
    public void EndOpen()
    {
        bool getSomething = false;
        if (Constants.needOpen.ContainsKey(lastKillThing))
        {
            foreach (KeyValuePair<Wuping, float> entry in Constants.needOpen[lastKillThing])
            {
                float ran = UnityEngine.Random.Range(0f, 1f);
                if (ran < entry.Value)
                {
                    HandWupingManager.instance.AddHandThing(entry.Key, 1);
                    TaskManager.instance.CheckGetSomeThing(entry.Key, 1);
                    LookDetailNewManager.instance.GetOneWuping(entry.Key, 1);
                    getSomething = true;

                    // 捕捉100只小龙虾
                    if (GameData.gameLevel == 4)
                    {
                        if (Wuping.XiaolongxiaFresh.Equals(entry.Key))
                        {
                            int hideVal = HideTaskManager.instance.GetTaskEnd(HideTask.Catch100Longxia);
                            // The hidden counter advances only while it is between 1 and 100. A
                            // value of 0 is left untouched, and 100 becomes 101, after which it no
                            // longer changes.
                            if (hideVal > 0 && hideVal < 101)
                            {
                                hideVal++;
                                if (hideVal > 101)
                                {
                                    hideVal = 101;
                                }
                                HideTaskManager.instance.SetTaskToEnd(HideTask.Catch100Longxia, hideVal);
                            }
                        }
                    }
                    break;
                }
            }
            if (!getSomething)
            {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.NothingInTrap));
            }
        }
        willDoneAction = 0;
        ToIdle();
        HideDefaultTool();
        
    }

    // 点击采集
    public void ToKill(Wuping wp)
    {
        // Needs myTiliNum of at least 8, room in the bag and a needKill entry; items without an
        // entry start nothing.
        if (!IfCanCook())
        {
            return;
        }
        if (HealthManager.instance.myTiliNum < 8)
        {
            // 体力不足
            LookImageManager.instance.ShowLookImage(ImageMsg.LoseTili);
            return;
        }
        if (Constants.needKill.ContainsKey(wp))
        {
            // 判断包满了没
            int num = 0;
            foreach (KeyValuePair<Wuping, int> entry in Constants.needKill[wp])
            {
                num += entry.Value;
            }
            // 多出的
            if (HandWupingManager.instance.CheckPagIsFull(num - 1))
            {
                LookImageManager.instance.ShowLookImage(ImageMsg.PackageFull);
                return;
            }
            lastKillThing = wp;
            // 移除原物品
            HandWupingManager.instance.DropLastCookThing(wp, 1);
            willDoneAction = 7;
            killTime = 2;
            anim.SetFloat(Anim.Speed, 0);
            anim.SetBool(Anim.DoCai, true);
            anim.SetBool(Anim.DoSit, false);
            //默认小刀开始砍
            ShowDefaultTool(1);
            // 消耗小刀次数
            ToolDefaultManager.instance.knife.CutStone(4);
            HealthManager.instance.CostTineng(2, 5f);

            peopleSound.PlayCaijiAudio();
        }
    }

    /// <summary>
    /// Grants every needKill output at its full count, then reports the whole set at once through
    /// GetSomeWuping.
    /// </summary>
    public void EndKill()
    {
        if (Constants.needKill.ContainsKey(lastKillThing))
        {
            foreach (KeyValuePair<Wuping, int> entry in Constants.needKill[lastKillThing])
            {
                HandWupingManager.instance.AddHandThing(entry.Key, entry.Value);
                TaskManager.instance.CheckGetSomeThing(entry.Key, entry.Value);
            }
            LookDetailNewManager.instance.GetSomeWuping(Constants.needKill[lastKillThing]);

        }
        willDoneAction = 0;
        ToIdle();
        HideDefaultTool();
    }
    // 烤东西
    public void ToCook(Wuping wp)
    {
        // Only prepares: it hides the fire buttons and aims the player at sitPoint, and
        // FixedUpdate calls StartCook on arrival or after 3 s. The item is not removed yet.
        if (!IfCanCook())
        {
            return;
        }
        if (lastMyFire != null && lastMyFire.CanCook())
        {
            // 点击烤肉
            lastMyFire.SetButtonsHide();
            willDoneAction = PeopleAction.FenjieStart;
            lastCookThing = wp;
            willCheckTime = 3f;
            preMoveX = lastMyFire.sitPoint.position.x - transform.position.x;
            preMoveY = lastMyFire.sitPoint.position.z - transform.position.z;
            DeyeTalkManager.instance.DeyeTalk(DeyeTalkType.FireCook);
        }
        else
        {
            LookImageManager.instance.ShowLookImage(ImageMsg.NeedFire);
        }
    }
    /// <summary>
    /// Snaps the player onto sitPoint, faces right and sits, and zeroes the direction so ToMove
    /// stops. foodParam[0] sets the sprite scale and foodParam[1] the cook time, defaulting to 1
    /// and 5 s. The colour swap is scheduled at half, e.g. after 2.5 s of a 5 s cook. The item
    /// leaves the inventory only here.
    /// </summary>
    public void StartCook()
    {
        willDoneAction = PeopleAction.FenjieIng;
        transform.position = lastMyFire.sitPoint.position;
        SetFaceRight(true);
        ToSit();
        preMoveX = 0;
        preMoveY = 0;
        // cook show
        meatObj.SetActive(true);
        meatSprite.sprite = BuildUtil.GetWupingSprite(lastCookThing);
        meatSprite.color = new Color(1, 1, 1, 1);
        cookTime = 5;
        if (Constants.foodParam.ContainsKey(lastCookThing))
        {
            float scale = Constants.foodParam[lastCookThing][0];
            meatSprite.transform.localScale = new Vector3(scale, scale, scale);
            cookTime = Constants.foodParam[lastCookThing][1];
        }
        else
        {
            meatSprite.transform.localScale = new Vector3(1, 1, 1);
        }
        cookColorChangeTime = cookTime / 2;
        HandWupingManager.instance.DropLastCookThing(lastCookThing,1);
    }

    /// <summary>
    /// Leaves the raw sprite in place when the item has no cookMap entry; the darkening has already
    /// been applied either way.
    /// </summary>
    public void CookChangeColor()
    {
        if (Constants.cookMap.ContainsKey(lastCookThing))
        {
            meatSprite.sprite = BuildUtil.GetWupingSprite(Constants.cookMap[lastCookThing]);
            meatSprite.color = new Color(1, 1, 1, 1);
        }
    }
    /// <summary>
    /// Does not call ToIdle, so the sitting pose from StartCook remains until something else
    /// changes it. An item without a cookMap entry was already removed in StartCook and nothing is
    /// granted here.
    /// </summary>
    public void EndCookie()
    {
        willDoneAction = 0;
        meatObj.SetActive(false);
        if (Constants.cookMap.ContainsKey(lastCookThing))
        {
            TaskManager.instance.CheckCookSomeThing(lastCookThing, 1);
            HandWupingManager.instance.AddHandThing(Constants.cookMap[lastCookThing], 1);
            LookDetailNewManager.instance.GetOneWuping(Constants.cookMap[lastCookThing], 1);
        }
    }
    // 吃东西
    public void ToEat(Wuping wp)
    {
        // Items missing from foodParam return without starting anything. The stat gain, task
        // checks and food history are applied up front, and EndEat only tidies up. foodParam
        // indices used here: [0] is the scale, [1] the duration, and [2] to [4] the values passed
        // to CanEat and AddShiwuEnery.
        if (!IfCanCook())
        {
            return;
        }
        if (Constants.foodParam.ContainsKey(wp))
        {
            if(!HealthManager.instance.CanEat(Constants.foodParam[wp][2], Constants.foodParam[wp][3]))
            {
                LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.IAmFullNow));
                return;
            }
            HealthManager.instance.AddShiwuEnery(Constants.foodParam[wp][2], Constants.foodParam[wp][3], Constants.foodParam[wp][4], Constants.foodParam[wp][1]);
            // 判断kpi
            TaskManager.instance.CheckEatSomeThing(wp, 1);
            // 返回食物类型
            if (Constants.cookFoodTypeMap.ContainsKey(wp))
            {
                // 肉
                if (Constants.cookFoodTypeMap[wp][0] > 0)
                {
                    // When cookFoodTypeMap has the item, it supplies per-category amounts;
                    // otherwise membership in meatFood, fruitFood and co3Food decides, with
                    // foodParam[2] recorded as the amount. One item can count in several
                    // categories.
                    TaskManager.instance.CheckEatMeat(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(0, Constants.cookFoodTypeMap[wp][0]);
                }
                // 植物
                if (Constants.cookFoodTypeMap[wp][1] > 0)
                {
                    TaskManager.instance.CheckEatFruit(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(1, Constants.cookFoodTypeMap[wp][1]);
                }
                // 碳水
                if (Constants.cookFoodTypeMap[wp][2] > 0)
                {
                    TaskManager.instance.CheckEatCo3(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(2, Constants.cookFoodTypeMap[wp][2]);
                }
            }
            else
            {
                // 肉类
                if (Constants.meatFood.Contains(wp))
                {
                    TaskManager.instance.CheckEatMeat(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(0, Constants.foodParam[wp][2]);
                }
                // 果类
                if (Constants.fruitFood.Contains(wp))
                {
                    TaskManager.instance.CheckEatFruit(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(1, Constants.foodParam[wp][2]);
                }
                // 碳水
                if (Constants.co3Food.Contains(wp))
                {
                    TaskManager.instance.CheckEatCo3(1);
                    // 记录数据
                    PlaceManager.instance.AddFoodHistory(2, Constants.foodParam[wp][2]);
                }
            }
            // 判断信任值
            int shiwuVal = (int)Constants.foodParam[wp][2];
            if (shiwuVal > 0)
            {
                TaskManager.instance.CheckTrustShiwu(shiwuVal);
            }
            int waterVal = (int)Constants.foodParam[wp][3];
            if (waterVal > 0)
            {
                TaskManager.instance.CheckTrustWater(waterVal);
            }
            int healthVal = (int)Constants.foodParam[wp][4];
            if (healthVal > 0)
            {
                TaskManager.instance.CheckTrustHealth(healthVal);
            }
            
            // Values are truncated to int before this comparison, so 0.8 counts as 0. The drink
            // sound plays only when the water value beats a food value below 1: food 0 with water
            // 5 drinks, food 2 with water 10 eats.
            if(waterVal > shiwuVal && shiwuVal < 1)
            {
                peopleSound.PlayDrinkAudio();
            }
            else
            {
                peopleSound.PlayEatAudio();
            }
        }
        else
        {
            return;
        }
        // The item leaves the inventory only after the stat gain above has been applied.
        willDoneAction = 6;
        anim.SetBool(Anim.DoDrink, true);
        anim.SetBool(Anim.DoSit, false);
        anim.SetFloat(Anim.Speed, 0);
        HandWupingManager.instance.DropLastCookThing(wp, 1);
        lastKillThing = wp;
        eatTime = 5;
        if (Constants.foodParam.ContainsKey(wp))
        {
            float scale = Constants.foodParam[wp][0];
            eatSprite.transform.localScale = new Vector3(scale, scale, scale);
            eatTime = Constants.foodParam[wp][1];
        }
        else
        {
            eatSprite.transform.localScale = new Vector3(1, 1, 1);
        }

        eatObj.SetActive(true);
        eatSprite.sprite = BuildUtil.GetWupingSprite(wp);
    }

    /// <summary>
    /// Cleanup only, since the stats were applied in ToEat. It clears DoDrink but leaves the other
    /// animator flags and canMove as ToEat left them.
    /// </summary>
    public void EndEat()
    {
        peopleSound.EndAudio();
        willDoneAction = 0;
        anim.SetBool(Anim.DoDrink, false);
        eatObj.SetActive(false);
        // 人物状态
        HealthManager.instance.CheckPeopleStatus();
        // 新手引导 消耗掉蜥蜴肉蜥蜴皮
        if(GameData.gameLevel == 0)
        {
            // In level 0, finishing an eat while the training step is 16 completes that step.
            if (TrainManager.instance.trainStart == 16)
            {
                TrainManager.instance.FinishTheTask();
            }
        }
        // 吃掉椰子果时候会变成肉
        if (Wuping.YeziGuoshi.Equals(lastKillThing))
        {
            // Eating YeziGuoshi returns one YeziGuorou, on top of the stat gain already applied in
            // ToEat.
            HandWupingManager.instance.AddHandThing(Wuping.YeziGuorou, 1);
            LookDetailNewManager.instance.GetOneWuping(Wuping.YeziGuorou, 1);
        }

    }

    // 藏东西 有东西捡起来开始计算
    public float willCheckTime = 3f;
    /// <summary>
    /// Calls ToCaiji for the busy pose, then stores the item and starts action 3; FixedUpdate calls
    /// ResetStayBuild 3 s later.
    /// </summary>
    public void ReadyStayBuild(BuildThing buildThing)
    {
        ToCaiji();
        stayBuildThing = buildThing;
        willDoneAction = 3;
        willCheckTime = 3;
    }

    /// <summary>
    /// Finishes action 3: resets to idle, unlocks or refills the tool matching stayBuildThing, then
    /// grants the item stayBuildMap lists for it, or two ShuLine when it is ShuLine and absent from
    /// the map. The tool checks and the map grant are independent, so one stayBuildThing can
    /// trigger both.
    /// </summary>
    private void ResetStayBuild()
    {
        willDoneAction = 0;
        willCheckTime = 3;
        // 工具的重置状态
        HideDefaultTool();
        ToIdle();
        if (BuildThing.StoneKnife.Equals(stayBuildThing))
        {
            ToolDefaultManager.instance.SetKnifeEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.StoneKnife);
        }
        else if (BuildThing.StoneAx.Equals(stayBuildThing))
        {
            ToolDefaultManager.instance.SetAxEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.StoneAx);
        }
        else if (BuildThing.BambooFork.Equals(stayBuildThing))
        {
            ToolManager.instance.toolZuzi.AddZuzi();
            ToolManager.instance.toolZuzi.SetToolZuziEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Zhucha);
        }
        else if (BuildThing.Gong.Equals(stayBuildThing))
        {
            ToolManager.instance.toolGong.SetToolGongEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Gong);
        }
        else if (BuildThing.Arrow.Equals(stayBuildThing))
        {
            ToolManager.instance.toolGong.AddArrow();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Arrow);
        }
        else if (BuildThing.Wadiqi.Equals(stayBuildThing))
        {
            ToolDefaultManager.instance.SetWadiqiEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Wadiqi);
        }
        else if (BuildThing.HighTool.Equals(stayBuildThing))
        {
            ToolDefaultManager.instance.SetHighToolEnable();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.HighTool);
        }
        else if (BuildThing.HandFire.Equals(stayBuildThing))
        {
            ToolManager.instance.GetHuobaStart();
            LookImageFollowManager.instance.ShowIconFollow(ImageFollowType.Huoba);
        }
        
        // 重置东西
        if (Constants.stayBuildMap.ContainsKey(stayBuildThing))
        {
            LookDetailNewManager.instance.GetOneWuping(Constants.stayBuildMap[stayBuildThing], 1);
            HandWupingManager.instance.AddHandThing(Constants.stayBuildMap[stayBuildThing], 1);
        }
        else if (BuildThing.ShuLine.Equals(stayBuildThing))
        {
            LookDetailNewManager.instance.GetOneWuping(Wuping.ShuLine, 2);
            HandWupingManager.instance.AddHandThing(Wuping.ShuLine, 2);
        }
        // 关闭收割食物
        if (PeoplePlayer.instance.lastMyFire != null)
        {
            PeoplePlayer.instance.lastMyFire.HideCookThing();
        }


        // 烹制海鲜大餐 >>>>
        if (BuildThing.CookHaixianDacan.Equals(stayBuildThing)
            && GameData.gameLevel == 3
            && HideTaskManager.instance.GetTaskEnd(HideTask.CookHaixianDacan) == 1)
        {
            // The hidden task moves from 1 to 2 only in level 3; any other stored value is left
            // alone.
            HideTaskManager.instance.SetTaskToEnd(HideTask.CookHaixianDacan, 2);
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.HaixianDacanFinished));
        }


    }


    /// <summary>
    /// Resets every action animator flag except DoPick, DoShoot and DoShooting, so carrying and
    /// aiming survive it. isKinematic goes back to true, which keeps physics from pushing the body
    /// while idle. Clearing walkGrass and hiding enterWaterFollower let ToMove restart the walking
    /// sound and water effect on the next step.
    /// </summary>
    public void ToIdle()
    {
        peopleSound.EndAudio();
        anim.SetFloat(Anim.Speed, 0);
        anim.SetBool(Anim.DoCai, false);
        anim.SetBool(Anim.DoSleep, false);
        anim.SetBool(Anim.DoSit, false);
        anim.SetBool(Anim.DoDrink, false);
        rigidBody.isKinematic = true;
        // 默认可以移动
        canMove = true;
        walkGrass = false;
        preMoveX = 0;
        preMoveY = 0;
        if (drinkWaterObj.activeSelf)
        {
            drinkWaterObj.SetActive(false);
        }
        if (intoWater)
        {
            enterWaterFollower.SetActive(false);
        }
    }

    /// <summary>
    /// Turns isKinematic off while running so the Rigidbody takes part in physics; ToIdle turns it
    /// back on.
    /// </summary>
    void ToRun()
    {
        if (anim.GetBool(Anim.DoSit))
        {
            anim.SetBool(Anim.DoSit, false);
        }
        anim.SetFloat(Anim.Speed, 1);
        anim.SetBool(Anim.DoCai, false);
        anim.SetBool(Anim.DoSleep, false);
        rigidBody.isKinematic = false;
    }

    // 裁剪
    public void ToCaiji()
    {
        // DoingSomething may itself stand the player up, close the store list or put the held item
        // away before returning false. canMove stays false until ToIdle or another reset sets it
        // again.
        if (DoingSomething())
        {
            return;
        }
        ToIdle();
        anim.SetFloat(Anim.Speed, 0);
        anim.SetBool(Anim.DoCai, true);
        anim.SetBool(Anim.DoSit, false);
        rigidBody.isKinematic = true;
        canMove = false;
        preMoveX = 0;
        preMoveY = 0;
    }

    // 喝水
    public void ToDrink()
    {
        // When drinking is not allowed the button is hidden even if the player is busy. No
        // countdown starts: canMove stays false and DoDrink stays set until something else resets
        // them.
        if (!HealthManager.instance.CanDrink())
        {
            waterBtn.SetActive(false);
            return;
        }
        if (DoingSomething())
        {
            return;
        }
        waterBtn.SetActive(false);
        anim.SetBool(Anim.DoDrink, true);
        anim.SetBool(Anim.DoSit, false);
        anim.SetFloat(Anim.Speed, 0);
        canMove = false;
        preMoveX = 0;
        preMoveY = 0;
        drinkWaterObj.SetActive(true);
        peopleSound.PlayDrinkAudio();
    }

    // 睡觉
    public void ToSleep(Vector3 newPos)
    {
        // The torch, the shelter and fire buttons are put away and the player is moved to newPos
        // before the CanSleep check. A refusal therefore leaves the player sitting at newPos with
        // the fast-play button shown. Level 0 makes no check, and training step 20 triggers
        // SleepToWakeUp.
        if (huobaHand.activeSelf)
        {
            HuobaEndTime();
        }
        if(lastMyYingdi != null)
        {
            lastMyYingdi.HideButtons();
        }
        if (lastMyFire != null)
        {
            lastMyFire.HideButtons();
        }
        // 收起火把
        ToolManager.instance.SwitchHuoba(0);
        transform.position = newPos;
        preMoveX = 0;
        preMoveY = 0;
        if (GameData.gameLevel > 0)
        {
            if (!HealthManager.instance.CanSleep())
            {
                // 体力太多不可以睡觉
                instance.ToSit();

                ActionManager.instance.ShowFastPlayBtn();

                return;
            }
        }
        else
        {
            if(TrainManager.instance.trainStart == 20)
            {
                TrainManager.instance.SleepToWakeUp();
            }
        }

        peopleSound.PlaySleepAudio();
        anim.SetBool(Anim.DoSleep, true);
        anim.SetBool(Anim.DoSit, false);
        canMove = false;
    }

    // 坐下
    public void ToSit()
    {
        // Unlike ToIdle, it leaves canMove true, does not touch DoCai and does not change
        // isKinematic.
        peopleSound.EndAudio();
        anim.SetBool(Anim.DoSleep, false);
        anim.SetBool(Anim.DoSit, true);
        anim.SetFloat(Anim.Speed, 0);
        canMove = true;
        preMoveX = 0;
        preMoveY = 0;
    }

    // 携带物品
    public void ToPickUp(GameObject obj, SpriteRenderer spr, float scale)
    {
        // The move record is removed using the object's current position, so that call must come
        // before anything moves the object. isFrozen keeps the hidden object in place until
        // ToSureDrop clears it, and meanwhile carrySprite shows its sprite at the given scale.
        if (DoingSomething())
        {
            return;
        }
        carrySprite.sprite = spr.sprite;
        carrySprite.transform.localScale = new Vector3(scale, scale, scale); 
        lastCarryObj = obj;
        // 不掉落不移动
        lastCarryObj.GetComponent<BaseWupi>().isFrozen = true;
        // 放下之后移除移动记录的数据
        PlaceManager.instance.RemoveMoveData(lastCarryObj.GetComponent<BaseWupi>().nameTag, lastCarryObj.transform.position);
        obj.SetActive(false);
        ToIdle();
        // 修改动画 携带贴图，隐藏携带物体，显示丢弃制作 比较类似制作！
        anim.SetBool(Anim.DoPick, true);
        // 隐藏原有的！显示可以放置和不可以放置
        ActionManager.instance.ShowDropBtn();
        instance.peopleSound.PlayCaijiAudioNoLoop();


    }

    // 手持
    public void ToThrow(int id)
    {
        // Stores the id for ToThrowEnd. Id 4 fires at once; other ids only set DoShooting, and
        // their throw happens when ToThrowEnd is called later.
        throwId = id;
        if (id == 4)
        {
            ToThrowEnd();
        }
        else
        {
            anim.SetBool(Anim.DoShooting, true);
        }
    }

    /// <summary>
    /// Each branch removes one unit of its ammunition and switches the hand to 0 once the count
    /// reaches 0. Every call, whatever throwId is, resets the aim visuals and applies CostTineng(2,
    /// 8f).
    /// </summary>
    public void ToThrowEnd()
    {
        if (throwId == 2)
        {
            // 丢石头
            PeopleActionTail.instance.ThrowStone();
            ToolManager.instance.toolStone.CutStone();
            if (ToolManager.instance.toolStone.GetStoneNum() <= 0)
            {
                ToolManager.instance.Switch(0);
            }
        }
        else if(throwId == 3)
        {
            // 丢竹叉
            PeopleActionTail.instance.ThrowZuzi();
            ToolManager.instance.toolZuzi.CutZuzi();
            toolSound.PlayZhuchaAudio();
            if (ToolManager.instance.toolZuzi.GetZuziNum() <= 0)
            {
                ToolManager.instance.Switch(0);
            }
        }
        else if (throwId == 4)
        {
            // 射箭
            toolSound.PlayGongEndAudio();
            
            PeopleActionTail.instance.ThrowArrow();
            ToolManager.instance.toolGong.CutArrow();
            if (ToolManager.instance.toolGong.GetArrowNum() <= 0)
            {
                ToolManager.instance.Switch(0);
            }
        }
        PeopleActionTail.instance.ResetShoot();
        ToResetShoot();
        // 消耗体力
        HealthManager.instance.CostTineng(2, 8f);
    }

    /// <summary>
    /// Water and aiming each slow the player: both together give PeopleSpeedVerySlow, either one
    /// alone gives PeopleSpeedSlow. Otherwise speed moves with myTiliNum around 1600, clamped to
    /// PeopleSpeedMin..PeopleSpeedMax: 2000 adds 0.1 and 800 subtracts 0.2.
    /// </summary>
    public void ResetSpeed()
    {
        if (readyShoot && intoWater)
        {
            speed = Speed.PeopleSpeedVerySlow;
        }
        else if (!readyShoot && intoWater)
        {
            speed = Speed.PeopleSpeedSlow;
        }
        else if (readyShoot && !intoWater)
        {
            speed = Speed.PeopleSpeedSlow;
        }
        else
        {
            // 1600是基准值，体力越大走路越快，体力越低走路越慢
            float speedTmp = Speed.PeopleSpeed;
            speedTmp += ((HealthManager.instance.myTiliNum - 1600f) / 4000f);
            if (speedTmp > Speed.PeopleSpeedMax)
            {
                speedTmp = Speed.PeopleSpeedMax;
            }
            else if (speedTmp < Speed.PeopleSpeedMin)
            {
                speedTmp = Speed.PeopleSpeedMin;
            }
            speed = speedTmp;
        }
    }
    /// <summary>
    /// readyShoot stays true after ToResetShoot; only ToResetShootFaceRight clears it and restores
    /// the speed.
    /// </summary>
    public void ToReadyShoot()
    {
        ToIdle();
        readyShoot = true;
        if (handThingId == 4)
        {
            throwGongClose.SetActive(false);
            throwGongOpen.SetActive(true);
        }
        anim.SetBool(Anim.DoShoot, true);
        anim.SetBool(Anim.DoShooting, false);
        // 减速
        ResetSpeed();
    }
    /// <summary>
    /// Resets only the visuals and animator flags; readyShoot and speed are left to
    /// ToResetShootFaceRight.
    /// </summary>
    public void ToResetShoot()
    {
        if (handThingId == 4)
        {
            throwGongClose.SetActive(true);
            throwGongOpen.SetActive(false);
        }
        anim.SetBool(Anim.DoShooting, false);
        anim.SetBool(Anim.DoShoot, false);
    }
    public void ToResetShootFaceRight()
    {
        readyShoot = false;
        ResetSpeed();
    }

    // 丢弃
    public void ToReadyDrop()
    {
        if (faceRight)
        {
            lastCarryObj.transform.position = transform.position + new Vector3(2f, 0, 0);
        }
        else
        {
            lastCarryObj.transform.position = transform.position + new Vector3(-2f, 0, 0);
        }

        lastCarryObj.GetComponent<BaseWupi>().ReadyToPut();
        carrySprite.color = new Color(1, 1, 1, 0.5f);
        ToIdle();
        moveDrop = true;
        canMove = false;
        preMoveX = 0;
        preMoveY = 0;
    }
    /// <summary>
    /// Reverses ToReadyDrop without calling ToIdle; the object stays carried and lastCarryObj is
    /// kept.
    /// </summary>
    public void ToNotDrop()
    {
        lastCarryObj.GetComponent<BaseWupi>().NotToPut();
        carrySprite.color = new Color(1, 1, 1, 1);
        preMoveX = 0;
        preMoveY = 0;
        willDoneAction = 0;
        anim.SetFloat(Anim.Speed, 0);
        moveDrop = false;
        canMove = true;
    }
    /// <summary>
    /// Starts action 1 and aims at the object; FixedUpdate completes it with ToSureDrop once the
    /// player is within 2 units on x and z.
    /// </summary>
    public void ToDoingDrop()
    {
        willDoneAction = 1;
        preMoveX = lastCarryObj.transform.position.x - transform.position.x;
        preMoveY = lastCarryObj.transform.position.z - transform.position.z;
    }
    /// <summary>
    /// Clearing isFrozen and calling SureToPut hand the object back to the world before
    /// lastCarryObj is released, because after that release the object can no longer be reached
    /// from here.
    /// </summary>
    public void ToSureDrop()
    {
        preMoveX = 0;
        preMoveY = 0;
        anim.SetBool(Anim.DoPick, false);
        anim.SetFloat(Anim.Speed, 0);
        ToIdle();
        // 物品的start
        carrySprite.sprite = null;
        lastCarryObj.GetComponent<BaseWupi>().isFrozen = false;
        lastCarryObj.GetComponent<BaseWupi>().SureToPut();
        carrySprite.color = new Color(1, 1, 1, 1);
        lastCarryObj = null;
        moveDrop = false;
        canMove = true;
        willDoneAction = 0;
        // 切换制作
        ActionManager.instance.DropFinished();
        instance.peopleSound.PlayCaijiAudioNoLoop();
    }
    // 建造
    public void ToNotBuild()
    {
        // Unlike ToNotDrop, it releases lastCarryObj, since a build preview is not a carried item.
        lastCarryObj.GetComponent<BaseWupi>().NotToPut();
        lastCarryObj = null;
        preMoveX = 0;
        preMoveY = 0;
        willDoneAction = 0;
        anim.SetFloat(Anim.Speed, 0);
        moveDrop = false;
        canMove = true;
    }
    public void ToDoingBuild()
    {
        willDoneAction = 2;
        preMoveX = lastCarryObj.transform.position.x - transform.position.x;
        preMoveY = lastCarryObj.transform.position.z - transform.position.z;
    }
    /// <summary>
    /// Leaves DoCai set and canMove false; ToFinishBuild is the reset that clears them.
    /// </summary>
    public void ToSureBuild()
    {
        preMoveX = 0;
        preMoveY = 0;
        anim.SetFloat(Anim.Speed, 0);
        willDoneAction = 0;
        // 切换制作
        ActionManager.instance.BuildFinished();
        anim.SetBool(Anim.DoCai, true);

        peopleSound.PlayCaijiAudio();
        // 物品的start
        lastCarryObj.GetComponent<BaseWupi>().SureToPut();
        lastCarryObj = null;
        HandWupingManager.instance.StartBuildThing();
    }
    // 完成动作
    public void ToFinishBuild()
    {
        ToIdle();
        moveDrop = false;
        canMove = true;
    }
    /// <summary>
    /// Places the build preview GetBuildDistance units to the facing side, the build counterpart of
    /// ToReadyDrop.
    /// </summary>
    public void ToReadyBuild(GameObject obj)
    {
        lastCarryObj = obj;
        if (GetFaceRight())
        {
            lastCarryObj.transform.position = transform.position + new Vector3(obj.GetComponent<BaseWupi>().GetBuildDistance(), 0, 0); 
        }
        else
        {
            lastCarryObj.transform.position = transform.position - new Vector3(obj.GetComponent<BaseWupi>().GetBuildDistance(), 0, 0);
        }

        lastCarryObj.GetComponent<BaseWupi>().ReadyToPut();
        ToIdle();
        moveDrop = true;
        canMove = false;
        preMoveX = 0;
        preMoveY = 0;
    }
    

    /// <summary>
    /// Returns false when nothing is carried.
    /// </summary>
    public bool CheckCanDrop()
    {
        if (lastCarryObj != null)
        {
            return lastCarryObj.GetComponent<BaseWupi>().CheckIfCanPut();
        }
        return false;
    }

    // 行走
    void ToMove()
    {
        // Only the direction of preMoveX/preMoveY matters. For (3, 4) the length is 5, so each
        // step moves speed × deltaTime × 0.6 on x and × 0.8 on z.
        if (isTalking)
        {
            return;
        }
        if (preMoveX == 0 && preMoveY == 0)
        {
            return;
        }
        // 移动
        float tmpSpeedLen = Mathf.Sqrt(preMoveX * preMoveX + preMoveY * preMoveY);
        if (tmpSpeedLen > 0)
        {
            moveX = speed * Time.deltaTime * preMoveX / tmpSpeedLen;
            moveY = speed * Time.deltaTime * preMoveY / tmpSpeedLen;
            //朝向
            if (!readyShoot)
            {
                if (moveX > 0 && !faceRight)
                {
                    //读取面向的角度
                    SetFaceRight(true);

                }
                else if (moveX < 0 && faceRight)
                {
                    //读取面向的角度
                    SetFaceRight(false);
                }
            }
            else
            {
                // 更新瞄准线
                PeopleActionTail.instance.ForeachDraw();
            }
            // 移动动画
            if (anim.GetFloat(Anim.Speed) == 0)
            {
                ToRun();
            }
            if (anim.GetBool(Anim.DoSit))
            {
                anim.SetBool(Anim.DoSit, false);
            }
            // 消耗体力
            if (willDoneAction == 0 && HealthManager.instance.myTiliNum > 1 && runTiliTime > 0)
            {
                // Walking with no action under way costs CostTineng(2, 1f) every 2 s while
                // myTiliNum is above 1.
                runTiliTime -= Time.deltaTime;
                if (runTiliTime <= 0)
                {
                    runTiliTime = 2;
                    HealthManager.instance.CostTineng(2, 1f);
                }
            }
            //移動
            if (canMove || willDoneAction == 1 || willDoneAction == 2)
            {
                // Walking with canMove false is allowed only for actions 1 and 2; everything
                // above, including facing and the run animation, still happens when movement is
                // blocked.
                transform.position += new Vector3(moveX, 0, moveY);
                

                if (intoWater)
                {
                    if (!enterWaterFollower.activeSelf)
                    {
                        enterWaterFollower.SetActive(true);
                        peopleSound.PlayWalkWaterAudio();
                    }
                }
                else
                {
                    // 不在水里
                    if (!walkGrass)
                    {
                        walkGrass = true;
                        peopleSound.PlayWalkGrassAudio();
                    }
                }
            }
        }
    }
    #region 人物方向状态
    /// <summary>
    /// Mirrored in transform.localScale.x: 1 for right and -1 for left.
    /// </summary>
    private bool faceRight = true;
    public bool GetFaceRight()
    {
        return faceRight;
    }
    public void SetFaceRight(bool right)
    {
        faceRight = right;
        if (faceRight)
        {
            transform.localScale = new Vector3(1, 1, 1);
            huobaFireObj.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
            huobaFireObj.localScale = new Vector3(-1, 1, 1);
        }
    }
    // 朝向目标
    public void SetPositionFaceRight(Vector3 target)
    {
        // A target at exactly the same x keeps the current facing; huobaFireObj follows in every
        // case.
        if (target.x > transform.position.x)
        {
            faceRight = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
        else if (target.x < transform.position.x)
        {
            faceRight = false;
            transform.localScale = new Vector3(-1, 1, 1);
        }
        if (faceRight)
        {
            huobaFireObj.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            huobaFireObj.localScale = new Vector3(-1, 1, 1);
        }
    }
    #endregion

    // 进入水中
    public void EnterWater(int waterType)
    {
        // ResetSpeed must run after intoWater is set, or it would pick the land speed. Only water
        // type 0 offers waterBtn, and only when CanDrink allows it.
        intoWater = true;
        shadow.sortingOrder = -5;
        for (int i = 0; i < buttomLegs.Length; i++)
        {
            // 在水里绘画的都是0 -> -3 一致比接近自然
            buttomLegs[i].sortingLayerName = SortingLayers.Ground.ToString();
            buttomLegs[i].sortingOrder = -4;
        }
        // 走路减速
        ResetSpeed();
        inWaterType = waterType;
        // 0是能喝的
        if (waterType == 0)
        {
            if (HealthManager.instance.CanDrink())
            {
                waterBtn.SetActive(true);
            }
        }
    }

    // 离开水里
    public void OutWater()
    {
        // Restores sorting, speed and sounds but leaves inWaterType as it was.
        intoWater = false;
        shadow.sortingOrder = 5;
        for (int i = 0; i < buttomLegs.Length; i++)
        {
            // 在草地里绘制默认
            buttomLegs[i].sortingLayerName = SortingLayers.Default.ToString();
            buttomLegs[i].sortingOrder = 0;
        }
        // 走路恢复正常速度
        ResetSpeed();
        waterBtn.SetActive(false);
        enterWaterFollower.SetActive(false);
        peopleSound.EndAudio();
        walkGrass = false;
    }

    // 判断人物正在做某些特定的事情
    public bool DoingSomething()
    {
        // True means busy. An open isLookBaoxiang view blocks before any other check; the rest
        // comes from CanLookSomething.
        if(isLookBaoxiang)
        {
            return true;
        }
        return CanLookSomething();
    }

    /// <summary>
    /// Returns true when the player is busy, showing a message for most reasons. When not busy it
    /// also clears whatever would get in the way: it stands up from sitting, closes the store list
    /// or puts the held item away, doing only the first that applies.
    /// </summary>
    public bool CanLookSomething()
    {
        if (isTalking)
        {
            // 说话不可以打开查看
            return true;
        }
        if (anim.GetBool(Anim.DoCai))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return true;
        }
        if (anim.GetBool(Anim.DoPick))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ThingOnBodyCantDo));
            return true;
        }
        if (anim.GetBool(Anim.DoSleep))
        {
            GMManager.instance.ShowText(LangUtil.GetValue(LangKey.SleepSoGood), 2);
            return true;
        }
        if (anim.GetBool(Anim.DoShoot))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return true;
        }
        if (anim.GetBool(Anim.DoShooting))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return true;
        }
        if (willDoneAction > 0)
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return true;
        }
        if (!canMove)
        {
            return true;
        }
        // 停止坐下
        if (anim.GetBool(Anim.DoSit))
        {
            ToIdle();
            return false;
        }
        if (isLookWuping)
        {
            StoreWupingManager.instance.CloseStoreList();
            return false;
        }
        if(handThingId > 0)
        {
            ToolManager.instance.Switch(0);
            return false;
        }
        return false;
    }

    // 判断人物正在做某些特定的事情
    public bool IfCanCook()
    {
        // Makes the same busy checks as CanLookSomething without messages or side effects, but
        // also requires isLookWuping, so item actions start only from the open item view.
        if (isTalking)
        {
            // 说话不可以打开查看
            return false;
        }
        if (anim.GetBool(Anim.DoCai))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoPick))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoSleep))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoShoot))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoShooting))
        {
            return false;
        }
        if (willDoneAction > 0)
        {
            return false;
        }
        if (!isLookWuping)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Stricter than IfCanCook about canMove and open views, but ignores the DoShoot and DoShooting
    /// flags.
    /// </summary>
    public bool ifCanSleep()
    {
        if (isTalking)
        {
            // 说话不可以打开查看
            return false;
        }
        if (anim.GetBool(Anim.DoCai))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoPick))
        {
            return false;
        }
        if (anim.GetBool(Anim.DoSleep))
        {
            return false;
        }
        if (willDoneAction > 0)
        {
            return false;
        }
        if (!canMove)
        {
            return false;
        }
        if (isLookBaoxiang)
        {
            return false;
        }
        if (isLookWuping)
        {
            return false;
        }
        
        return true;
    }

    public bool ifSleeping()
    {
        if (anim.GetBool(Anim.DoSleep))
        {
            return true;
        }
        return false;
    }
    public bool ifDrinking()
    {
        if (anim.GetBool(Anim.DoDrink))
        {
            return true;
        }
        return false;
    }
    // 能携带物品
    public bool CanHandThing()
    {
        // Like CanLookSomething with the result inverted, except that it does not check the aiming
        // flags and never puts away the held item.
        if (isTalking)
        {
            // 说话不可以打开查看
            return false;
        }
        if (anim.GetBool(Anim.DoCai))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return false;
        }
        if (anim.GetBool(Anim.DoPick))
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.ThingOnBodyCantDo));
            return false;
        }
        if (anim.GetBool(Anim.DoSleep))
        {
            GMManager.instance.ShowText(LangUtil.GetValue(LangKey.SleepSoGood), 2);
            return false;
        }
        if (willDoneAction > 0)
        {
            LookTextManager.instance.ShowLookText(LangUtil.GetValue(LangKey.SoBusyNow));
            return false;
        }
        if (!canMove)
        {
            return false;
        }
        if (isLookBaoxiang)
        {
            return false;
        }
        // 停止坐下
        if (anim.GetBool(Anim.DoSit))
        {
            ToIdle();
            return true;
        }
        if (isLookWuping)
        {
            StoreWupingManager.instance.CloseStoreList();
            return true;
        }
        return true;
    }
    /// <summary>
    /// The size choice is also passed to DayManager under nameTag, then the particle ranges are
    /// copied from the matching array.
    /// </summary>
    public void ChangeHuobaScale(bool ifbig)
    {
        DayManager.instance.ChangePeopleFireScale(nameTag, ifbig);
        if (ifbig)
        {
            huobaParticle.minSize = bigFireParam[0];
            huobaParticle.maxSize = bigFireParam[1];
            huobaParticle.minEnergy = bigFireParam[2];
            huobaParticle.maxEnergy = bigFireParam[3];
        }
        else
        {
            huobaParticle.minSize = litFireParam[0];
            huobaParticle.maxSize = litFireParam[1];
            huobaParticle.minEnergy = litFireParam[2];
            huobaParticle.maxEnergy = litFireParam[3];
        }
    }
    /// <summary>
    /// Removes the light point registered under nameTag and hides the torch; handThingId is
    /// unchanged.
    /// </summary>
    public void HuobaEndTime()
    {
        DayManager.instance.RemovePeopleFirePoint(nameTag);
        huobaHand.SetActive(false);
        ToolManager.instance.ifShowHuoba(false);
    }
    // 切换手持
    public void SwitchHandThing(int id)
    {
        // Id 1 toggles huobaHand without becoming handThingId; lighting it while handThingId is 4
        // clears that id and hides its visuals. Any other id replaces handThingId, hides every
        // handThings entry and shows that id's visual, and id 4 also puts out huobaHand. Id 0
        // hides the throw button.
        if (id == 1)
        {
            //修改成火把燃料消耗
            if (huobaHand.activeSelf)
            {
                HuobaEndTime();
            }
            else
            {
                huobaHand.SetActive(true);
                ToolManager.instance.ifShowHuoba(true);
                DayManager.instance.BuildPeopleFirePoint(transform, nameTag, ToolManager.instance.toolHuoba.IfBigHuoba());
                if (handThingId == 4)
                {
                    ToolManager.instance.SwitchHuoba(0);

                    throwGong.SetActive(false);
                    ActionManager.instance.HideThrowBtn();
                    handThingId = 0;

                }
            }
        }
        else
        {
            handThingId = id;
            for (int i = 0; i < handThings.Length; i++)
            {
                handThings[i].SetActive(false);
            }
            if (handThingId == 2)
            {
                throwStoneHand.SetActive(true);
                ActionManager.instance.ShowThrowBtn();
                HandWupingManager.instance.PlayAddThingSound(Wuping.FireWood);
            }
            if (handThingId == 3)
            {
                throwZuziHand.SetActive(true);
                ActionManager.instance.ShowThrowBtn();
                HandWupingManager.instance.PlayAddThingSound(Wuping.FireWood);
            }
            if (handThingId == 4)
            {
                throwGong.SetActive(true);
                throwGongClose.SetActive(true);
                throwGongOpen.SetActive(false);
                ActionManager.instance.ShowThrowBtn();
                if (huobaHand.activeSelf)
                {
                    DayManager.instance.RemovePeopleFirePoint(nameTag);
                    huobaHand.SetActive(false);
                }
                ActionManager.instance.HideHuobaBtn();
                HandWupingManager.instance.PlayAddThingSound(Wuping.FireWood);
            }
            if (handThingId == 0)
            {
                ActionManager.instance.HideThrowBtn();
            }
        }
    }


    // 默认工具类型 小刀土斧
    public void ShowDefaultTool(int id)
    {
        // Ids 1 to 4 each pick a tool; any other value, such as the 0 from ToOpen, shows
        // openThing. HideDefaultTool hides all five.
        if (id == 1)
        {
            toolDefaultKnife.SetActive(true);
        }
        else if (id == 2)
        {
            toolDefaultAx.SetActive(true);
        }
        else if(id == 3)
        {
            toolDefaultWadiqi.SetActive(true);
        }
        else if (id == 4)
        {
            toolDefaultHigh.SetActive(true);
        }
        else
        {
            openThing.SetActive(true);
        }
    }
    public void HideDefaultTool()
    {
        if (toolDefaultAx.activeSelf)
        {
            toolDefaultAx.SetActive(false);
        }
        if (toolDefaultKnife.activeSelf)
        {
            toolDefaultKnife.SetActive(false);
        }
        if (toolDefaultWadiqi.activeSelf)
        {
            toolDefaultWadiqi.SetActive(false);
        }
        if (toolDefaultHigh.activeSelf)
        {
            toolDefaultHigh.SetActive(false);
        }
        if (openThing.activeSelf)
        {
            openThing.SetActive(false);
        }
    }

    // follow相关节点
    public Transform GetMousePoint()
    {
        return mousePoint;
    }
    public Transform GetHeadTopPoint()
    {
        return headTopPoint;
    }

    // 给其他玩家喝水
    public void ToDoGiveWaterByOther(Wuping wp)
    {
        // Holds the player in a DoCai pose with canMove false until ToEndGiveWaterByOther runs; no
        // willDoneAction is set, so no timer ends it.
        anim.SetFloat(Anim.Speed, 0);
        anim.SetBool(Anim.DoCai, true);
        canMove = false;
        waterBox.sprite = BuildUtil.GetWupingSprite(wp);
        waterBox.gameObject.SetActive(true);
    }
    public void ToDoGiveByOther()
    {
        anim.SetFloat(Anim.Speed, 0);
        anim.SetBool(Anim.DoCai, true);
        canMove = false;
    }
    public void ToEndGiveWaterByOther()
    {
        waterBox.gameObject.SetActive(false);
        canMove = true;
        ToIdle();
    }

    // 遭受攻击
    bool beHurt;
    /// <summary>
    /// throwId is read by ToThrowEnd; runTiliTime paces the walking stamina cost in ToMove.
    /// </summary>
    int throwId;
    float runTiliTime = 2;// 跑动消耗体力
    /// <summary>
    /// beHurt ignores further hits until HurtToIdle finishes one second later. canMove is cleared
    /// after ToSit, which would otherwise leave it true. isKinematic is set false because a
    /// kinematic Rigidbody ignores forces. The impulse is 100 along +x when the player is right of
    /// hitPoint, and -100 otherwise, including when the x values are equal.
    /// </summary>
    public void ToBeHurt(Vector3 hitPoint)
    {
        if (beHurt)
        {
            return;
        }
        // 重置射箭打开
        PeopleActionTail.instance.ResetShoot();
        instance.ToResetShoot();
        instance.ToResetShootFaceRight();
        ToolManager.instance.Switch(0);
        ToSit();
        rigidBody.isKinematic = false;
        beHurt = true;
        canMove = false;
        // 人物左右摇摆2秒之后闭眼闭嘴收回力气
        if ((transform.position - hitPoint).x > 0)
        {
            //acceleration,Force,Impulse,VelocityChange
            rigidBody.AddForce(new Vector3(100, 0, 0), ForceMode.Impulse);
        }
        else
        {
            rigidBody.AddForce(new Vector3(-100, 0, 0), ForceMode.Impulse);
        }
        // 显示流血
        BloodManager.instance.ShowBlood();
        peopleSound.PlayHurtAudio();
        StartCoroutine(HurtToIdle());
    }
    /// <summary>
    /// After one second it applies random costs to four stats, for example between 15 and 20 for
    /// index 2, then lets the player move again and returns to idle, which also sets isKinematic
    /// back to true.
    /// </summary>
    IEnumerator HurtToIdle()
    {
        yield return new
        WaitForSeconds(1);
        // 以上是流血消耗，应该还有掉血的消耗
        HealthManager.instance.CostTineng(0, UnityEngine.Random.Range(5f, 10f));
        HealthManager.instance.CostTineng(1, UnityEngine.Random.Range(5f, 10f));
        HealthManager.instance.CostTineng(2, UnityEngine.Random.Range(15f, 20f));
        // 第二版增加消耗滋润值点数
        HealthManager.instance.CostTineng(3, UnityEngine.Random.Range(2f, 6f));
        beHurt = false;
        canMove = true;
        ToIdle();
    }
}
