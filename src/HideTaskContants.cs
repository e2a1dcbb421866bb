/*
 * Static lookup tables keyed by HideTask: the end value of each quest's stage counter, the
 * Resources path of its icon sprite, and its menu title in three languages. HideTaskUtil loads
 * icons from these paths and reads titles by array index: 0 for simplified Chinese, 1 for
 * traditional Chinese and 2 for English.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// The end values sit one past the last stage HideTaskUtil names. HelpOldMan texts cover stages 1
/// to 9 and its end here is 10. Crayfish titles count up to 100 and its end here is 101.
/// </summary>
public class HideTaskContants
{
    //任务 结束
    public static Dictionary<HideTask, int> hideTaskEnd = new Dictionary<HideTask, int>()
    {
        { HideTask.CatchTurtle, 2},{ HideTask.HelpOldMan, 10},{ HideTask.SecretWater, 2},{ HideTask.HelpChuansanjia, 2},{ HideTask.CookHaixianDacan, 2},
        { HideTask.FindSeaStar, 5},{ HideTask.Catch100Longxia, 101},{ HideTask.TasteOfHoney, 2}
    };

    //任务 图标
    public static Dictionary<HideTask, string> hideTaskIcon = new Dictionary<HideTask, string>()
    {
        { HideTask.CatchTurtle, "MeatUI/JiayuMeatFresh" },
        { HideTask.HelpOldMan, "IconUI/dogIcon" },
        { HideTask.SecretWater, "IconUI/drinkInRiverIcon" },
        { HideTask.HelpChuansanjia, "IconUI/chuansanjiaIcon" },
        { HideTask.CookHaixianDacan, "CookUI/CookHaixianDacan" },
		{ HideTask.FindSeaStar, "IconUI/haixingIcon" },
		{ HideTask.Catch100Longxia, "MeatUI/xiaolongxiaFresh" },
		{ HideTask.TasteOfHoney, "FoodUI/fengmiIcon" }
    };

    //任务 标题
    public static Dictionary<HideTask, String[]> hideTaskTitle = new Dictionary<HideTask, String[]>()
    {
        { HideTask.CatchTurtle, new string[] { "捕捉甲鱼","捕捉甲魚","Catch Turtle" } },
        { HideTask.HelpOldMan, new string[] { "老者的求助","老者的求助","Help The Old Man" } },
        { HideTask.SecretWater, new string[] { "神秘的水源","神秘的水源","Secret Water" } },
        { HideTask.HelpChuansanjia, new string[] { "帮助穿山甲","幫助穿山甲","Help The Pangolin" } },
        { HideTask.CookHaixianDacan, new string[] { "烹饪海鲜大餐","烹饪海鮮大餐","Seafood Dinner" } },
		{ HideTask.FindSeaStar, new string[] { "收集5颗海星","收集5顆海星","Get 5 Starfishs" } },
		{ HideTask.Catch100Longxia, new string[] { "捕捉100只小龙虾","捕捉100只小龍蝦","Capture 100 Crayfishes" } },
		{ HideTask.TasteOfHoney, new string[] { "蜂蜜的诱惑","蜂蜜的誘惑","The Taste Of Honey" } }
    };
}
