/*
 * Holds program-wide lookup tables as static fields. The per-level tables (picture, map, price,
 * unlock order, survival days, hidden tasks) are keyed by level number 1 to 4. The rest cover food
 * values, cooking and container conversions, butchering yields, and prefab paths for items and
 * builds. Several tables are meant to be chained: cookMap turns a fresh item into its eaten form,
 * boxGuolvMap returns an undrinkable container to an empty key of boxMap, and trapBuildMap and
 * stayBuildMap convert trap types in both directions. All collections are mutable statics, so a
 * change made through any reference is seen everywhere.
 */
using System.Collections.Generic;

public class Constants
{
	//版本号：当前版本，及建立数据表的1.0版
	public const int VersionCurrent = 1;
	/// <summary>
	/// Equal to VersionCurrent, so code that compares the two treats them as the same version.
	/// </summary>
	public const int Version1_0 = 1;

	// Throws: height gain per second is Speed.StoneSpeed * power; 45 degrees flies about 12 units and 3 high.
	public const float Gravity = 8f;
	public const float MyPower = 5f;

	// Level 0 is the training and has no entry. Row: level picture, 简, 繁, English.
	public static Dictionary<int, string[]> sceneInfoMap = new Dictionary<int, string[]>()
	{
		{ 1, new string[] { "SceneUI/scene1", "丛林", "叢林", "Jungle" } },
		{ 2, new string[] { "SceneUI/scene2", "热带草原", "熱帶草原", "Savanna" } },
		{ 3, new string[] { "SceneUI/scene3", "海岛", "海島", "Island" } },
		{ 4, new string[] { "SceneUI/scene4", "沼泽", "沼澤", "Swamp" } },
	};

	/// <summary>
	/// Map images per level; the keys 1 to 4 match sceneInfoMap. Worked through the level tables
	/// below: level 3 costs 50 gold radish in sceneBuyMap, needs level 2's main task per
	/// sceneNeedFinishMap, and sets a 12-day main task in sceneMainTaskDayMap.
	/// </summary>
	public static Dictionary<int, string> sceneDituMap = new Dictionary<int, string>()
	{
		{ 1, "DituUI/ditu1" },
		{ 2, "DituUI/ditu2" },
		{ 3, "DituUI/ditu3" },
		{ 4, "DituUI/ditu4" },
	};

	// Gold radish price; level 1 is open from the start.
	public static Dictionary<int, int> sceneBuyMap = new Dictionary<int, int>()
	{
		{ 2, 30 },
		{ 3, 50 },
		{ 4, 80 },
	};

	// Levels whose main task must be done first; level 1 waits for the training (SceneItem re-locks
	// level 1 even at its open default status).
	public static Dictionary<int, int[]> sceneNeedFinishMap = new Dictionary<int, int[]>()
	{
		{ 1, new int[] { 0 } },
		{ 2, new int[] { 1 } },
		{ 3, new int[] { 2 } },
		{ 4, new int[] { 3 } },
	};

	// Days to survive for the main task.
	public static Dictionary<int, int> sceneMainTaskDayMap = new Dictionary<int, int>()
	{
		{ 1, 7 },
		{ 2, 10 },
		{ 3, 12 },
		{ 4, 15 },
	};

	/// <summary>
	/// Two hidden tasks per level. The level 1 pair, catching the turtle and helping Chuansanjia,
	/// matches the two named in the jungle level's summary.
	/// </summary>
	public static Dictionary<int, HideTask[]> sceneHideTaskMap = new Dictionary<int, HideTask[]>()
	{
		{ 1, new HideTask[] { HideTask.CatchTurtle, HideTask.HelpChuansanjia } },
		{ 2, new HideTask[] { HideTask.HelpOldMan, HideTask.SecretWater } },
		{ 3, new HideTask[] { HideTask.CookHaixianDacan, HideTask.FindSeaStar } },
		{ 4, new HideTask[] { HideTask.Catch100Longxia, HideTask.TasteOfHoney } },
	};

