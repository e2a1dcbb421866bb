/// <summary>
/// Names shared with Wuping do not share numbers. For example, CookSenlinShanzhen is 24 here and 84
/// in Wuping, and CookMalaXiaolongxia is 44 here and 115 in Wuping, so casting one enum to the
/// other picks the wrong member.
/// </summary>
public enum BuildThing
{
    Fire = 0,//火
    GreenHouse = 1,//草棚
    StoneKnife = 2,//石刀
    StoneAx = 3,//石斧
    BambooFork = 4,//鱼叉
    Gong = 5,//弓
    Arrow = 6,//箭
    SmallWaterTrap = 7,//小鱼钓杆
    SmallBirdTrap = 8,//初级鸟陷阱
    BigWaterTrap = 9,//大鱼钓杆
    BigBirdTrap = 10,//高级鸟陷阱
    HandFire = 11,//火把
    ProtectFire = 12,//防雨火堆
    Wadiqi = 13,//挖地器
    HighTool = 14,//高级工具
    ShuLine = 15,//树藤线
    BambooBox = 16,//竹子壶
    ShupiBox = 17,//树皮壶
    StoneTrap = 18,//石陷阱
    StoneHouse = 19,//石小屋
    /// <summary>
    /// BambooBoxWithWater is 20 here and 42 in Wuping.
    /// </summary>
    BambooBoxWithWater = 20,
    BigAnimalTrap = 21,//大陷阱
    YeziTrap = 22,//椰子蟹陷阱
    Guolvqi = 23,//过滤器
    CookSenlinShanzhen = 24,//森林山珍
    CookShengjiangHongmeiTang = 25,//生姜红棉汤
    CookWaterFish = 26,//水煮鱼
    CookTuziDunZushun = 27,//兔子炖竹笋
    CookSanjiDunMogu = 28,//三鸡炖蘑菇
    CookFrogZhou = 29,//青蛙粥
    CookXunRou = 30,//熏肉
    CookShala = 31,//沙拉
    CookPidan = 32,//披萨
    CookShanjiDunYeguo = 33,//山鸡炖野果
    CookTurouDunYeguo = 34,//兔肉炖野果
    CookWaterLuyu = 35,//水煮螺蛳
    CookSeaBirdDinner = 36,//海鸟大餐
    CookZhusunDunYunai = 37,//竹笋炖云蜗
    CookSercetPangxie = 38,//螃蟹秘制
    CookDelisLongxia = 39,//龙虾大餐
    CookHaixianDacan = 40,//海鲜大餐
    Lubiao = 41,//路标
    YunshanLeafHouse = 42,//云山草房
    XiaTrap = 43,//捕虾器
    CookMalaXiaolongxia = 44,//麻辣小龙虾
    CookHexianhui = 45,//荷锨灰
    CookYeyaDunZushun = 46,//野鸭炖竹笋
    CookYeweiYunaiZhou = 47,//野味云涯粥
    CookFengmiBing = 48,//蜂蜜饼
    CookFengmiJiang = 49,//蜂蜜酱
}
