/*
 * Turns a HideTask and its stage number into player-facing text and an icon in the language set in
 * GameData.lang. GetTaskIconSprite loads a sprite from the path in HideTaskContants.hideTaskIcon
 * and keeps it in a static cache. GetTaskNameMenuTitle reads the three-language arrays in
 * HideTaskContants.hideTaskTitle. GetTaskNameContent and GetTaskNameTaskTitle hold their strings
 * inline and branch first on language, then on task, then for some tasks on the stage. Any
 * language other than the two Chinese values gets English, and a task without a branch gets null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Derives from MonoBehaviour, but every member is static, so callers use the class name and need
/// no component instance.
/// </summary>
public class HideTaskUtil : MonoBehaviour {

    // 任务 图标精灵
    private static Dictionary<HideTask, Sprite> taskIconSprite = new Dictionary<HideTask, Sprite>();

    /// <summary>
    /// Returns the icon for a task and loads it at most once, because the static cache keeps the
    /// first result for as long as the class is loaded. A task missing from hideTaskIcon is never
    /// cached, so each call for it looks it up again and returns null.
    /// </summary>
    public static Sprite GetTaskIconSprite(HideTask bt)
    {
        if (taskIconSprite.ContainsKey(bt))
        {
            return taskIconSprite[bt];
        }
        else
        {
            if(HideTaskContants.hideTaskIcon.ContainsKey(bt)){
                // Resources.Load returns null when no sprite exists at the path. That null is
                // still stored below, so a missing asset is not retried and later calls return
                // null straight from the cache.
                Sprite s = Resources.Load(HideTaskContants.hideTaskIcon[bt], typeof(Sprite)) as Sprite;
                taskIconSprite.Add(bt, s);
                return s;
            }    
        }
        return null;
    }

    // 根据任务 id 获取任务描述
    public static string GetTaskNameContent(HideTask hideTask,int end)
    {
        // Language is compared by Equals against the two Chinese values. Every other value, not
        // only English, falls through to the final English branch.
        if (GameData.lang.Equals(Language.Chinese))
        {
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "在丛林深处的池塘里有一个神秘的水坑，里面可能有一只大甲鱼。想个办法抓到它，这类动物对人非常敏感，基本不太可能靠鱼叉去捕捉，得想另外的办法才行。";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                // Only HelpOldMan reads end here, as its quest stage. Stages 1 to 9 follow the
                // quest's steps: water for the old man, finding the dog, water and then meat for
                // the dog, treating its leg, bringing it back, and the burial.
                if (end == 1)
                {
                    return "老者受伤很严重，坐在树下几乎说不出话来，应该是好几天没有水喝了，得用容器灌点水给他喝。";
                }
                else if (end == 2)
                {
                    return "老者说他和爱犬在途中遭遇狼群的攻击，很不幸与爱犬走散了，最后一次在一起是在东面。";
                }
                else if (end == 3)
                {
                    return "这只狗也受伤了，而且看起来也非常渴，得给它找点水喝。";
                }
                else if (end == 4)
                {
                    return "喝完了水，但是估计好几天没吃东西了，得找点肉给它吃。";
                }
                else if (end == 5)
                {
                    return "狗的一只后腿受伤了，需要准备生姜、藤条、大叶片给它进行治疗包扎。";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "狗已经勉强可以走了，虽然走的很慢，现在赶快带它去见它的主人。";
                }
                else if (end == 9)
                {
                    return "可怜的老人最后也没有见到他的爱犬，就这样去世了，可怜的狗会很怀念它的主人吧。为老人建造一个简单的坟墓在此埋葬永眠吧。";
                }
                // Any stage outside 1 to 9 gets this generic line. That includes 0, negative
                // values and 10, the end value listed in hideTaskEnd.
                return "帮助老人。";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                // Every task other than HelpOldMan ignores end and has one fixed description per
                // language.
                return "这里竟然存在着一个古老的遗迹，这个干涸的大水坑旁边有着奇怪的符号似乎在哪里有见过。";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "穿山甲是濒临灭绝的动物，残忍的人们对它们进行了没有限制的捕捉，我必须帮助这只穿山甲摆脱困境让它生存下去。它被这块坚固的岩石压住了,这块岩石长期在阳光的暴晒下非常坚固,可能在雨天的时候能比较容易打碎吧。";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "在这个荒岛上竟然让我抓到了大龙虾，那我就加上这个岛上其他丰富的食材，烹饪一道海鲜大餐吧。";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                return "海洋中有各种各样的生物，我对很多东西都有收集的欲望，比如漂亮的海星。我想在这个海岛上各个海滩都去搜寻一下能不能收集到5颗海星。";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                return "小龙虾在这个环境中繁殖很快，严重破坏生态环境和食物链关系。多捕捉一些小龙虾，目标100只。";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "在这个潮湿的沼泽中发现了一个蜂巢，如果有可能的话说不定可以得到一些蜂蜜，但是在这里很难找到花。对了...好像有可以采集花的地方。";
            }
        }
        else if (GameData.lang.Equals(Language.ChineseFt))
        {
            // The traditional Chinese branch mirrors the simplified one case for case. A new task
            // or a new stage needs matching entries in all three language branches, or one
            // language returns null or the generic line.
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "在叢林深處的池塘裏有一個神秘的水坑，裏面可能有一只大甲魚。想個辦法抓到它，這類動物對人非常敏感，基本不太可能靠魚叉去捕捉，得想另外的辦法才行。";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                if (end == 1)
                {
                    return "老者受傷很嚴重，坐在樹下幾乎說不出話來，應該是好幾天沒有水喝了，得用容器灌點水給他喝。";
                }
                else if (end == 2)
                {
                    return "老者說他和愛犬在途中遭遇狼群的攻擊，很不幸與愛犬走散了，最後一次在一起是在東面。";
                }
                else if (end == 3)
                {
                    return "這只狗也受傷了，而且看起來也非常渴，得給它找點水喝。";
                }
                else if (end == 4)
                {
                    return "喝完了水，但是估計好幾天沒吃東西了，得找點肉給它吃。";
                }
                else if (end == 5)
                {
                    return "狗的一只後腿受傷了，需要准備生姜、藤條、大葉片給它進行治療包紮。";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "狗已經勉強可以走了，雖然走的很慢，現在趕快帶它去見它的主人。";
                }
                else if (end == 9)
                {
                    return "可憐的老人最後也沒有見到他的愛犬，就這樣去世了，可憐的狗會很懷念它的主人吧。爲老人建造一個簡單的墳墓在此埋葬永眠吧。";
                }
                return "幫助老人。";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                return "這裏竟然存在著一個古老的遺迹，這個幹涸的大水坑旁邊有著奇怪的符號似乎在哪裏有見過。";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "穿山甲是瀕臨滅絕的動物，殘忍的人們對它們進行了沒有限制的捕捉，我必須幫助這只穿山甲擺脫困境讓它生存下去。它被這塊堅固的岩石壓住了,這塊岩石長期在陽光的暴曬下非常堅固,可能在雨天的時候能比較容易打碎吧。";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "在這個荒島上竟然讓我抓到了大龍蝦，那我就加上這個島上其他豐富的食材，烹饪一道海鮮大餐吧。";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                return "海洋中有各種各樣的生物，我對很多東西都有收集的欲望，比如漂亮的海星。我想在這個海島上各個海灘都去搜尋一下能不能收集到5顆海星。";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                return "小龍蝦在這個環境中繁殖很快，嚴重破壞生態環境和食物鏈關系。多捕捉一些小龍蝦，目標100只。";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "在這個潮濕的沼澤中發現了一個蜂巢，如果有可能的話說不定可以得到一些蜂蜜，但是在這裏很難找到花。對了...好像有可以采集花的地方。";
            }
        }
        else
        {
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "There is a mysterious puddle in the pond deep in the jungle, which may have a large turtle. I want to find a way to catch it. These animals are very sensitive to people. It is basically impossible to catch them with bamboo forks. I have to think of another way.";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                // The stage numbers here must match the Chinese branches and GetTaskNameTaskTitle,
                // because one end value selects the text in each of them.
                if (end == 1)
                {
                    return "The old man was very seriously injured. He could barely speak under the tree. It should be no water for a few days. I need to use a container to pour some water for him to drink.";
                }
                else if (end == 2)
                {
                    return "The old man said that he and his dog were attacked by wolves on the way, and unfortunately separated from the dog. The last time they were together was in the east.";
                }
                else if (end == 3)
                {
                    return "The dog is also injured and looks very thirsty. I have to find some water for it.";
                }
                else if (end == 4)
                {
                    return "The dog finished drinking water, but it has not eaten for several days. I have to find some meat for it.";
                }
                else if (end == 5)
                {
                    return "The dog's leg was injured and needed to be prepared for ginger, rattan, and large leaves.";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "The dog has barely been able to leave, although it is very slow, now take it to see its owner.";
                }
                else if (end == 9)
                {
                    return "The poor old man did not see his dog in the end, and he died. The poor dog would miss his master. Build a simple grave for the old man and bury it here.";
                }
                return "Help the old man.";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                return "There is an ancient ruin here, and there is a strange symbol next to this dry puddle that seems to have been seen.";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "Pangolin is an endangered animal. Cruel people have unrestricted capture of them. I must help this pangolin to get out of trouble and let it survive. It was crushed by this sturdy rock, which has been very strong in the sun for a long time and may be easier to break on rainy days.";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "On this island, I actually caught the big lobster, then I added the other rich ingredients on the island to cook a seafood dinner.";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                return "There are all kinds of creatures in the ocean, and I have a desire to collect many things, such as beautiful starfish. I want to go to the beaches on this island to find out if I can collect 5 starfish.";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                return "Crayfish breed very quickly in this environment, seriously damaging the food chain. Capture more... Target 100.";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "A honeycomb was found in this wet swamp, and if possible, some honey can be obtained, but it is difficult to find flowers here. Well... there seems to be a place where flowers can be collected.";
            }
        }
        // Reached only when the task matches none of the eight branches for the chosen language,
        // such as a HideTask value added without strings here. The caller then receives null.
        return null;
    }

    // 获取任务标题
    public static string GetTaskNameTaskTitle(HideTask hideTask, int end)
    {
        // Returns the stage-specific heading, while GetTaskNameMenuTitle returns the fixed quest
        // name. The language and task branching follow GetTaskNameContent.
        if (GameData.lang.Equals(Language.Chinese))
        {
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "捕捉甲鱼";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                // HelpOldMan stages map to headings as in GetTaskNameContent. Stages 1 to 5 each
                // have their own, 6 to 8 share one, 9 is the burial, and any other value falls
                // back to the quest name.
                if (end == 1)
                {
                    return "帮助老者";
                }
                else if (end == 2)
                {
                    return "寻找爱犬";
                }
                else if (end == 3)
                {
                    return "给狗喝水";
                }
                else if (end == 4)
                {
                    return "给狗吃肉";
                }
                else if (end == 5)
                {
                    return "给狗包扎伤口";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "将狗带回老者身边";
                }
                else if (end == 9)
                {
                    return "埋葬老人";
                }
                return "帮助老者";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                return "奇怪的水坑";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "帮助穿山甲";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "海鲜大餐";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                // For end 1 to 4 the heading names the next starfish to find, end + 1, so end 2
                // gives the third starfish. At 0, or at 5 and above, it shows the overall goal of
                // five.
                if (end > 0 && end < 5)
                {
                    // The parentheses make end + 1 a numeric sum. Without them, concatenation
                    // would run left to right and append end and then 1, so end 2 would read as
                    // 21.
                    return "收集第" + (end + 1) + "颗海星";
                }
                return "收集5颗海星";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                // Here the count is shown as end itself, not end + 1, so end 1 gives number 1 and
                // end 100 gives number 100. At 0, or at 101 (the end value in hideTaskEnd), it
                // shows the goal of 100.
                if (end > 0 && end < 101)
                {
                    return "捕捉第"+end+"只小龙虾";
                }
                return "捕捉100只小龙虾";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "蜂蜜的诱惑";
            }
        }
        else if (GameData.lang.Equals(Language.ChineseFt))
        {
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "捕捉甲魚";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                if (end == 1)
                {
                    return "幫助老者";
                }
                else if (end == 2)
                {
                    return "尋找愛犬";
                }
                else if (end == 3)
                {
                    return "給狗喝水";
                }
                else if (end == 4)
                {
                    return "給狗吃肉";
                }
                else if (end == 5)
                {
                    return "給狗包紮傷口";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "將狗帶回老者身邊";
                }
                else if (end == 9)
                {
                    return "埋葬老人";
                }
                return "幫助老者";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                return "奇怪的水坑";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "幫助穿山甲";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "海鮮大餐";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                // Same thresholds as the simplified branch: end 1 to 4 shows starfish number end +
                // 1, and every other value shows the goal.
                if (end > 0 && end < 5)
                {
                    return "收集第"+(end+1)+"顆海星";
                }
                return "收集5顆海星";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                // Same range, 1 to 100, as in the other two languages, with end shown unchanged.
                if (end > 0 && end < 101)
                {
                    return "捕捉第" + end + "只小龍蝦";
                }
                    return "捕捉100只小龍蝦";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "蜂蜜的誘惑";
            }
        }
        else
        {
            if (hideTask.Equals(HideTask.CatchTurtle))
            {
                return "Catch the turtle";
            }
            else if (hideTask.Equals(HideTask.HelpOldMan))
            {
                if (end == 1)
                {
                    return "Help the old man";
                }
                else if (end == 2)
                {
                    return "Find the dog";
                }
                else if (end == 3)
                {
                    return "Give the dog some water";
                }
                else if (end == 4)
                {
                    return "Give the dog some meat";
                }
                else if (end == 5)
                {
                    return "Treat the dog";
                }
                else if (end == 6 || end == 7 || end == 8)
                {
                    return "Bring the dog back";
                }
                else if (end == 9)
                {
                    return "Bury the old man";
                }
                return "Help the old man";
            }
            else if (hideTask.Equals(HideTask.SecretWater))
            {
                return "The secret water";
            }
            else if (hideTask.Equals(HideTask.HelpChuansanjia))
            {
                return "Help the pangolin";
            }
            else if (hideTask.Equals(HideTask.CookHaixianDacan))
            {
                return "Seafood dinner";
            }
            else if (hideTask.Equals(HideTask.FindSeaStar))
            {
                // English uses the same thresholds, so end 4 yields "Get the No.5 starfish" and
                // end 5 yields the goal text.
                if (end > 0 && end < 5)
                {
                    return "Get the No."+(end+1)+" starfish";
                }
                return "Get 5 starfishs";
            }
            else if (hideTask.Equals(HideTask.Catch100Longxia))
            {
                // With end 37 this yields "Capture the No.37 crayfish". With end 101 it yields the
                // goal text.
                if (end > 0 && end < 101)
                {
                    return "Capture the No." + end + " crayfish";
                }
                return "Capture 100 crayfishes";
            }
            else if (hideTask.Equals(HideTask.TasteOfHoney))
            {
                return "The taste of honey";
            }
        }
        // Null for a task with no branch, as in GetTaskNameContent.
        return null;
    }
    /// <summary>
    /// Picks the menu title from HideTaskContants.hideTaskTitle by array index. Simplified Chinese
    /// uses 0, traditional Chinese uses 1, and every other language uses 2, the English entry. Each
    /// stored array therefore needs at least three elements.
    /// </summary>
    public static string GetTaskNameMenuTitle(HideTask hideTask)
    {
        if (GameData.lang.Equals(Language.Chinese))
        {
            if (HideTaskContants.hideTaskTitle.ContainsKey(hideTask))
            {
                return HideTaskContants.hideTaskTitle[hideTask][0];
            }
        }else if (GameData.lang.Equals(Language.ChineseFt))
        {
            if (HideTaskContants.hideTaskTitle.ContainsKey(hideTask))
            {
                return HideTaskContants.hideTaskTitle[hideTask][1];
            }
        }else {
            if (HideTaskContants.hideTaskTitle.ContainsKey(hideTask))
            {
                return HideTaskContants.hideTaskTitle[hideTask][2];
            }
        }
        // Reached only when hideTaskTitle has no entry for the task.
        return null;
    }
}
