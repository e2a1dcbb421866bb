/*
 * Generates random survival tasks and supplies the text and icons the UI shows for them.
 * ProduceNewTask picks a task category through a chain of dice rolls and a random entry from the
 * place data, skipping entries that duplicate existing tasks. It then parses the entry's count and
 * difficulty, and CountWillProduceTask turns these into rewards. GetTaskIntroduce builds the task
 * sentence in the current game language. The sprite getters load icons through Resources on first
 * use and keep them in static dictionaries, so later calls in the session reuse the same Sprite
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskUtil
{
    /// <summary>
    /// Icon paths for task types that have no single item or build to show. GetWpingSprite checks
    /// this map first and falls back to the item or build sprite only for types missing here.
    /// Entries added or changed after a type's sprite has been cached are not picked up, because
    /// the cache is read before this map.
    /// </summary>
    public static Dictionary<TaskType, string> extraTaskSpriteMap = new Dictionary<TaskType, string>
    {
        { TaskType.SlideFloorWood, "CailiaoUI/floorTreeCailiao" },
        { TaskType.SlideFloorStone, "CailiaoUI/floorStoneCailiao" },
        { TaskType.DrinkWaterInRiver, "IconUI/waterIcon" },
        { TaskType.DrinkWaterInBox, "IconUI/waterIcon" },
        { TaskType.EatFruit, "IconUI/eatFruitIcon" },
        { TaskType.EatMeat, "IconUI/eatMeatIcon" },
        { TaskType.EatCo3, "IconUI/eatCo3Icon" },
        { TaskType.AddFireWood, "IconUI/huoyanitem" },
        { TaskType.TrustShiwu, "IconUI/foodIcon" },
        { TaskType.TrustWater, "IconUI/waterIcon" },
        { TaskType.TrustTili, "IconUI/tiliIcon" },
        { TaskType.TrustHealth, "IconUI/healthIcon" }
    };

    /// <summary>
    /// Cache filled by GetTaskTypeSprite, keyed by task type. It holds one entry per type that has
    /// been requested and appears in extraTaskSpriteMap.
    /// </summary>
    private static Dictionary<TaskType, Sprite> taskTypeSpriteDict = new Dictionary<TaskType, Sprite>();

    /// <summary>
    /// Icon paths for the action each task asks for, covering every task type that GetTaskIntroduce
    /// handles. Several types share one path, but each type is loaded and cached under its own key.
    /// </summary>
    public static Dictionary<TaskType, string> extraTaskActionSpriteMap = new Dictionary<TaskType, string>
    {
        { TaskType.GetSomeThing, "IconUI/GetSomeThingIcon" },
        { TaskType.EatSomeThing, "IconUI/EatSomeThingIcon" },
        { TaskType.BuildSomeThing, "IconUI/BuildSomeThingIcon" },
        { TaskType.CookSomeThing, "IconUI/huoyanitem" },
        { TaskType.FightSomething, "IconUI/tiliIcon" },
        { TaskType.CatchThingByStone, "IconUI/CatchSomeThingByStoneIcon" },
        { TaskType.CatchThingByZhucha, "IconUI/zuziicon" },
        { TaskType.CatchThingByGong, "IconUI/gongjianicon" },
        { TaskType.CatchThingByTrap, "IconUI/CatchByTrapIcon" },
        { TaskType.SlideFloorWood, "IconUI/SlideWoodIcon" },
        { TaskType.SlideFloorStone, "IconUI/SlideStoneIcon" },
        { TaskType.DrinkWaterInRiver, "IconUI/drinkInRiverIcon" },
        { TaskType.DrinkWaterInBox, "IconUI/drinkinboxIcon" },
        { TaskType.EatFruit, "IconUI/EatSomeThingIcon" },
        { TaskType.EatMeat, "IconUI/EatSomeThingIcon" },
        { TaskType.EatCo3, "IconUI/EatSomeThingIcon" },
        { TaskType.AddFireWood, "IconUI/addWoodIcon" },
        { TaskType.TrustShiwu, "IconUI/trustIcon" },
        { TaskType.TrustWater, "IconUI/trustIcon" },
        { TaskType.TrustTili, "IconUI/trustIcon" },
        { TaskType.TrustHealth, "IconUI/trustIcon" }
    };

    /// <summary>
    /// Cache filled by GetTaskTypeActionSprite. Like the other caches, it is static and never
    /// cleared, so it lasts as long as the class is loaded.
    /// </summary>
    private static Dictionary<TaskType, Sprite> taskTypeActionSpriteDict = new Dictionary<TaskType, Sprite>();

    /// <summary>
    /// Weather sprites keyed by the weather code, where 1 loads the moon icon and 2 loads the rain
    /// icon. Code 0 and any other value are never stored.
    /// </summary>
    private static Dictionary<int, Sprite> weatherIcons = new Dictionary<int, Sprite>();

    /// <summary>
    /// Returns the cached sprite if present. Otherwise it loads the path from extraTaskSpriteMap
    /// and caches it. Types without a map entry return null and are not cached, so every such call
    /// repeats the two lookups.
    /// </summary>
    public static Sprite GetTaskTypeSprite(TaskType wp)
    {
        if (taskTypeSpriteDict.ContainsKey(wp))
        {
            return taskTypeSpriteDict[wp];
        }
        else if (extraTaskSpriteMap.ContainsKey(wp))
        {
            // Resources.Load yields null when no Sprite exists at the path. That null is still
            // added to the cache, so a missing asset stays null for the rest of the session
            // without another load attempt.
            Sprite wpsp = Resources.Load(extraTaskSpriteMap[wp], typeof(Sprite)) as Sprite;
            taskTypeSpriteDict.Add(wp, wpsp);
            return wpsp;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Same lazy load-and-cache pattern as GetTaskTypeSprite, using the action path map and its own
    /// cache. A type may therefore have two different cached sprites: one for its object and one
    /// for its action.
    /// </summary>
    public static Sprite GetTaskTypeActionSprite(TaskType wp)
    {
        if (taskTypeActionSpriteDict.ContainsKey(wp))
        {
            return taskTypeActionSpriteDict[wp];
        }
        else if (extraTaskActionSpriteMap.ContainsKey(wp))
        {
            Sprite wpsp = Resources.Load(extraTaskActionSpriteMap[wp], typeof(Sprite)) as Sprite;
            taskTypeActionSpriteDict.Add(wp, wpsp);
            return wpsp;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Builds the task description from the task type, totalNum, the item or build name from
    /// BuildUtil, and the weather code. The two Chinese branches put the weather word first. The
    /// English branch appends it last and spells a count of 1 or less as "one time". An unhandled
    /// task type yields only the weather text, or an empty string when weather is 0.
    /// </summary>
    public static string GetTaskIntroduce(TaskParam param)
    {
        string teshu = string.Empty;
        // GameData.lang selects one of three branches: Chinese, ChineseFt, or English for any
        // other language value.
        if (Language.Chinese.Equals(GameData.lang))
        {
            // Weather 1 and 2 each add a fixed word before the task text. Weather 0 or any other
            // value adds nothing.
            if (param.weather == 1)
            {
                teshu = teshu + "晚上";
            }
            else if (param.weather == 2)
            {
                teshu = teshu + "雨天";
            }

            // Exactly one branch below matches a given taskType. Catch, split and fire-wood tasks
            // name the object before the count, while get, eat, build, cook and fight tasks put
            // the count first.
            if (TaskType.GetSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "获得 " + param.totalNum + " 个" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.EatSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "食用 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.BuildSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "制作 " + param.totalNum + " 个" + BuildUtil.GetBuildName(param.bt);
            }
            else if (TaskType.CookSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "烹饪 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.FightSomething.Equals(param.taskType))
            {
                teshu = teshu + "赶跑 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.CatchThingByStone.Equals(param.taskType))
            {
                teshu = teshu + "用坚固的石头捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByZhucha.Equals(param.taskType))
            {
                teshu = teshu + "用" + BuildUtil.GetBuildName(BuildThing.BambooFork) + "捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByGong.Equals(param.taskType))
            {
                teshu = teshu + "用弓箭捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByTrap.Equals(param.taskType))
            {
                teshu = teshu + "用陷阱捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.SlideFloorWood.Equals(param.taskType))
            {
                // Split tasks always name a fixed object per type instead of param.wp, so wp is
                // not read for them.
                teshu = teshu + "分解" + BuildUtil.GetWupingName(Wuping.FloorTree) + " " + param.totalNum + " 次";
            }
            else if (TaskType.SlideFloorStone.Equals(param.taskType))
            {
                teshu = teshu + "分解" + BuildUtil.GetWupingName(Wuping.FloorStone) + " " + param.totalNum + " 次";
            }
            else if (TaskType.DrinkWaterInRiver.Equals(param.taskType))
            {
                teshu = teshu + "在水塘喝水 " + param.totalNum + " 容量";
            }
            else if (TaskType.DrinkWaterInBox.Equals(param.taskType))
            {
                teshu = teshu + "用容器喝水 " + param.totalNum + " 容量";
            }
            else if (TaskType.EatFruit.Equals(param.taskType))
            {
                teshu = teshu + "食用蔬果类食物 " + param.totalNum + " 次";
            }
            else if (TaskType.EatMeat.Equals(param.taskType))
            {
                teshu = teshu + "食用肉类食物 " + param.totalNum + " 次";
            }
            else if (TaskType.EatCo3.Equals(param.taskType))
            {
                teshu = teshu + "食用碳水化合物食物 " + param.totalNum + " 次";
            }
            else if (TaskType.AddFireWood.Equals(param.taskType))
            {
                // The fire-wood task names a fixed build and item through BuildUtil instead of
                // reading param.bt or param.wp.
                teshu = teshu + "给" + BuildUtil.GetBuildName(BuildThing.Fire) + "添加" + BuildUtil.GetWupingName(Wuping.FireWood) + " " + param.totalNum + " 次";
            }
            else if (TaskType.TrustShiwu.Equals(param.taskType))
            {
                // The Trust types append only the raw target number, with no unit word after it.
                teshu = teshu + "补充定量的食物 " + param.totalNum;
            }
            else if (TaskType.TrustWater.Equals(param.taskType))
            {
                teshu = teshu + "补充定量的水分 " + param.totalNum;
            }
            else if (TaskType.TrustTili.Equals(param.taskType))
            {
                teshu = teshu + "补充定量的体力 " + param.totalNum;
            }
            else if (TaskType.TrustHealth.Equals(param.taskType))
            {
                teshu = teshu + "提升定量的健康值 " + param.totalNum;
            }
        }
        else if (Language.ChineseFt.Equals(GameData.lang))
        {
            if (param.weather == 1)
            {
                teshu = teshu + "晚上";
            }
            else if (param.weather == 2)
            {
                teshu = teshu + "雨天";
            }

            if (TaskType.GetSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "獲得 " + param.totalNum + " 個" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.EatSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "食用 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.BuildSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "建造 " + param.totalNum + " 個" + BuildUtil.GetBuildName(param.bt);
            }
            else if (TaskType.CookSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "烹饪 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.FightSomething.Equals(param.taskType))
            {
                teshu = teshu + "趕跑 " + param.totalNum + " 次" + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.CatchThingByStone.Equals(param.taskType))
            {
                teshu = teshu + "用堅固的石頭捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByZhucha.Equals(param.taskType))
            {
                teshu = teshu + "用" + BuildUtil.GetBuildName(BuildThing.BambooFork) + "捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByGong.Equals(param.taskType))
            {
                teshu = teshu + "用弓箭捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.CatchThingByTrap.Equals(param.taskType))
            {
                teshu = teshu + "用陷阱捕捉" + BuildUtil.GetWupingName(param.wp) + " " + param.totalNum + " 次";
            }
            else if (TaskType.SlideFloorWood.Equals(param.taskType))
            {
                teshu = teshu + "分解" + BuildUtil.GetWupingName(Wuping.FloorTree) + " " + param.totalNum + " 次";
            }
            else if (TaskType.SlideFloorStone.Equals(param.taskType))
            {
                teshu = teshu + "分解" + BuildUtil.GetWupingName(Wuping.FloorStone) + " " + param.totalNum + " 次";
            }
            else if (TaskType.DrinkWaterInRiver.Equals(param.taskType))
            {
                teshu = teshu + "在水塘喝水 " + param.totalNum + " 容量";
            }
            else if (TaskType.DrinkWaterInBox.Equals(param.taskType))
            {
                teshu = teshu + "用容器喝水 " + param.totalNum + " 容量";
            }
            else if (TaskType.EatFruit.Equals(param.taskType))
            {
                teshu = teshu + "食用蔬果類食物 " + param.totalNum + " 次";
            }
            else if (TaskType.EatMeat.Equals(param.taskType))
            {
                teshu = teshu + "食用肉類食物 " + param.totalNum + " 次";
            }
            else if (TaskType.EatCo3.Equals(param.taskType))
            {
                teshu = teshu + "食用碳水化合物食物 " + param.totalNum + " 次";
            }
            else if (TaskType.AddFireWood.Equals(param.taskType))
            {
                teshu = teshu + "給" + BuildUtil.GetBuildName(BuildThing.Fire) + "添加" + BuildUtil.GetWupingName(Wuping.FireWood) + " " + param.totalNum + " 次";
            }
            else if (TaskType.TrustShiwu.Equals(param.taskType))
            {
                teshu = teshu + "補充定量的食物 " + param.totalNum;
            }
            else if (TaskType.TrustWater.Equals(param.taskType))
            {
                teshu = teshu + "補充定量的水分 " + param.totalNum;
            }
            else if (TaskType.TrustTili.Equals(param.taskType))
            {
                teshu = teshu + "補充定量的體力 " + param.totalNum;
            }
            else if (TaskType.TrustHealth.Equals(param.taskType))
            {
                teshu = teshu + "提升定量的健康值 " + param.totalNum;
            }
        }
        else
        {
            if (TaskType.GetSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "Get " + param.totalNum + " " + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.EatSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "Eat " + param.totalNum + " " + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.BuildSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "Build " + param.totalNum + " " + BuildUtil.GetBuildName(param.bt);
            }
            else if (TaskType.CookSomeThing.Equals(param.taskType))
            {
                teshu = teshu + "Cook " + param.totalNum + " " + BuildUtil.GetWupingName(param.wp);
            }
            else if (TaskType.FightSomething.Equals(param.taskType))
            {
                // For example, Fight with totalNum 3 and weather 0 gives "Fight with " + name + "
                // 3 times". With totalNum 1, 0 or a negative value, the ending becomes "one time".
                teshu = teshu + "Fight with " + BuildUtil.GetWupingName(param.wp) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.CatchThingByStone.Equals(param.taskType))
            {
                teshu = teshu + "Use stone to catch " + BuildUtil.GetWupingName(param.wp) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.CatchThingByZhucha.Equals(param.taskType))
            {
                teshu = teshu + "Use " + BuildUtil.GetBuildName(BuildThing.BambooFork) + " to catch " + BuildUtil.GetWupingName(param.wp) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.CatchThingByGong.Equals(param.taskType))
            {
                teshu = teshu + "Use bow to catch " + BuildUtil.GetWupingName(param.wp) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.CatchThingByTrap.Equals(param.taskType))
            {
                teshu = teshu + "Use trap to catch " + BuildUtil.GetWupingName(param.wp) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.SlideFloorWood.Equals(param.taskType))
            {
                teshu = teshu + "Split the " + BuildUtil.GetWupingName(Wuping.FloorTree) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.SlideFloorStone.Equals(param.taskType))
            {
                teshu = teshu + "Split the " + BuildUtil.GetWupingName(Wuping.FloorStone) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.DrinkWaterInRiver.Equals(param.taskType))
            {
                // Drink tasks state the amount with no times wording, so they skip the plural
                // check.
                teshu = teshu + "Drink water " + param.totalNum + " in a pool";
            }
            else if (TaskType.DrinkWaterInBox.Equals(param.taskType))
            {
                teshu = teshu + "Drink water " + param.totalNum + " by a container";
            }
            else if (TaskType.EatFruit.Equals(param.taskType))
            {
                teshu = teshu + "Have some vege and fruit ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.EatMeat.Equals(param.taskType))
            {
                teshu = teshu + "Have some meat ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.EatCo3.Equals(param.taskType))
            {
                teshu = teshu + "Have some carbonhyrate food ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.AddFireWood.Equals(param.taskType))
            {
                teshu = teshu + "Add a " + BuildUtil.GetWupingName(Wuping.FireWood) + " to the " + BuildUtil.GetBuildName(BuildThing.Fire) + " ";
                if (param.totalNum > 1)
                {
                    teshu = teshu + param.totalNum + " times";
                }
                else
                {
                    teshu = teshu + "one time";
                }
            }
            else if (TaskType.TrustShiwu.Equals(param.taskType))
            {
                // Trust tasks end with the bare number, matching the Chinese branches.
                teshu = teshu + "Appease hunger " + param.totalNum;
            }
            else if (TaskType.TrustWater.Equals(param.taskType))
            {
                teshu = teshu + "Replenish body water " + param.totalNum;
            }
            else if (TaskType.TrustTili.Equals(param.taskType))
            {
                teshu = teshu + "Recover the physical power " + param.totalNum;
            }
            else if (TaskType.TrustHealth.Equals(param.taskType))
            {
                teshu = teshu + "Recover the health " + param.totalNum;
            }

            // For example, CatchThingByGong with totalNum 3 and weather 1 gives "Use bow to catch
            // " + name + " 3 times at night".
            if (param.weather == 1)
            {
                teshu = teshu + " at night";
            }
            else if (param.weather == 2)
            {
                teshu = teshu + " in rain";
            }
        }
        return teshu;
    }

    /// <summary>
    /// Rolls through the categories in this order: build, other tasks, catch, cook, fight, and
    /// finally eat or get. Each category fires on its own Random.Range(0, 10) roll, whose upper
    /// bound is exclusive. A category that fires picks a random entry, skips duplicates, parses the
    /// entry's "count-difficulty" string, computes rewards and returns. If every attempt falls
    /// through, the method calls itself again with a fresh TaskParam.
    /// </summary>
    public static TaskParam ProduceNewTask(List<TaskParam> tasks)
    {
        // One TaskParam is reused across all category attempts. A category that falls through can
        // leave its bt or wp set, and the later categories overwrite taskType, plus wp for
        // item-based tasks.
        TaskParam param = new TaskParam();
        // A roll of 9 out of 0 to 9 gives a 10% chance to try a build task.
        if (UnityEngine.Random.Range(0, 10) > 8)
        {
            param.taskType = TaskType.BuildSomeThing;
            Dictionary<BuildThing, string[]> buildDict = PlaceManager.instance.placeData.ListTaskCanBuild();
            // The random index selects one dictionary entry by counting with i during enumeration.
            // For an empty dictionary, Range(0, 0) returns 0, the loop body never runs, and
            // control falls to the next category.
            int num = UnityEngine.Random.Range(0, buildDict.Count);
            int i = 0;
            foreach (KeyValuePair<BuildThing, string[]> pair in buildDict)
            {
                if (num == i)
                {
                    param.bt = pair.Key;
                    // A duplicate task, or a tool whose object is already active, moves the target
                    // to the next entry by raising num along with i. For example, with 4 entries
                    // and num 2, rejecting entry 2 tries entry 3. Rejecting entry 3 as well ends
                    // the loop and falls through. Entries before the first pick are never retried.
                    if (IfHaveSomeTask(param, tasks) || IfHaveBuild(param.bt))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    // Each entry holds candidate strings in the form "count-difficulty", and one
                    // is chosen at random. Convert.ToInt32 throws if either part is not a number,
                    // and strs[1] requires a '-' in the string.
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    // Rewards must be computed after totalNum and diff are final, because
                    // CountWillProduceTask reads diff and weather and then caps diff.
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        // Rolls of 7 to 9 give a 30% chance. Here taskType comes from each dictionary key instead
        // of a fixed value, so IfHaveSomeTask rejects any type already present in tasks.
        if (UnityEngine.Random.Range(0, 10) > 6)
        {
            Dictionary<TaskType, string[]> otherDict = PlaceManager.instance.placeData.ListOtherTasks();
            int num = UnityEngine.Random.Range(0, otherDict.Count);
            int i = 0;
            foreach (KeyValuePair<TaskType, string[]> pair in otherDict)
            {
                if (num == i)
                {
                    param.taskType = pair.Key;
                    if (IfHaveSomeTask(param, tasks))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        // Rolls of 8 or 9 give a 20% chance for a catch task. The tool is picked with a second
        // roll from 0 to 99.
        if (UnityEngine.Random.Range(0, 10) > 7)
        {
            int oriRd = UnityEngine.Random.Range(0, 100);
            Dictionary<Wuping, string[]> oriListDict;
            // 76 to 99 (24%) selects stone, 51 to 75 (25%) selects Zhucha, 26 to 50 (25%) selects
            // Gong, and 0 to 25 (26%) selects trap. Each choice uses its own list of catchable
            // targets.
            if (oriRd > 75)
            {
                param.taskType = TaskType.CatchThingByStone;
                oriListDict = PlaceManager.instance.placeData.ListTaskCanToolStoneCatch();
            }
            else if (oriRd > 50)
            {
                param.taskType = TaskType.CatchThingByZhucha;
                oriListDict = PlaceManager.instance.placeData.ListTaskCanToolZhuchaCatch();
            }
            else if (oriRd > 25)
            {
                param.taskType = TaskType.CatchThingByGong;
                oriListDict = PlaceManager.instance.placeData.ListTaskCanToolGongCatch();
            }
            else
            {
                param.taskType = TaskType.CatchThingByTrap;
                oriListDict = PlaceManager.instance.placeData.ListTaskCanToolTrapCatch();
            }
            int num = UnityEngine.Random.Range(0, oriListDict.Count);
            int i = 0;
            foreach (KeyValuePair<Wuping, string[]> pair in oriListDict)
            {
                if (num == i)
                {
                    param.wp = pair.Key;
                    if (IfHaveSomeTask(param, tasks))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    // Trap catches never get weather. For the other tools, a roll of 9 (10%) sets
                    // rain and adds 2 to diff, and 7 or 8 (20%) sets night and adds 1. For
                    // example, a base diff of 3 with rain becomes 5 before rewards are computed.
                    if (!TaskType.CatchThingByTrap.Equals(param.taskType))
                    {
                        int weRd = UnityEngine.Random.Range(0, 10);
                        if (weRd > 8)
                        {
                            param.diff = param.diff + 2;
                            param.weather = 2;
                        }
                        else if (weRd > 6)
                        {
                            param.diff = param.diff + 1;
                            param.weather = 1;
                        }
                    }
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        // 20% chance for a cook task, with its target drawn from the cookable items.
        if (UnityEngine.Random.Range(0, 10) > 7)
        {
            param.taskType = TaskType.CookSomeThing;
            Dictionary<Wuping, string[]> listDict = PlaceManager.instance.placeData.ListTaskCanCook();
            int num = UnityEngine.Random.Range(0, listDict.Count);
            int i = 0;
            foreach (KeyValuePair<Wuping, string[]> pair in listDict)
            {
                if (num == i)
                {
                    param.wp = pair.Key;
                    if (IfHaveSomeTask(param, tasks))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        // 10% chance, allowed only after day 3. The Count check skips the random pick when nothing
        // can be fought, although an empty dictionary would also fall through without it.
        if (UnityEngine.Random.Range(0, 10) > 8 && HealthManager.instance.dayNum > 3)
        {
            param.taskType = TaskType.FightSomething;
            Dictionary<Wuping, string[]> listDict = PlaceManager.instance.placeData.ListTaskCanFight();
            if (listDict.Count > 0)
            {
                int num = UnityEngine.Random.Range(0, listDict.Count);
                int i = 0;
                foreach (KeyValuePair<Wuping, string[]> pair in listDict)
                {
                    if (num == i)
                    {
                        param.wp = pair.Key;
                        if (IfHaveSomeTask(param, tasks))
                        {
                            num = num + 1;
                            i = i + 1;
                            continue;
                        }
                        int random = UnityEngine.Random.Range(0, pair.Value.Length);
                        string str = pair.Value[random];
                        string[] strs = str.Split('-');
                        param.totalNum = Convert.ToInt32(strs[0]);
                        param.diff = Convert.ToInt32(strs[1]);
                        CountWillProduceTask(param);
                        return param;
                    }
                    else
                    {
                        i = i + 1;
                    }
                }
            }
        }
        // The last pair always fires one of two branches: eat on rolls of 7 to 9 (30%), otherwise
        // get. Even so, either can still fall through when every entry from the pick onward is a
        // duplicate or the list is empty.
        if (UnityEngine.Random.Range(0, 10) > 6)
        {
            param.taskType = TaskType.EatSomeThing;
            Dictionary<Wuping, string[]> listDict = PlaceManager.instance.placeData.ListTaskCanEat();
            int num = UnityEngine.Random.Range(0, listDict.Count);
            int i = 0;
            foreach (KeyValuePair<Wuping, string[]> pair in listDict)
            {
                if (num == i)
                {
                    param.wp = pair.Key;
                    if (IfHaveSomeTask(param, tasks))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        else
        {
            param.taskType = TaskType.GetSomeThing;
            Dictionary<Wuping, string[]> listDict = PlaceManager.instance.placeData.ListTaskCanGet();
            int num = UnityEngine.Random.Range(0, listDict.Count);
            int i = 0;
            foreach (KeyValuePair<Wuping, string[]> pair in listDict)
            {
                if (num == i)
                {
                    param.wp = pair.Key;
                    if (IfHaveSomeTask(param, tasks))
                    {
                        num = num + 1;
                        i = i + 1;
                        continue;
                    }
                    int random = UnityEngine.Random.Range(0, pair.Value.Length);
                    string str = pair.Value[random];
                    string[] strs = str.Split('-');
                    param.totalNum = Convert.ToInt32(strs[0]);
                    param.diff = Convert.ToInt32(strs[1]);
                    // Items listed in Constants.needFire never get a weather condition. All other
                    // items use the same 10% rain (+2 diff) and 20% night (+1 diff) split as the
                    // catch tasks.
                    if (!Constants.needFire.Contains(param.wp))
                    {
                        int weRd = UnityEngine.Random.Range(0, 10);
                        if (weRd > 8)
                        {
                            param.diff = param.diff + 2;
                            param.weather = 2;
                        }
                        else if (weRd > 6)
                        {
                            param.diff = param.diff + 1;
                            param.weather = 1;
                        }
                    }
                    CountWillProduceTask(param);
                    return param;
                }
                else
                {
                    i = i + 1;
                }
            }
        }
        // Reached when no category produced a task, either because every roll missed or because
        // the tried entries were duplicates. The retry starts a new TaskParam and new rolls with
        // the same task list.
        return ProduceNewTask(tasks);
    }

    /// <summary>
    /// Returns true when the build is one of the five listed tools and that tool's object is active
    /// in the scene. Any other build returns false, so it can always be offered.
    /// </summary>
    private static bool IfHaveBuild(BuildThing bt)
    {
        if (BuildThing.StoneKnife.Equals(bt) && ToolDefaultManager.instance.knife.gameObject.activeSelf)
        {
            return true;
        }
        if (BuildThing.StoneAx.Equals(bt) && ToolDefaultManager.instance.ax.gameObject.activeSelf)
        {
            return true;
        }
        if (BuildThing.Gong.Equals(bt) && ToolManager.instance.toolGong.gameObject.activeSelf)
        {
            return true;
        }
        if (BuildThing.Wadiqi.Equals(bt) && ToolDefaultManager.instance.wadiqi.gameObject.activeSelf)
        {
            return true;
        }
        if (BuildThing.HighTool.Equals(bt) && ToolDefaultManager.instance.highTool.gameObject.activeSelf)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Decides whether an equivalent task already exists. For types listed by ListOtherTasks,
    /// matching taskType alone counts as a duplicate. For build tasks, taskType and bt must both
    /// match. For every other type, taskType and wp must both match.
    /// </summary>
    private static bool IfHaveSomeTask(TaskParam param, List<TaskParam> tasks)
    {
        // An empty list has no duplicates. This check also avoids reading the place data when
        // there are no tasks.
        if (tasks.Count < 1)
        {
            return false;
        }
        Dictionary<TaskType, string[]> otherDict = PlaceManager.instance.placeData.ListOtherTasks();
        for (int i = 0; i < tasks.Count; i++)
        {
            // The otherDict test depends only on param, so every iteration applies the same
            // comparison rule to the next existing task.
            if (otherDict.ContainsKey(param.taskType))
            {
                if (tasks[i].taskType.Equals(param.taskType))
                {
                    return true;
                }
            }
            else if (TaskType.BuildSomeThing.Equals(param.taskType))
            {
                if (tasks[i].taskType.Equals(param.taskType) && tasks[i].bt.Equals(param.bt))
                {
                    return true;
                }
            }
            else if (tasks[i].taskType.Equals(param.taskType) && tasks[i].wp.Equals(param.wp))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Fills the reward fields from diff and weather. At most two of the four stat bonuses are
    /// granted, and each unused bonus slot turns into one extra point of gold.
    /// </summary>
    private static void CountWillProduceTask(TaskParam param)
    {
        // Gold uses diff before the cap below. For example, diff 7 in rain gives 7 * 2 + 8 = 22
        // gold, and only then is diff limited to 5 for the stat bonuses.
        param.addGoldRadish = param.diff * 2;
        if (param.weather == 1)
        {
            param.addGoldRadish += 2;
        }
        else if (param.weather == 2)
        {
            param.addGoldRadish += 8;
        }

        // Capping diff at 5 limits every stat bonus. For example, food is at most 11 * 5 = 55,
        // because Range(8, 12) yields 8 to 11.
        if (param.diff > 5)
        {
            param.diff = 5;
        }

        // Two bonus slots are available. The food roll (40%) and the water roll (30%) ignore the
        // count, while the stamina and health rolls need a free slot. If food and water both hit,
        // stamina and health are skipped.
        int randomCnt = 2;
        if (UnityEngine.Random.Range(0, 10) > 5)
        {
            param.addShiwu = UnityEngine.Random.Range(8, 12) * param.diff;
            randomCnt--;
        }
        if (UnityEngine.Random.Range(0, 10) > 6)
        {
            param.addWater = UnityEngine.Random.Range(6, 8) * param.diff;
            randomCnt--;
        }
        // Stamina gets a 50% roll and health gets a 10% roll, each only while a slot remains.
        // Fields that are not granted keep whatever value TaskParam gave them.
        if (randomCnt > 0 && UnityEngine.Random.Range(0, 10) > 4)
        {
            param.addTili = UnityEngine.Random.Range(15, 20) * param.diff;
            randomCnt--;
        }
        if (randomCnt > 0 && UnityEngine.Random.Range(0, 10) > 8)
        {
            param.addHealth = UnityEngine.Random.Range(2, 5) * param.diff;
            randomCnt--;
        }
        // Leftover slots become gold. If no bonus fires, 2 is added, and if one fires, 1 is added.
        if (randomCnt > 0)
        {
            param.addGoldRadish += randomCnt;
        }
    }

    /// <summary>
    /// Returns the action icon for task types in extraTaskActionSpriteMap, loading and caching it
    /// on first use. Other types get null.
    /// </summary>
    public static Sprite GetActionIcons(TaskParam param)
    {
        if (extraTaskActionSpriteMap.ContainsKey(param.taskType))
        {
            return GetTaskTypeActionSprite(param.taskType);
        }
        return null;
    }

    /// <summary>
    /// Caches the moon sprite for weather 1 and the rain sprite for weather 2 on first request.
    /// Weather 0 and unknown codes return null without being cached.
    /// </summary>
    public static Sprite GetWeatherIcons(TaskParam param)
    {
        if (weatherIcons.ContainsKey(param.weather))
        {
            return weatherIcons[param.weather];
        }
        else if (param.weather == 1)
        {
            Sprite wpsp = Resources.Load("IconUI/moon", typeof(Sprite)) as Sprite;
            weatherIcons.Add(param.weather, wpsp);
            return wpsp;
        }
        else if (param.weather == 2)
        {
            Sprite wpsp = Resources.Load("IconUI/weatherRainIcon", typeof(Sprite)) as Sprite;
            weatherIcons.Add(param.weather, wpsp);
            return wpsp;
        }
        return null;
    }

    /// <summary>
    /// Chooses the object icon in a fixed order: types with a fixed icon in extraTaskSpriteMap
    /// first, then the build sprite for build tasks, then the sprite of param.wp for everything
    /// else.
    /// </summary>
    public static Sprite GetWpingSprite(TaskParam param)
    {
        if (extraTaskSpriteMap.ContainsKey(param.taskType))
        {
            return GetTaskTypeSprite(param.taskType);
        }
        else if (TaskType.BuildSomeThing.Equals(param.taskType))
        {
            return BuildUtil.GetBuildSprite(param.bt);
        }
        return BuildUtil.GetWupingSprite(param.wp);
    }

    /// <summary>
    /// Returns true when the task shows a weather condition or its count has three or more digits
    /// (greater than 99). For example, totalNum 120 with weather 0 returns true, while totalNum 50
    /// with weather 0 returns false.
    /// </summary>
    public static bool GetIfBigWidth(TaskParam param)
    {
        if (param.weather > 0 || param.totalNum > 99)
        {
            return true;
        }
        return false;
    }
}
