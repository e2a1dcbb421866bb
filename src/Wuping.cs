/// <summary>
/// Explicit values run from 0 to 120 without gaps, so a new item takes 121.
/// </summary>
public enum Wuping
{
    BigLeaf = 0,//大叶子
    FloorTree = 1,//地面可砍树
    FireWood = 2,//劈柴
    HardLittleWood = 3,//可劈柴
    FireGrass = 4,//干草
    Tengtiao = 5,//树藤
    Shuzhi = 6,//树枝
    SharpStone = 7,
    ZhuziTree = 8,//竹子树
    /// <summary>
    /// Each CanEat member is its Fresh member plus one. For example, FrogMeatFresh is 9 and
    /// FrogMeatCanEat is 10, and YunaiFresh is 64 and YunaiCanEat is 65.
    /// </summary>
    FrogMeatFresh = 9,//生青蛙肉
    FrogMeatCanEat = 10,
    FishMeatFresh = 11,//生小鱼肉
    FishMeatCanEat = 12,
    LittleMeatFresh = 13,//生小肉
    LittleMeatCanEat = 14,
    BigMeatFresh = 15,//生大肉
    BigMeatCanEat = 16,
    GreatMeatFresh = 17,//生大肉
    GreatMeatCanEat = 18,
    LittleFishMeat = 19,//小鱼肉
    ShrimpMeat = 20,//虾肉
    SmallWaterTrap = 21,//小鱼钓杆
    SmallBirdTrap = 22,//初级鸟陷阱       
    BirdObject = 23,
    BigWaterTrap = 24,//大鱼钓杆
    GrassJiaobai = 25,//茭白
    GrassYecaomei = 26,//野草莓
    GrassMoguFresh = 27,//生蘑菇
    GrassMoguCanEat = 28,
    GrassZushun = 29,//竹笋
    FrogObject = 30,
    JiayuFresh=31,
    JiayuCanEat=32,
    Shengjiang=33,
    Digua=34,
    Niaodan=35,
    Shupi=36,
    ShuLine=37,
    BigBirdTrap=38,
    SanjiBirdObj=39,
    /// <summary>
    /// Container states are not adjacent. BambooBox is 40, it is 42 with water, 80 with sea water
    /// and 82 with dirty water.
    /// </summary>
    BambooBox = 40,//装水竹子
    ShupiBox=41,
    BambooBoxWithWater = 42,//装满水竹子
    ShupiBoxWithWater=43,
    TuziObj=44,
    /// <summary>
    /// Shiban is the item a picked-up signpost refunds, two at a time.
    /// </summary>
    Shiban = 45,//石板
    StoneTrap=46,
    LaoshuObj=47,
    Houmianbao=48,//猴面包
    HoumianbaoGen=49,//猴面包根
    DirtyWater=50,
    XianrenzhuGuoshi=51,//仙人柱
    Yelvcao=52,//野驴草
    FloorStone=53,
    BigAnimalTrap=54,//大陷阱
    SijiaosheObj=55,
    PigObj=56,
    Bingcao=57,//冰草
    WolfObj=58,//狼
    LiegouObj=59,//猎狗
    WaterSignFloorStone = 60,//水埋的石地
    YeziGuoshi=61,
    YeziGuorou=62,
    Haicao=63,
    YunaiFresh=64,
    YunaiCanEat=65,
    Beilei=66,
    SeaLuyuFresh=67,
    SeaLuyuCanEat=68,
    HaixiaFresh=69,
    HaixiaCanEat=70,
    HainiaoObj=71,
    PangxieFresh=72,
    PangxieCanEat=73,
    YezixieFresh = 74,
    YezixieCanEat = 75,
    YeziTrap = 76,//椰子捕蟹陷阱
    DalongxiaFresh = 77,
    DalongxiaCanEat = 78,
    DaeyuObj = 79,//大鱼
    BambooBoxWithSeaWater = 80,//海水竹壶
    ShupiBoxWithSeaWater = 81,//海水树壶
    BambooBoxWithDirtyWater = 82,//泥水壶
    ShupiBoxWithDirtyWater = 83,//泥水壶
    /// <summary>
    /// Cook items here sit 60 above their BuildThing counterparts up to CookHaixianDacan, but not
    /// after it. For example, CookMalaXiaolongxia is 115 here and 44 in BuildThing.
    /// </summary>
    CookSenlinShanzhen = 84,//森林山珍
    CookShengjiangHongmeiTang = 85,//生姜红棉汤
    CookWaterFish = 86,//水煮鱼
    CookTuziDunZushun = 87,//兔子炖竹笋
    CookSanjiDunMogu = 88,//三鸡炖蘑菇
    CookFrogZhou = 89,//青蛙粥
    CookXunRou = 90,//熏肉
    CookShala = 91,//沙拉
    CookPidan = 92,//披萨
    CookShanjiDunYeguo = 93,//山鸡炖野果
    CookTurouDunYeguo = 94,//兔肉炖野果
    CookWaterLuyu = 95,//水煮螺蛳
    CookSeaBirdDinner = 96,//海鸟大餐
    CookZhusunDunYunai = 97,//竹笋炖云蜗
    CookSercetPangxie = 98,//螃蟹秘制
    CookDelisLongxia = 99,//龙虾大餐
    CookHaixianDacan = 100,//海鲜大餐
    SeaStar=101,
    YunshanLeaf = 102,//云山树叶
    XiaTrap = 103,//虾笼
    HuangshanFresh = 104,
    HuangshanCanEat = 105,
    XiaolongxiaFresh=106,
    XiaolongxiaCanEat=107,
    NianyuFresh=108,
    NianyuCanEat=109,
    Lajiao=110,//辣椒
    BigShuihulu=111,//大池塘葫芦
    YeyaObj = 112,
    Fengmi = 113,//蜂蜜
    ShuihuluHua = 114,//池塘葫芦花
    CookMalaXiaolongxia=115,
    CookHexianhui=116,//荷锨灰
    CookYeyaDunZushun=117,
    CookYeweiYunaiZhou=118,
    CookFengmiBing=119,
    CookFengmiJiang=120,
}
