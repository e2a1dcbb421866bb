/// <summary>
/// Explicit values. A new animal should take 13 so existing numbers stay fixed.
/// </summary>
public enum Animals
{
    Frog = 0,//青蛙
    Fish = 1,//小鱼
    Bird = 2,//小鸟
    Tuzi = 3,//兔子
    Wolf = 4,//狼
    Sijiaoshe = 5,//四角蛇
    Liegou = 6,//猎狗
    Pangxie = 7,//螃蟹
    Yezixie = 8,//椰子蟹
    Dalongxia = 9,//大龙虾
    Daeyu = 10,//大鱼
    Yeya = 11,//鸭子
    Xiaolongxia = 12,//小龙虾
}
