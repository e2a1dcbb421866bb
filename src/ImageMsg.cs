/// <summary>
/// Values are implicit. PackageFull is the message shown when a picked-up signpost's slabs do not
/// fit.
/// </summary>
public enum ImageMsg
{
    NeedStoneKnife,//需要石刀切
    NeedStoneAx,//需要石斧砍
    WeatherRain,//雨天
    LoseTili,//体能耗尽
    LoseShiwu,
    LoseWater,
    PackageFull,
    NeedGong,//需要弓
    NeedFire,//需要火
    NeedArrow,
    NeedWadiqi,
    NeedHighTool,//需要高级工具
    NeedFoodMeat,//需要肉类食物
    NeedFoodFruit,//需要水果
    NeedFoodCo3,//需要绿色植物
    NeedInRiver,//需要在水中
    NeedGuolvqi,//需过滤器
    NeedBanbooBox,//需竹子壶
}