	// {display scale, seconds to eat or cook, food, water, health}; raw items only cook.
	public static Dictionary<Wuping, float[]> foodParam = new Dictionary<Wuping, float[]>()
	{
		{ Wuping.FrogMeatFresh, new float[] { 0.6f, 5, 0, 0, 0 } },
		{ Wuping.FishMeatFresh, new float[] { 0.6f, 5, 0, 0, 0 } },
		{ Wuping.LittleMeatFresh, new float[] { 0.6f, 5, 0, 0, 0 } },
		{ Wuping.BigMeatFresh, new float[] { 0.8f, 8, 0, 0, 0 } },
		{ Wuping.GreatMeatFresh, new float[] { 1f, 10, 0, 0, 0 } },
		{ Wuping.GrassMoguFresh, new float[] { 0.5f, 4, 0, 0, 0 } },
		{ Wuping.JiayuFresh, new float[] { 0.8f, 8, 0, 0, 0 } },
		{ Wuping.YunaiFresh, new float[] { 0.5f, 4, 0, 0, 0 } },
		{ Wuping.SeaLuyuFresh, new float[] { 0.7f, 6, 0, 0, 0 } },
		{ Wuping.HaixiaFresh, new float[] { 0.5f, 4, 0, 0, 0 } },
		{ Wuping.PangxieFresh, new float[] { 0.6f, 5, 0, 0, 0 } },
		{ Wuping.YezixieFresh, new float[] { 0.7f, 6, 0, 0, 0 } },
		{ Wuping.DalongxiaFresh, new float[] { 0.9f, 8, 0, 0, 0 } },
		{ Wuping.HuangshanFresh, new float[] { 0.6f, 5, 0, 0, 0 } },
		{ Wuping.XiaolongxiaFresh, new float[] { 0.5f, 4, 0, 0, 0 } },
		{ Wuping.NianyuFresh, new float[] { 0.7f, 6, 0, 0, 0 } },
		{ Wuping.FrogMeatCanEat, new float[] { 0.6f, 3, 12, 0, 0 } },
		{ Wuping.FishMeatCanEat, new float[] { 0.6f, 3, 15, 2, 0 } },
		{ Wuping.LittleMeatCanEat, new float[] { 0.6f, 3, 15, 0, 0 } },
		{ Wuping.BigMeatCanEat, new float[] { 0.8f, 4, 25, 0, 0 } },
		{ Wuping.GreatMeatCanEat, new float[] { 1f, 5, 35, 0, 0 } },
		{ Wuping.GrassMoguCanEat, new float[] { 0.5f, 2, 8, 0, 2 } },
		{ Wuping.JiayuCanEat, new float[] { 0.8f, 4, 30, 0, 5 } },
		{ Wuping.YunaiCanEat, new float[] { 0.5f, 2, 8, 0, 0 } },
		{ Wuping.SeaLuyuCanEat, new float[] { 0.7f, 3, 20, 2, 0 } },
		{ Wuping.HaixiaCanEat, new float[] { 0.5f, 2, 10, 0, 0 } },
		{ Wuping.PangxieCanEat, new float[] { 0.6f, 3, 15, 0, 0 } },
		{ Wuping.YezixieCanEat, new float[] { 0.7f, 3, 20, 0, 0 } },
		{ Wuping.DalongxiaCanEat, new float[] { 0.9f, 4, 30, 0, 5 } },
		{ Wuping.HuangshanCanEat, new float[] { 0.6f, 3, 15, 0, 0 } },
		{ Wuping.XiaolongxiaCanEat, new float[] { 0.5f, 2, 8, 0, 0 } },
		{ Wuping.NianyuCanEat, new float[] { 0.7f, 3, 20, 2, 0 } },
		{ Wuping.LittleFishMeat, new float[] { 0.5f, 2, 6, 1, 0 } },
		{ Wuping.ShrimpMeat, new float[] { 0.5f, 2, 5, 1, 0 } },
		{ Wuping.Niaodan, new float[] { 0.5f, 2, 8, 0, 0 } },
		{ Wuping.Beilei, new float[] { 0.5f, 2, 6, 1, 0 } },
		{ Wuping.GrassYecaomei, new float[] { 0.5f, 2, 4, 3, 1 } },
		{ Wuping.Houmianbao, new float[] { 0.7f, 3, 12, 4, 0 } },
		{ Wuping.XianrenzhuGuoshi, new float[] { 0.5f, 2, 5, 8, 0 } },
		{ Wuping.YeziGuoshi, new float[] { 0.7f, 3, 2, 15, 0 } },
		{ Wuping.YeziGuorou, new float[] { 0.6f, 2, 10, 2, 0 } },
		{ Wuping.Fengmi, new float[] { 0.5f, 2, 10, 2, 3 } },
		{ Wuping.Lajiao, new float[] { 0.4f, 2, 2, 0, 1 } },
		{ Wuping.GrassJiaobai, new float[] { 0.6f, 2, 6, 3, 0 } },
		{ Wuping.GrassZushun, new float[] { 0.6f, 2, 6, 2, 0 } },
		{ Wuping.Shengjiang, new float[] { 0.5f, 2, 2, 0, 5 } },
		{ Wuping.Digua, new float[] { 0.6f, 3, 12, 0, 0 } },
		{ Wuping.HoumianbaoGen, new float[] { 0.7f, 3, 3, 12, 0 } },
		{ Wuping.Yelvcao, new float[] { 0.6f, 2, 4, 2, 0 } },
		{ Wuping.Bingcao, new float[] { 0.6f, 2, 2, 8, 0 } },
		{ Wuping.Haicao, new float[] { 0.6f, 2, 5, 1, 0 } },
		{ Wuping.BambooBoxWithWater, new float[] { 0.6f, 2, 0, 25, 0 } },
		{ Wuping.ShupiBoxWithWater, new float[] { 0.6f, 2, 0, 30, 0 } },
		{ Wuping.CookSenlinShanzhen, new float[] { 0.8f, 4, 40, 5, 5 } },
		{ Wuping.CookShengjiangHongmeiTang, new float[] { 0.8f, 4, 20, 20, 10 } },
		{ Wuping.CookWaterFish, new float[] { 0.8f, 4, 35, 10, 0 } },
		{ Wuping.CookTuziDunZushun, new float[] { 0.8f, 4, 40, 5, 0 } },
		{ Wuping.CookSanjiDunMogu, new float[] { 0.8f, 4, 40, 5, 5 } },
		{ Wuping.CookFrogZhou, new float[] { 0.8f, 4, 30, 10, 0 } },
		{ Wuping.CookXunRou, new float[] { 0.8f, 4, 40, 0, 0 } },
		{ Wuping.CookShala, new float[] { 0.8f, 4, 25, 10, 5 } },
		{ Wuping.CookPidan, new float[] { 0.8f, 4, 40, 0, 0 } },
		{ Wuping.CookShanjiDunYeguo, new float[] { 0.8f, 4, 40, 5, 0 } },
		{ Wuping.CookTurouDunYeguo, new float[] { 0.8f, 4, 40, 5, 0 } },
		{ Wuping.CookWaterLuyu, new float[] { 0.8f, 4, 35, 10, 0 } },
		{ Wuping.CookSeaBirdDinner, new float[] { 0.8f, 4, 45, 5, 0 } },
		{ Wuping.CookZhusunDunYunai, new float[] { 0.8f, 4, 30, 5, 5 } },
		{ Wuping.CookSercetPangxie, new float[] { 0.8f, 4, 40, 5, 0 } },
		{ Wuping.CookDelisLongxia, new float[] { 0.8f, 4, 50, 5, 5 } },
		{ Wuping.CookHaixianDacan, new float[] { 0.8f, 4, 60, 10, 10 } },
		{ Wuping.CookMalaXiaolongxia, new float[] { 0.8f, 4, 35, 0, 0 } },
		{ Wuping.CookHexianhui, new float[] { 0.8f, 4, 40, 10, 0 } },
		{ Wuping.CookYeyaDunZushun, new float[] { 0.8f, 4, 40, 5, 0 } },
		{ Wuping.CookYeweiYunaiZhou, new float[] { 0.8f, 4, 35, 10, 5 } },
		{ Wuping.CookFengmiBing, new float[] { 0.8f, 4, 35, 0, 5 } },
		{ Wuping.CookFengmiJiang, new float[] { 0.8f, 4, 25, 5, 10 } },
	};

