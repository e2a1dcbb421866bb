/*
 * Supplies the jungle level's tables by overriding BasePlace getters. Every getter but one hands
 * back one static field of this class. ListNewObjDatas is the exception: it reads the level's map
 * file on first use and caches the result in the inherited newObjDatas field. The tables line up
 * with one another: the build, cook and task keys match objCanBuild, and each trap type in
 * trap2Wuping names animals whose catch chance is in trapCatchProbability and whose trap task is
 * in toolTrapCatch. The fields are static and returned by reference, so a caller that edits a
 * returned collection changes it for every later call.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 第1关 丛林。地图文件 Resources/PlaceData/Conglin.txt。
/// 隐藏任务：捕捉甲鱼（西边的乌龟洞水塘）、帮助穿山甲。
/// </summary>
public class ConglinPlace : BasePlace {

	//淋雨、夜里在外面每隔多少秒扣一次体力
	private static float[] heathCutValue = new float[] { 20f, 40f };
	//暴雨、大雨、小雨的阈值
	private static float[] rainPropity = new float[] { 95f, 90f, 85f };
	private static Color cameraColor = new Color(0.36f, 0.55f, 0.33f, 1f);

	/// <summary>
	/// Build choices offered in this level, stored as BuildThing values cast to int. The first
	/// twenty are exactly the keys of taskCanBuild. The last six are dishes, whose tasks live in
	/// taskCanCook under the same-named Wuping values.
	/// </summary>
	private static List<int> objCanBuild = new List<int>() {
		(int)BuildThing.Fire, (int)BuildThing.GreenHouse, (int)BuildThing.StoneHouse, (int)BuildThing.Lubiao,
		(int)BuildThing.HandFire, (int)BuildThing.ProtectFire, (int)BuildThing.StoneKnife, (int)BuildThing.StoneAx,
		(int)BuildThing.BambooFork, (int)BuildThing.Gong, (int)BuildThing.Arrow, (int)BuildThing.ShuLine,
		(int)BuildThing.BambooBox, (int)BuildThing.ShupiBox,
		(int)BuildThing.SmallWaterTrap, (int)BuildThing.BigWaterTrap, (int)BuildThing.SmallBirdTrap, (int)BuildThing.BigBirdTrap,
		(int)BuildThing.StoneTrap, (int)BuildThing.BigAnimalTrap,
		(int)BuildThing.CookSenlinShanzhen, (int)BuildThing.CookShengjiangHongmeiTang, (int)BuildThing.CookWaterFish,
		(int)BuildThing.CookTuziDunZushun, (int)BuildThing.CookSanjiDunMogu, (int)BuildThing.CookXunRou,
	};

	//鸟窝的scale是路线的键
	private static Dictionary<float, Vector3[]> birdPoints = new Dictionary<float, Vector3[]>() {
		{ 1f, new Vector3[] { new Vector3(-14f, 0f, 13f), new Vector3(-5f, 0f, 18f), new Vector3(6f, 0f, 16f), new Vector3(3f, 0f, 9f) } },
	};

	/// <summary>
	/// Each task table maps a key to one or two hyphen-joined number pairs such as "6-1". Every
	/// taskCan*, tool*Catch and otherTasks table uses that same shape, and nothing in this class
	/// splits the strings.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanGet = new Dictionary<Wuping, string[]>() {
		{ Wuping.BigLeaf, new string[] { "6-1", "10-2" } },
		{ Wuping.Tengtiao, new string[] { "3-1", "5-2" } },
		{ Wuping.Shuzhi, new string[] { "3-1", "6-2" } },
		{ Wuping.HardLittleWood, new string[] { "2-1", "4-2" } },
		{ Wuping.FireGrass, new string[] { "3-1", "5-2" } },
		{ Wuping.SharpStone, new string[] { "1-1", "2-2" } },
		{ Wuping.ZhuziTree, new string[] { "1-1", "3-2" } },
		{ Wuping.Shupi, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassYecaomei, new string[] { "3-1", "6-2" } },
		{ Wuping.GrassMoguFresh, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassZushun, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassJiaobai, new string[] { "2-1", "4-2" } },
		{ Wuping.Shengjiang, new string[] { "1-1", "3-2" } },
		{ Wuping.Niaodan, new string[] { "1-1", "2-2" } },
		{ Wuping.FrogObject, new string[] { "1-2", "2-3" } },
	};

	/// <summary>
	/// Keys are the same six dishes that close objCanBuild, so each dish buildable here also has a
	/// cooking task.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanCook = new Dictionary<Wuping, string[]>() {
		{ Wuping.CookSenlinShanzhen, new string[] { "1-3" } },
		{ Wuping.CookShengjiangHongmeiTang, new string[] { "1-2" } },
		{ Wuping.CookWaterFish, new string[] { "1-2" } },
		{ Wuping.CookTuziDunZushun, new string[] { "1-3" } },
		{ Wuping.CookSanjiDunMogu, new string[] { "1-3" } },
		{ Wuping.CookXunRou, new string[] { "1-2" } },
	};

	/// <summary>
	/// Eat tasks name ready-to-eat forms. For example, mushrooms appear here as GrassMoguCanEat,
	/// while taskCanGet lists the fresh GrassMoguFresh.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanEat = new Dictionary<Wuping, string[]>() {
		{ Wuping.GrassYecaomei, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassJiaobai, new string[] { "1-1", "2-1" } },
		{ Wuping.GrassZushun, new string[] { "1-1", "2-1" } },
		{ Wuping.Niaodan, new string[] { "1-1" } },
		{ Wuping.GrassMoguCanEat, new string[] { "1-1", "2-2" } },
		{ Wuping.FrogMeatCanEat, new string[] { "1-2" } },
		{ Wuping.FishMeatCanEat, new string[] { "1-2" } },
		{ Wuping.LittleMeatCanEat, new string[] { "1-2" } },
		{ Wuping.BigMeatCanEat, new string[] { "1-2" } },
		{ Wuping.LittleFishMeat, new string[] { "2-1" } },
	};

	private static Dictionary<BuildThing, string[]> taskCanBuild = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.Fire, new string[] { "1-1" } },
		{ BuildThing.GreenHouse, new string[] { "1-3" } },
		{ BuildThing.StoneHouse, new string[] { "1-3" } },
		{ BuildThing.Lubiao, new string[] { "1-1", "2-2" } },
		{ BuildThing.HandFire, new string[] { "1-1" } },
		{ BuildThing.ProtectFire, new string[] { "1-2" } },
		{ BuildThing.StoneKnife, new string[] { "1-1" } },
		{ BuildThing.StoneAx, new string[] { "1-2" } },
		{ BuildThing.BambooFork, new string[] { "1-2" } },
		{ BuildThing.Gong, new string[] { "1-3" } },
		{ BuildThing.Arrow, new string[] { "3-2" } },
		{ BuildThing.ShuLine, new string[] { "2-1", "4-2" } },
		{ BuildThing.BambooBox, new string[] { "1-1" } },
		{ BuildThing.ShupiBox, new string[] { "1-1" } },
		{ BuildThing.SmallWaterTrap, new string[] { "1-1" } },
		{ BuildThing.BigWaterTrap, new string[] { "1-2" } },
		{ BuildThing.SmallBirdTrap, new string[] { "1-1" } },
		{ BuildThing.BigBirdTrap, new string[] { "1-2" } },
		{ BuildThing.StoneTrap, new string[] { "1-2" } },
		{ BuildThing.BigAnimalTrap, new string[] { "1-3" } },
	};

	/// <summary>
	/// FrogObject is the only animal listed in all three hand-tool tables (stone, Zhucha and Gong),
	/// with different pairs in each.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolStoneCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FrogObject, new string[] { "1-2", "2-3" } },
		{ Wuping.SijiaosheObj, new string[] { "1-2", "2-3" } },
	};

	private static Dictionary<Wuping, string[]> toolZhuchaCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FishMeatFresh, new string[] { "1-2", "2-3" } },
		{ Wuping.FrogObject, new string[] { "1-2" } },
		{ Wuping.TuziObj, new string[] { "1-3" } },
	};

	private static Dictionary<Wuping, string[]> toolGongCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FrogObject, new string[] { "1-2" } },
		{ Wuping.BirdObject, new string[] { "1-3" } },
		{ Wuping.TuziObj, new string[] { "1-3" } },
	};

	/// <summary>
	/// Keys are exactly the nine animals that trap2Wuping spreads across the six trap types, and
	/// each of them has a chance in trapCatchProbability.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolTrapCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.LittleFishMeat, new string[] { "2-1", "4-2" } },
		{ Wuping.ShrimpMeat, new string[] { "2-1" } },
		{ Wuping.FishMeatFresh, new string[] { "1-2" } },
		{ Wuping.BirdObject, new string[] { "1-2" } },
		{ Wuping.LaoshuObj, new string[] { "1-2" } },
		{ Wuping.SanjiBirdObj, new string[] { "1-3" } },
		{ Wuping.TuziObj, new string[] { "1-3" } },
		{ Wuping.SijiaosheObj, new string[] { "1-2" } },
		{ Wuping.PigObj, new string[] { "1-4" } },
	};

	/// <summary>
	/// Left empty rather than null, so ListTaskCanFight returns a dictionary with no fight tasks
	/// for this level.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanFight = new Dictionary<Wuping, string[]>();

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

	private static List<Wuping> couldFindWupings = new List<Wuping>() {
		Wuping.BigLeaf, Wuping.FireWood, Wuping.HardLittleWood, Wuping.FireGrass, Wuping.Tengtiao, Wuping.Shuzhi,
		Wuping.SharpStone, Wuping.ZhuziTree, Wuping.Shupi, Wuping.Shiban,
		Wuping.GrassJiaobai, Wuping.GrassYecaomei, Wuping.GrassMoguFresh, Wuping.GrassZushun, Wuping.Shengjiang, Wuping.Niaodan,
		Wuping.FrogObject, Wuping.FishMeatFresh, Wuping.BirdObject, Wuping.TuziObj, Wuping.SijiaosheObj,
	};

	//minX|maxX|minZ|maxZ：陆地，出生点东南的水塘，西边的乌龟洞水塘
	private static string[] landZone = new string[] { "-170|40|-30|45" };
	/// <summary>
	/// The second rectangle is the turtle-cave pond to the west. A trap at x -145, z -10 falls
	/// inside it, because -145 lies between -153 and -140 and -10 lies between -19 and -6. The
	/// first rectangle, x 10 to 22 and z -18 to -6, is the pond near the spawn point at the origin.
	/// </summary>
	private static string[] waterZone = new string[] { "10|22|-18|-6", "-153|-140|-19|-6" };
	/// <summary>
	/// Both water traps share the two pond rectangles, and all four land traps share the single
	/// land rectangle. The arrays are the same instances as waterZone and landZone, not copies.
	/// </summary>
	private static Dictionary<BuildThing, string[]> trapZone = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.SmallWaterTrap, waterZone },
		{ BuildThing.BigWaterTrap, waterZone },
		{ BuildThing.SmallBirdTrap, landZone },
		{ BuildThing.BigBirdTrap, landZone },
		{ BuildThing.StoneTrap, landZone },
		{ BuildThing.BigAnimalTrap, landZone },
	};

	/// <summary>
	/// Possible catches for each trap type. LittleFishMeat comes from both water traps, and
	/// LaoshuObj from both SmallBirdTrap and StoneTrap.
	/// </summary>
	private static Dictionary<BuildThing, Wuping[]> trap2Wuping = new Dictionary<BuildThing, Wuping[]>() {
		{ BuildThing.SmallWaterTrap, new Wuping[] { Wuping.LittleFishMeat, Wuping.ShrimpMeat } },
		{ BuildThing.BigWaterTrap, new Wuping[] { Wuping.FishMeatFresh, Wuping.LittleFishMeat } },
		{ BuildThing.SmallBirdTrap, new Wuping[] { Wuping.BirdObject, Wuping.LaoshuObj } },
		{ BuildThing.BigBirdTrap, new Wuping[] { Wuping.SanjiBirdObj, Wuping.BirdObject } },
		{ BuildThing.StoneTrap, new Wuping[] { Wuping.TuziObj, Wuping.SijiaosheObj, Wuping.LaoshuObj } },
		{ BuildThing.BigAnimalTrap, new Wuping[] { Wuping.PigObj } },
	};

	/// <summary>
	/// Chance per catch, from 0.6 for LittleFishMeat down to 0.25 for PigObj. Every animal named in
	/// trap2Wuping has an entry here, so looking up any of those values finds a key.
	/// </summary>
	private static Dictionary<Wuping, float> trapCatchProbability = new Dictionary<Wuping, float>() {
		{ Wuping.LittleFishMeat, 0.6f },
		{ Wuping.ShrimpMeat, 0.5f },
		{ Wuping.FishMeatFresh, 0.5f },
		{ Wuping.BirdObject, 0.4f },
		{ Wuping.LaoshuObj, 0.4f },
		{ Wuping.SanjiBirdObj, 0.35f },
		{ Wuping.TuziObj, 0.3f },
		{ Wuping.SijiaosheObj, 0.3f },
		{ Wuping.PigObj, 0.25f },
	};

	/// <summary>
	/// Item pool for baoxiang. It includes ShuLine and BambooBox, which couldFindWupings leaves
	/// out.
	/// </summary>
	private static List<Wuping> baoxiangWupings = new List<Wuping>() {
		Wuping.Tengtiao, Wuping.ShuLine, Wuping.Shupi, Wuping.SharpStone, Wuping.HardLittleWood, Wuping.Niaodan, Wuping.BambooBox, Wuping.Shengjiang,
	};

	public override float[] GetHeathCutValue() {
		return heathCutValue;
	}

	public override float[] GetRainPropity() {
		return rainPropity;
	}

	public override string GetSceneSound() {
		return "Prefab/Sound/Scene1";
	}

	/// <summary>
	/// Spawn at the world origin; the pond rectangles above are given in these same world
	/// coordinates.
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

	public override string[] ListNewObjDatas() {
		// Reads the map file only while the inherited newObjDatas is null. Later calls return the
		// same array without reading the file again.
		if (newObjDatas == null) {
			newObjDatas = GameDataFileUtil.ReadPlaceDataFile("PlaceData/Conglin");
		}
		return newObjDatas;
	}

	/// <summary>
	/// Only nests of scale exactly 1 have a route, four points long. Float keys must match exactly,
	/// so a nest scaled 1.2 finds no entry.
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
