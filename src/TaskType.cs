/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// Values are implicit and follow this order. The four CatchThingBy members sit together, from
    /// 5 to 8.
    /// </summary>
    GetSomeThing,//获取某样道具
    EatSomeThing,//吃某样食物
    BuildSomeThing,//建造某样东西
    CookSomeThing,//做某样食物
    FightSomething,//获物/击败敌人任务
    CatchThingByStone,//石陷阱捕捉某类动物N只，石或者石头
    CatchThingByZhucha,//竹叉捕捉某类动物N只，竹叉
    CatchThingByGong,//弓箭捕捉某类动物N只，弓箭
    CatchThingByTrap,//陷阱捕捉某类动物N只，陷阱
    SlideFloorWood,//在野地清理N块区域
    SlideFloorStone,//在野地风化N块区域
    DrinkWaterInRiver,//在水中直接饮用淡水
    DrinkWaterInBox,//使用竹子壶或者树皮壶饮用净水
    EatFruit,//食用果实类食物1种
    EatMeat,//食用肉类食物1种
    EatCo3,//食用叶纤维类食物1种
    /// <summary>
    /// Trust tasks ask the player to hold a stat rather than reach a count.
    /// </summary>
    AddFireWood,//给火增加薪柴N根
    TrustShiwu,//尽量不多吃，保持食物库存充足
    TrustWater,//尽量不多喝，保持饮用水库存充足
    TrustTili,//尽量不休息，保持精力充沛
    TrustHealth,//尽量保持身体健康
}