	// Dish: {meat, plant, carbs} counted toward the day's food.
	public static Dictionary<Wuping, float[]> cookFoodTypeMap = new Dictionary<Wuping, float[]>()
	{
		{ Wuping.CookSenlinShanzhen, new float[] { 20, 10, 10 } },
		{ Wuping.CookShengjiangHongmeiTang, new float[] { 0, 15, 5 } },
		{ Wuping.CookWaterFish, new float[] { 30, 5, 0 } },
		{ Wuping.CookTuziDunZushun, new float[] { 25, 0, 15 } },
		{ Wuping.CookSanjiDunMogu, new float[] { 25, 0, 15 } },
		{ Wuping.CookFrogZhou, new float[] { 15, 0, 15 } },
		{ Wuping.CookXunRou, new float[] { 40, 0, 0 } },
		{ Wuping.CookShala, new float[] { 0, 15, 10 } },
		{ Wuping.CookPidan, new float[] { 15, 10, 15 } },
		{ Wuping.CookShanjiDunYeguo, new float[] { 25, 15, 0 } },
		{ Wuping.CookTurouDunYeguo, new float[] { 25, 15, 0 } },
		{ Wuping.CookWaterLuyu, new float[] { 30, 5, 0 } },
		{ Wuping.CookSeaBirdDinner, new float[] { 35, 5, 5 } },
		{ Wuping.CookZhusunDunYunai, new float[] { 15, 0, 15 } },
		{ Wuping.CookSercetPangxie, new float[] { 35, 5, 0 } },
		{ Wuping.CookDelisLongxia, new float[] { 40, 5, 5 } },
		{ Wuping.CookHaixianDacan, new float[] { 40, 10, 10 } },
		{ Wuping.CookMalaXiaolongxia, new float[] { 30, 5, 0 } },
		{ Wuping.CookHexianhui, new float[] { 30, 0, 10 } },
		{ Wuping.CookYeyaDunZushun, new float[] { 25, 0, 15 } },
		{ Wuping.CookYeweiYunaiZhou, new float[] { 20, 0, 15 } },
		{ Wuping.CookFengmiBing, new float[] { 0, 10, 25 } },
		{ Wuping.CookFengmiJiang, new float[] { 0, 20, 5 } },
	};

