/// <summary>
/// The quests are used as dictionary keys in HideTaskContants. A new value needs entries in every
/// table there and in the HideTaskUtil text methods, or those methods return null.
/// Values are implicit. SecretWater counts as done at stage 2 or more, and Catch100Longxia is set
/// to stage 1 on the first crayfish touch.
/// </summary>
public enum HideTask
{
    CatchTurtle,//钓海龟
    HelpOldMan,//帮助老爷爷婆婆
    SecretWater,//神秘水域
    HelpChuansanjia,//帮牲口贩子
    CookHaixianDacan,//烹饪海鲜大餐
    FindSeaStar,//寻找海星
    Catch100Longxia,//钓100小龙虾
    TasteOfHoney,//品尝蜂蜜
}
