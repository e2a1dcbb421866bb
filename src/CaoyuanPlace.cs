/*
 * Supplies the fixed data for the savanna level by overriding BasePlace accessors, each of which
 * returns one of the static tables declared here. Because the tables are static and returned by
 * reference, every instance shares them, and any change a caller makes to a returned list or
 * dictionary persists for the rest of the run. The only accessor with logic is ListNewObjDatas,
 * which reads the map data file once and keeps it in the inherited newObjDatas field.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 第2关 热带草原。地图文件 Resources/PlaceData/Caoyuan.txt。
/// 隐藏任务：老者的求助（狗把人带到老人(-43.25,0,21.64)身边）、神秘的水源（四块记号石）。
/// </summary>
public class CaoyuanPlace : BasePlace {

	//淋雨、夜里在外面每隔多少秒扣一次体力
	private static float[] heathCutValue = new float[] { 18f, 36f };
	//暴雨、大雨、小雨的阈值，草原少雨
	private static float[] rainPropity = new float[] { 98f, 96f, 93f };
	/// <summary>
	/// Fully opaque (alpha 1); GetCameraColor hands back this static value.
	/// </summary>
	private static Color cameraColor = new Color(0.72f, 0.62f, 0.38f, 1f);

	/// <summary>
	/// Stored as ints cast from BuildThing, so a membership check must cast its BuildThing to int
	/// first. The list also holds BambooBox and the four cooking recipes, none of which has an
	/// entry in taskCanBuild.
	/// </summary>
	private static List<int> objCanBuild = new List<int>() {
		(int)BuildThing.Fire, (int)BuildThing.GreenHouse, (int)BuildThing.StoneHouse, (int)BuildThing.Lubiao, (int)BuildThing.Guolvqi,
		(int)BuildThing.HandFire, (int)BuildThing.ProtectFire, (int)BuildThing.StoneKnife, (int)BuildThing.StoneAx,
		(int)BuildThing.Wadiqi, (int)BuildThing.HighTool, (int)BuildThing.Gong, (int)BuildThing.Arrow, (int)BuildThing.ShuLine,
		(int)BuildThing.BambooBox, (int)BuildThing.ShupiBox,
		(int)BuildThing.SmallBirdTrap, (int)BuildThing.BigBirdTrap, (int)BuildThing.StoneTrap, (int)BuildThing.BigAnimalTrap,
		(int)BuildThing.CookXunRou, (int)BuildThing.CookPidan, (int)BuildThing.CookShanjiDunYeguo, (int)BuildThing.CookTurouDunYeguo,
	};

	//鸟窝的scale是路线的键
	private static Dictionary<float, Vector3[]> birdPoints = new Dictionary<float, Vector3[]>() {
		{ 1f, new Vector3[] { new Vector3(-16f, 0f, 9f), new Vector3(-8f, 0f, 16f), new Vector3(2f, 0f, 15f), new Vector3(-6f, 0f, 6f) } },
	};

	/// <summary>
	/// Each item maps to strings of two integers joined by '-'; in this table every array has two
	/// strings and the first integer grows from one to the next, e.g. Houmianbao goes from 3 to 5
	/// and BigLeaf from 6 to 10.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanGet = new Dictionary<Wuping, string[]>() {
		{ Wuping.Houmianbao, new string[] { "3-1", "5-2" } },
		{ Wuping.HoumianbaoGen, new string[] { "1-2", "2-3" } },
		{ Wuping.XianrenzhuGuoshi, new string[] { "2-1", "4-2" } },
		{ Wuping.Yelvcao, new string[] { "3-1", "5-2" } },
		{ Wuping.Bingcao, new string[] { "2-1", "4-2" } },
		{ Wuping.Digua, new string[] { "1-2", "3-3" } },
		{ Wuping.Niaodan, new string[] { "1-1", "2-2" } },
		{ Wuping.BigLeaf, new string[] { "6-1", "10-2" } },
		{ Wuping.Tengtiao, new string[] { "3-1", "5-2" } },
		{ Wuping.Shuzhi, new string[] { "3-1", "6-2" } },
		{ Wuping.HardLittleWood, new string[] { "2-1", "4-2" } },
		{ Wuping.FireGrass, new string[] { "3-1", "5-2" } },
		{ Wuping.SharpStone, new string[] { "1-1", "2-2" } },
		{ Wuping.Shupi, new string[] { "2-1", "4-2" } },
	};

	/// <summary>
	/// Keyed by Wuping, unlike taskCanBuild which is keyed by BuildThing, even though the same four
	/// dishes appear as BuildThing members in objCanBuild.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanCook = new Dictionary<Wuping, string[]>() {
		{ Wuping.CookXunRou, new string[] { "1-2" } },
		{ Wuping.CookPidan, new string[] { "1-3" } },
		{ Wuping.CookShanjiDunYeguo, new string[] { "1-3" } },
		{ Wuping.CookTurouDunYeguo, new string[] { "1-3" } },
	};

	private static Dictionary<Wuping, string[]> taskCanEat = new Dictionary<Wuping, string[]>() {
		{ Wuping.Houmianbao, new string[] { "1-1", "2-2" } },
		{ Wuping.XianrenzhuGuoshi, new string[] { "1-1", "2-1" } },
		{ Wuping.Yelvcao, new string[] { "1-1", "2-1" } },
		{ Wuping.Bingcao, new string[] { "1-1", "2-1" } },
		{ Wuping.HoumianbaoGen, new string[] { "1-2" } },
		{ Wuping.Digua, new string[] { "1-2" } },
		{ Wuping.Niaodan, new string[] { "1-1" } },
		{ Wuping.LittleMeatCanEat, new string[] { "1-2" } },
		{ Wuping.BigMeatCanEat, new string[] { "1-2" } },
	};

	private static Dictionary<BuildThing, string[]> taskCanBuild = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.Fire, new string[] { "1-1" } },
		{ BuildThing.GreenHouse, new string[] { "1-3" } },
		{ BuildThing.StoneHouse, new string[] { "1-3" } },
		{ BuildThing.Lubiao, new string[] { "1-1", "2-2" } },
		{ BuildThing.Guolvqi, new string[] { "1-2" } },
		{ BuildThing.HandFire, new string[] { "1-1" } },
		{ BuildThing.ProtectFire, new string[] { "1-2" } },
		{ BuildThing.StoneKnife, new string[] { "1-1" } },
		{ BuildThing.StoneAx, new string[] { "1-2" } },
		{ BuildThing.Wadiqi, new string[] { "1-2" } },
		{ BuildThing.HighTool, new string[] { "1-3" } },
		{ BuildThing.Gong, new string[] { "1-3" } },
		{ BuildThing.Arrow, new string[] { "3-2" } },
		{ BuildThing.ShuLine, new string[] { "2-1", "4-2" } },
		{ BuildThing.ShupiBox, new string[] { "1-1" } },
		{ BuildThing.SmallBirdTrap, new string[] { "1-1" } },
		{ BuildThing.BigBirdTrap, new string[] { "1-2" } },
		{ BuildThing.StoneTrap, new string[] { "1-2" } },
		{ BuildThing.BigAnimalTrap, new string[] { "1-3" } },
	};

	private static Dictionary<Wuping, string[]> toolStoneCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.SijiaosheObj, new string[] { "1-2", "2-3" } },
	};

	//这一关没有竹叉
	private static Dictionary<Wuping, string[]> toolZhuchaCatch = new Dictionary<Wuping, string[]>();

	/// <summary>
	/// TuziObj is keyed in both this table and toolTrapCatch, with separate strings in each.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolGongCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.BirdObject, new string[] { "1-3" } },
		{ Wuping.TuziObj, new string[] { "1-3", "2-4" } },
	};

	private static Dictionary<Wuping, string[]> toolTrapCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.BirdObject, new string[] { "1-2" } },
		{ Wuping.LaoshuObj, new string[] { "1-2", "2-2" } },
		{ Wuping.SanjiBirdObj, new string[] { "1-3" } },
		{ Wuping.TuziObj, new string[] { "1-3" } },
		{ Wuping.SijiaosheObj, new string[] { "1-2" } },
		{ Wuping.PigObj, new string[] { "1-4" } },
	};

	private static Dictionary<Wuping, string[]> taskCanFight = new Dictionary<Wuping, string[]>() {
		{ Wuping.WolfObj, new string[] { "1-3" } },
		{ Wuping.LiegouObj, new string[] { "1-4" } },
	};

	/// <summary>
	/// DrinkWaterInBox and the three Trust types use much larger first numbers (10 to 50) than the
	/// other entries, which stay between 1 and 4.
	/// </summary>
	private static Dictionary<TaskType, string[]> otherTasks = new Dictionary<TaskType, string[]>() {
		{ TaskType.SlideFloorWood, new string[] { "1-1", "2-2" } },
		{ TaskType.SlideFloorStone, new string[] { "1-1", "2-2" } },
		{ TaskType.DrinkWaterInBox, new string[] { "25-1", "50-2" } },
		{ TaskType.EatFruit, new string[] { "1-1", "2-1" } },
		{ TaskType.EatMeat, new string[] { "1-1", "2-2" } },
		{ TaskType.EatCo3, new string[] { "1-1", "2-1" } },
		{ TaskType.AddFireWood, new string[] { "2-1", "4-2" } },
		{ TaskType.TrustShiwu, new string[] { "20-1", "40-2" } },
		{ TaskType.TrustWater, new string[] { "20-1", "40-2" } },
		{ TaskType.TrustHealth, new string[] { "10-1", "20-2" } },
	};

	/// <summary>
	/// Twenty items; the animals BirdObject, TuziObj and SijiaosheObj sit alongside gathered
	/// materials and food.
	/// </summary>
	private static List<Wuping> couldFindWupings = new List<Wuping>() {
		Wuping.BigLeaf, Wuping.FireWood, Wuping.HardLittleWood, Wuping.FireGrass, Wuping.Tengtiao, Wuping.Shuzhi,
		Wuping.SharpStone, Wuping.ZhuziTree, Wuping.Shupi, Wuping.Shiban,
		Wuping.Houmianbao, Wuping.HoumianbaoGen, Wuping.XianrenzhuGuoshi, Wuping.Yelvcao, Wuping.Bingcao, Wuping.Digua, Wuping.Niaodan,
		Wuping.BirdObject, Wuping.TuziObj, Wuping.SijiaosheObj,
	};

	//minX|maxX|minZ|maxZ：整个草原
	private static string[] landZone = new string[] { "-60|60|-50|50" };
	/// <summary>
	/// All four traps share one landZone array reference covering x from -60 to 60 and z from -50
	/// to 50, a 120 by 100 rectangle; changing landZone changes every trap's zone at once.
	/// </summary>
	private static Dictionary<BuildThing, string[]> trapZone = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.SmallBirdTrap, landZone },
		{ BuildThing.BigBirdTrap, landZone },
		{ BuildThing.StoneTrap, landZone },
		{ BuildThing.BigAnimalTrap, landZone },
	};

	/// <summary>
	/// Every animal named here has a probability in trapCatchProbability, so a lookup by any of
	/// them finds an entry. LaoshuObj, BirdObject and TuziObj each appear under two traps.
	/// </summary>
	private static Dictionary<BuildThing, Wuping[]> trap2Wuping = new Dictionary<BuildThing, Wuping[]>() {
		{ BuildThing.SmallBirdTrap, new Wuping[] { Wuping.BirdObject, Wuping.LaoshuObj } },
		{ BuildThing.BigBirdTrap, new Wuping[] { Wuping.SanjiBirdObj, Wuping.BirdObject } },
		{ BuildThing.StoneTrap, new Wuping[] { Wuping.TuziObj, Wuping.SijiaosheObj, Wuping.LaoshuObj } },
		{ BuildThing.BigAnimalTrap, new Wuping[] { Wuping.PigObj, Wuping.TuziObj } },
	};

	/// <summary>
	/// Probabilities are per animal, not per trap, so TuziObj has 0.35 whether it comes from
	/// StoneTrap or BigAnimalTrap; values range from 0.3 to 0.45.
	/// </summary>
	private static Dictionary<Wuping, float> trapCatchProbability = new Dictionary<Wuping, float>() {
		{ Wuping.BirdObject, 0.4f },
		{ Wuping.LaoshuObj, 0.45f },
		{ Wuping.SanjiBirdObj, 0.35f },
		{ Wuping.TuziObj, 0.35f },
		{ Wuping.SijiaosheObj, 0.3f },
		{ Wuping.PigObj, 0.3f },
	};

	/// <summary>
	/// Eight items; ShuLine and ShupiBox are the only two that are not also in couldFindWupings.
	/// </summary>
	private static List<Wuping> baoxiangWupings = new List<Wuping>() {
		Wuping.Tengtiao, Wuping.ShuLine, Wuping.Shupi, Wuping.SharpStone, Wuping.HardLittleWood, Wuping.Houmianbao, Wuping.ShupiBox, Wuping.Bingcao,
	};

	/// <summary>
	/// Returns the two-element array itself: per the field's comment, index 0 is the rain interval
	/// (18 s) and index 1 the night interval (36 s).
	/// </summary>
	public override float[] GetHeathCutValue() {
		return heathCutValue;
	}

	public override float[] GetRainPropity() {
		return rainPropity;
	}

	public override string GetSceneSound() {
		return "Prefab/Sound/Scene2";
	}

	/// <summary>
	/// Always the world origin (0, 0, 0).
	/// </summary>
	public override Vector3 GetPeoplePos() {
		return new Vector3(0f, 0f, 0f);
	}

	public override Color GetCameraColor() {
		return cameraColor;
	}

	public override List<int> ListObjCanBuild() {
		return objCanBuild;
	}

	/// <summary>
	/// Loads lazily: the first call reads the file through a path relative to Resources and stores
	/// the result in the inherited newObjDatas field, and later calls return that cached array. If
	/// the read yields null, the next call reads the file again.
	/// </summary>
	public override string[] ListNewObjDatas() {
		if (newObjDatas == null) {
			newObjDatas = GameDataFileUtil.ReadPlaceDataFile("PlaceData/Caoyuan");
		}
		return newObjDatas;
	}

	/// <summary>
	/// Keys are float scales compared by exact equality, so only a nest whose scale is exactly 1f
	/// matches the single four-point route.
	/// </summary>
	public override Dictionary<float, Vector3[]> ListBirdPoints() {
		return birdPoints;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanGet() {
		return taskCanGet;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanCook() {
		return taskCanCook;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanEat() {
		return taskCanEat;
	}

	public override Dictionary<BuildThing, string[]> ListTaskCanBuild() {
		return taskCanBuild;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanToolStoneCatch() {
		return toolStoneCatch;
	}

	/// <summary>
	/// Returns an empty dictionary, not null, so callers get a collection with no bamboo-fork
	/// entries for this level.
	/// </summary>
	public override Dictionary<Wuping, string[]> ListTaskCanToolZhuchaCatch() {
		return toolZhuchaCatch;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanToolGongCatch() {
		return toolGongCatch;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanToolTrapCatch() {
		return toolTrapCatch;
	}

	public override Dictionary<Wuping, string[]> ListTaskCanFight() {
		return taskCanFight;
	}

	public override Dictionary<TaskType, string[]> ListOtherTasks() {
		return otherTasks;
	}

	public override List<Wuping> ListCouldFindWupings() {
		return couldFindWupings;
	}

	public override Dictionary<BuildThing, string[]> ListTrapZone() {
		return trapZone;
	}

	public override Dictionary<BuildThing, Wuping[]> ListTrap2Wuping() {
		return trap2Wuping;
	}

	public override Dictionary<Wuping, float> ListTrapWupingCatchProbability() {
		return trapCatchProbability;
	}

	public override List<Wuping> ListBaoxiangWupings() {
		return baoxiangWupings;
	}
}