	// Foods that are no dish are in exactly one of meatFood, fruitFood, co3Food.
	public static List<Wuping> meatFood = new List<Wuping>()
	{
		Wuping.FrogMeatCanEat, Wuping.FishMeatCanEat, Wuping.LittleMeatCanEat, Wuping.BigMeatCanEat, Wuping.GreatMeatCanEat,
		Wuping.JiayuCanEat, Wuping.YunaiCanEat, Wuping.SeaLuyuCanEat, Wuping.HaixiaCanEat, Wuping.PangxieCanEat, Wuping.YezixieCanEat,
		Wuping.DalongxiaCanEat, Wuping.HuangshanCanEat, Wuping.XiaolongxiaCanEat, Wuping.NianyuCanEat,
		Wuping.LittleFishMeat, Wuping.ShrimpMeat, Wuping.Niaodan, Wuping.Beilei,
	};

	/// <summary>
	/// Six of the seven fruits give water as well as food in foodParam. GrassYecaomei gives 4 food,
	/// 3 water and 1 health after 2 seconds, YeziGuoshi gives 2 food and 15 water, and Lajiao gives
	/// no water.
	/// </summary>
	public static List<Wuping> fruitFood = new List<Wuping>()
	{
		Wuping.GrassYecaomei, Wuping.Houmianbao, Wuping.XianrenzhuGuoshi, Wuping.YeziGuoshi, Wuping.YeziGuorou, Wuping.Fengmi, Wuping.Lajiao,
	};

	/// <summary>
	/// Mushrooms enter this group only once cooked: cookMap sends GrassMoguFresh to
	/// GrassMoguCanEat, and that cooked form is listed here rather than in meatFood.
	/// </summary>
	public static List<Wuping> co3Food = new List<Wuping>()
	{
		Wuping.GrassMoguCanEat, Wuping.GrassJiaobai, Wuping.GrassZushun, Wuping.Shengjiang, Wuping.Digua, Wuping.HoumianbaoGen,
		Wuping.Yelvcao, Wuping.Bingcao, Wuping.Haicao,
	};

	/// <summary>
	/// Concatenation, in the same order, of meatFood, fruitFood, co3Food and the 23 dishes of
	/// cookFoodTypeMap, 58 entries in all, so any edit to those lists must be repeated here. Raw
	/// needFire items and the water boxes have foodParam rows but are not listed. Each dish row in
	/// cookFoodTypeMap sums to that dish's food value in foodParam: CookSenlinShanzhen gives 20 +
	/// 10 + 10 = 40, and CookShengjiangHongmeiTang gives 0 + 15 + 5 = 20.
	/// </summary>
	public static List<Wuping> canEat = new List<Wuping>()
	{
		Wuping.FrogMeatCanEat, Wuping.FishMeatCanEat, Wuping.LittleMeatCanEat, Wuping.BigMeatCanEat, Wuping.GreatMeatCanEat,
		Wuping.JiayuCanEat, Wuping.YunaiCanEat, Wuping.SeaLuyuCanEat, Wuping.HaixiaCanEat, Wuping.PangxieCanEat, Wuping.YezixieCanEat,
		Wuping.DalongxiaCanEat, Wuping.HuangshanCanEat, Wuping.XiaolongxiaCanEat, Wuping.NianyuCanEat,
		Wuping.LittleFishMeat, Wuping.ShrimpMeat, Wuping.Niaodan, Wuping.Beilei,
		Wuping.GrassYecaomei, Wuping.Houmianbao, Wuping.XianrenzhuGuoshi, Wuping.YeziGuoshi, Wuping.YeziGuorou, Wuping.Fengmi, Wuping.Lajiao,
		Wuping.GrassMoguCanEat, Wuping.GrassJiaobai, Wuping.GrassZushun, Wuping.Shengjiang, Wuping.Digua, Wuping.HoumianbaoGen,
		Wuping.Yelvcao, Wuping.Bingcao, Wuping.Haicao,
		Wuping.CookSenlinShanzhen, Wuping.CookShengjiangHongmeiTang, Wuping.CookWaterFish, Wuping.CookTuziDunZushun, Wuping.CookSanjiDunMogu,
		Wuping.CookFrogZhou, Wuping.CookXunRou, Wuping.CookShala, Wuping.CookPidan, Wuping.CookShanjiDunYeguo, Wuping.CookTurouDunYeguo,
		Wuping.CookWaterLuyu, Wuping.CookSeaBirdDinner, Wuping.CookZhusunDunYunai, Wuping.CookSercetPangxie, Wuping.CookDelisLongxia,
		Wuping.CookHaixianDacan, Wuping.CookMalaXiaolongxia, Wuping.CookHexianhui, Wuping.CookYeyaDunZushun, Wuping.CookYeweiYunaiZhou,
		Wuping.CookFengmiBing, Wuping.CookFengmiJiang,
	};

	/// <summary>
	/// Raw items that need a fire: the same sixteen as cookMap's keys and as the first sixteen
	/// foodParam rows. Those rows give 0 food, 0 water and 0 health.
	/// </summary>
	public static List<Wuping> needFire = new List<Wuping>()
	{
		Wuping.FrogMeatFresh, Wuping.FishMeatFresh, Wuping.LittleMeatFresh, Wuping.BigMeatFresh, Wuping.GreatMeatFresh, Wuping.GrassMoguFresh,
		Wuping.JiayuFresh, Wuping.YunaiFresh, Wuping.SeaLuyuFresh, Wuping.HaixiaFresh, Wuping.PangxieFresh, Wuping.YezixieFresh,
		Wuping.DalongxiaFresh, Wuping.HuangshanFresh, Wuping.XiaolongxiaFresh, Wuping.NianyuFresh,
	};

	/// <summary>
	/// Fresh item to cooked item. Fifteen of the results are in meatFood, and the sixteenth,
	/// GrassMoguCanEat, is in co3Food. homeMeats is a subset of these keys. For example,
	/// FishMeatFresh takes 5 seconds per foodParam and becomes FishMeatCanEat, worth 15 food and 2
	/// water.
	/// </summary>
	public static Dictionary<Wuping, Wuping> cookMap = new Dictionary<Wuping, Wuping>()
	{
		{ Wuping.FrogMeatFresh, Wuping.FrogMeatCanEat },
		{ Wuping.FishMeatFresh, Wuping.FishMeatCanEat },
		{ Wuping.LittleMeatFresh, Wuping.LittleMeatCanEat },
		{ Wuping.BigMeatFresh, Wuping.BigMeatCanEat },
		{ Wuping.GreatMeatFresh, Wuping.GreatMeatCanEat },
		{ Wuping.GrassMoguFresh, Wuping.GrassMoguCanEat },
		{ Wuping.JiayuFresh, Wuping.JiayuCanEat },
		{ Wuping.YunaiFresh, Wuping.YunaiCanEat },
		{ Wuping.SeaLuyuFresh, Wuping.SeaLuyuCanEat },
		{ Wuping.HaixiaFresh, Wuping.HaixiaCanEat },
		{ Wuping.PangxieFresh, Wuping.PangxieCanEat },
		{ Wuping.YezixieFresh, Wuping.YezixieCanEat },
		{ Wuping.DalongxiaFresh, Wuping.DalongxiaCanEat },
		{ Wuping.HuangshanFresh, Wuping.HuangshanCanEat },
		{ Wuping.XiaolongxiaFresh, Wuping.XiaolongxiaCanEat },
		{ Wuping.NianyuFresh, Wuping.NianyuCanEat },
	};

	// Hung up at a camp.
	public static List<Wuping> homeMeats = new List<Wuping>()
	{
		Wuping.FrogMeatFresh, Wuping.FishMeatFresh, Wuping.LittleMeatFresh, Wuping.BigMeatFresh, Wuping.GreatMeatFresh,
		Wuping.JiayuFresh, Wuping.HuangshanFresh, Wuping.NianyuFresh,
	};

	// Empty container -> with clean water; values are unique (read both ways).
	public static Dictionary<Wuping, Wuping> boxMap = new Dictionary<Wuping, Wuping>()
	{
		{ Wuping.BambooBox, Wuping.BambooBoxWithWater },
		{ Wuping.ShupiBox, Wuping.ShupiBoxWithWater },
	};

	/// <summary>
	/// The same empty containers as boxMap, filled with sea water; boxGuolvMap maps each result
	/// back to its empty key.
	/// </summary>
	public static Dictionary<Wuping, Wuping> boxSeaMap = new Dictionary<Wuping, Wuping>()
	{
		{ Wuping.BambooBox, Wuping.BambooBoxWithSeaWater },
		{ Wuping.ShupiBox, Wuping.ShupiBoxWithSeaWater },
	};

	/// <summary>
	/// Dirty-water counterpart of boxMap. Chaining the tables takes ShupiBox to
	/// ShupiBoxWithDirtyWater here, back to ShupiBox through boxGuolvMap, then to ShupiBoxWithWater
	/// through boxMap, which foodParam rates at 30 water.
	/// </summary>
	public static Dictionary<Wuping, Wuping> boxDirtyMap = new Dictionary<Wuping, Wuping>()
	{
		{ Wuping.BambooBox, Wuping.BambooBoxWithDirtyWater },
		{ Wuping.ShupiBox, Wuping.ShupiBoxWithDirtyWater },
	};

	// Undrinkable water -> its empty container (a boxMap key).
	public static Dictionary<Wuping, Wuping> boxGuolvMap = new Dictionary<Wuping, Wuping>()
	{
		{ Wuping.BambooBoxWithSeaWater, Wuping.BambooBox },
		{ Wuping.ShupiBoxWithSeaWater, Wuping.ShupiBox },
		{ Wuping.BambooBoxWithDirtyWater, Wuping.BambooBox },
		{ Wuping.ShupiBoxWithDirtyWater, Wuping.ShupiBox },
	};

	// Animal -> what the stone knife cuts from it.
	public static Dictionary<Wuping, Dictionary<Wuping, int>> needKill = new Dictionary<Wuping, Dictionary<Wuping, int>>()
	{
		{ Wuping.FrogObject, new Dictionary<Wuping, int>() { { Wuping.FrogMeatFresh, 1 } } },
		{ Wuping.BirdObject, new Dictionary<Wuping, int>() { { Wuping.LittleMeatFresh, 1 } } },
		{ Wuping.LaoshuObj, new Dictionary<Wuping, int>() { { Wuping.LittleMeatFresh, 1 } } },
		{ Wuping.SijiaosheObj, new Dictionary<Wuping, int>() { { Wuping.LittleMeatFresh, 1 } } },
		{ Wuping.SanjiBirdObj, new Dictionary<Wuping, int>() { { Wuping.BigMeatFresh, 1 } } },
		{ Wuping.TuziObj, new Dictionary<Wuping, int>() { { Wuping.BigMeatFresh, 1 } } },
		{ Wuping.HainiaoObj, new Dictionary<Wuping, int>() { { Wuping.BigMeatFresh, 1 } } },
		{ Wuping.YeyaObj, new Dictionary<Wuping, int>() { { Wuping.BigMeatFresh, 1 } } },
		{ Wuping.DaeyuObj, new Dictionary<Wuping, int>() { { Wuping.FishMeatFresh, 3 } } },
		{ Wuping.PigObj, new Dictionary<Wuping, int>() { { Wuping.GreatMeatFresh, 2 }, { Wuping.BigMeatFresh, 2 } } },
	};

	// Item -> possible contents with their chance, tried in order; at most one comes out.
	public static Dictionary<Wuping, Dictionary<Wuping, float>> needOpen = new Dictionary<Wuping, Dictionary<Wuping, float>>()
	{
		{ Wuping.BigShuihulu, new Dictionary<Wuping, float>() { { Wuping.XiaolongxiaFresh, 0.6f }, { Wuping.ShrimpMeat, 0.3f } } },
	};

	// The five prefab tables below share no name: PlaceManager merges them by name.
	public static Dictionary<Wuping, string> traps = new Dictionary<Wuping, string>()
	{
		{ Wuping.SmallWaterTrap, "Prefab/Trap/SmallWaterTrap" },
		{ Wuping.SmallBirdTrap, "Prefab/Trap/SmallBirdTrap" },
		{ Wuping.BigWaterTrap, "Prefab/Trap/BigWaterTrap" },
		{ Wuping.BigBirdTrap, "Prefab/Trap/BigBirdTrap" },
		{ Wuping.StoneTrap, "Prefab/Trap/StoneTrap" },
		{ Wuping.BigAnimalTrap, "Prefab/Trap/BigAnimalTrap" },
		{ Wuping.YeziTrap, "Prefab/Trap/YeziTrap" },
		{ Wuping.XiaTrap, "Prefab/Trap/XiaTrap" },
	};

	/// <summary>
	/// Same eight keys as traps, and stayBuildMap holds the reverse pairs. Wuping.StoneTrap goes to
	/// BuildThing.StoneTrap here and back again there, so the round trip holds only while a trap is
	/// listed in all three tables.
	/// </summary>
	public static Dictionary<Wuping, BuildThing> trapBuildMap = new Dictionary<Wuping, BuildThing>()
	{
		{ Wuping.SmallWaterTrap, BuildThing.SmallWaterTrap },
		{ Wuping.SmallBirdTrap, BuildThing.SmallBirdTrap },
		{ Wuping.BigWaterTrap, BuildThing.BigWaterTrap },
		{ Wuping.BigBirdTrap, BuildThing.BigBirdTrap },
		{ Wuping.StoneTrap, BuildThing.StoneTrap },
		{ Wuping.BigAnimalTrap, BuildThing.BigAnimalTrap },
		{ Wuping.YeziTrap, BuildThing.YeziTrap },
		{ Wuping.XiaTrap, BuildThing.XiaTrap },
	};

	/// <summary>
	/// Empty containers placed in the world; their filled forms reuse these same prefab paths
	/// through waterPuts.
	/// </summary>
	public static Dictionary<Wuping, string> otherPuts = new Dictionary<Wuping, string>()
	{
		{ Wuping.BambooBox, "Prefab/Put/BambooBox" },
		{ Wuping.ShupiBox, "Prefab/Put/ShupiBox" },
	};

	// A full box is saved under its water name and rebuilt from the empty box's prefab.
	public static Dictionary<Wuping, string> waterPuts = new Dictionary<Wuping, string>()
	{
		{ Wuping.BambooBoxWithWater, "Prefab/Put/BambooBox" },
		{ Wuping.ShupiBoxWithWater, "Prefab/Put/ShupiBox" },
	};

	/// <summary>
	/// PigObj is the only floor animal. In needKill it is also the only animal with two kinds of
	/// yield, 2 GreatMeatFresh and 2 BigMeatFresh, and every needKill product is a cookMap key.
	/// </summary>
	public static Dictionary<Wuping, string> floorAnimal = new Dictionary<Wuping, string>()
	{
		{ Wuping.PigObj, "Prefab/Floor/PigObj" },
	};

	/// <summary>
	/// Prefabs for builds placed in the world. Five of the seven are in the jungle level's
	/// objCanBuild; YunshanLeafHouse and Guolvqi are not. Trap, box and dish BuildThings have no
	/// entry here and go into the bag through stayBuildMap, whose 23 dish entries are the same
	/// dishes as cookFoodTypeMap.
	/// </summary>
	public static Dictionary<BuildThing, string> builds = new Dictionary<BuildThing, string>()
	{
		{ BuildThing.Fire, "Prefab/Build/Fire" },
		{ BuildThing.ProtectFire, "Prefab/Build/ProtectFire" },
		{ BuildThing.GreenHouse, "Prefab/Build/GreenHouse" },
		{ BuildThing.StoneHouse, "Prefab/Build/StoneHouse" },
		{ BuildThing.YunshanLeafHouse, "Prefab/Build/YunshanLeafHouse" },
		{ BuildThing.Guolvqi, "Prefab/Build/Guolvqi" },
		{ BuildThing.Lubiao, "Prefab/Build/Lubiao" },
	};

	// Crafted build -> the item put in the bag. Tools and ShuLine are handled by PeoplePlayer.
	public static Dictionary<BuildThing, Wuping> stayBuildMap = new Dictionary<BuildThing, Wuping>()
	{
		{ BuildThing.SmallWaterTrap, Wuping.SmallWaterTrap },
		{ BuildThing.SmallBirdTrap, Wuping.SmallBirdTrap },
		{ BuildThing.BigWaterTrap, Wuping.BigWaterTrap },
		{ BuildThing.BigBirdTrap, Wuping.BigBirdTrap },
		{ BuildThing.StoneTrap, Wuping.StoneTrap },
		{ BuildThing.BigAnimalTrap, Wuping.BigAnimalTrap },
		{ BuildThing.YeziTrap, Wuping.YeziTrap },
		{ BuildThing.XiaTrap, Wuping.XiaTrap },
		{ BuildThing.BambooBox, Wuping.BambooBox },
		{ BuildThing.ShupiBox, Wuping.ShupiBox },
		{ BuildThing.BambooBoxWithWater, Wuping.BambooBoxWithWater },
		{ BuildThing.CookSenlinShanzhen, Wuping.CookSenlinShanzhen },
		{ BuildThing.CookShengjiangHongmeiTang, Wuping.CookShengjiangHongmeiTang },
		{ BuildThing.CookWaterFish, Wuping.CookWaterFish },
		{ BuildThing.CookTuziDunZushun, Wuping.CookTuziDunZushun },
		{ BuildThing.CookSanjiDunMogu, Wuping.CookSanjiDunMogu },
		{ BuildThing.CookFrogZhou, Wuping.CookFrogZhou },
		{ BuildThing.CookXunRou, Wuping.CookXunRou },
		{ BuildThing.CookShala, Wuping.CookShala },
		{ BuildThing.CookPidan, Wuping.CookPidan },
		{ BuildThing.CookShanjiDunYeguo, Wuping.CookShanjiDunYeguo },
		{ BuildThing.CookTurouDunYeguo, Wuping.CookTurouDunYeguo },
		{ BuildThing.CookWaterLuyu, Wuping.CookWaterLuyu },
		{ BuildThing.CookSeaBirdDinner, Wuping.CookSeaBirdDinner },
		{ BuildThing.CookZhusunDunYunai, Wuping.CookZhusunDunYunai },
		{ BuildThing.CookSercetPangxie, Wuping.CookSercetPangxie },
		{ BuildThing.CookDelisLongxia, Wuping.CookDelisLongxia },
		{ BuildThing.CookHaixianDacan, Wuping.CookHaixianDacan },
		{ BuildThing.CookMalaXiaolongxia, Wuping.CookMalaXiaolongxia },
		{ BuildThing.CookHexianhui, Wuping.CookHexianhui },
		{ BuildThing.CookYeyaDunZushun, Wuping.CookYeyaDunZushun },
		{ BuildThing.CookYeweiYunaiZhou, Wuping.CookYeweiYunaiZhou },
		{ BuildThing.CookFengmiBing, Wuping.CookFengmiBing },
		{ BuildThing.CookFengmiJiang, Wuping.CookFengmiJiang },
	};
}
