/*
 * Supplies the swamp level's fixed settings to BasePlace through overrides, each returning one
 * static table. The tables cover weather, what can be built, bird routes, task lists keyed by
 * item, build or tool, trap zones with their catches and odds, and chest contents. Only the map
 * data comes from a file, read on first request. Every table is static and returned by reference,
 * so a caller that edits a returned list or dictionary changes it for every later call and every
 * ZaozePlace instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 第4关 沼泽。地图文件 Resources/PlaceData/Zaoze.txt，南边是沼泽水域。
/// 隐藏任务：捕捉100只小龙虾、蜂蜜的诱惑（三朵池塘葫芦花引蜜蜂）。
/// </summary>
public class ZaozePlace : BasePlace {

	//淋雨、夜里在外面每隔多少秒扣一次体力
	private static float[] heathCutValue = new float[] { 12f, 30f };
	//暴雨、大雨、小雨的阈值，沼泽最潮湿
	private static float[] rainPropity = new float[] { 90f, 80f, 70f };
	private static Color cameraColor = new Color(0.35f, 0.45f, 0.36f, 1f);

	/// <summary>
	/// Holds BuildThing values cast to int. All 18 keys of taskCanBuild appear here, as do the five
	/// traps in trapZone. YunshanLeafHouse and ShupiBox are buildable but have no build task.
	/// </summary>
	private static List<int> objCanBuild = new List<int>() {
		(int)BuildThing.Fire, (int)BuildThing.YunshanLeafHouse, (int)BuildThing.StoneHouse, (int)BuildThing.Lubiao,
		(int)BuildThing.HandFire, (int)BuildThing.ProtectFire, (int)BuildThing.StoneKnife, (int)BuildThing.StoneAx,
		(int)BuildThing.Wadiqi, (int)BuildThing.BambooFork, (int)BuildThing.Gong, (int)BuildThing.Arrow, (int)BuildThing.ShuLine,
		(int)BuildThing.BambooBox, (int)BuildThing.ShupiBox,
		(int)BuildThing.SmallWaterTrap, (int)BuildThing.XiaTrap, (int)BuildThing.BigWaterTrap, (int)BuildThing.SmallBirdTrap, (int)BuildThing.BigBirdTrap,
		(int)BuildThing.CookZhusunDunYunai, (int)BuildThing.CookMalaXiaolongxia, (int)BuildThing.CookHexianhui, (int)BuildThing.CookYeyaDunZushun,
		(int)BuildThing.CookYeweiYunaiZhou, (int)BuildThing.CookFengmiBing, (int)BuildThing.CookFengmiJiang,
	};

	//鸟窝的scale是路线的键
	private static Dictionary<float, Vector3[]> birdPoints = new Dictionary<float, Vector3[]>() {
		{ 1f, new Vector3[] { new Vector3(-14f, 0f, 14f), new Vector3(-4f, 0f, 18f), new Vector3(6f, 0f, 16f), new Vector3(-2f, 0f, 9f) } },
	};

	/// <summary>
	/// Each value is an array of short strings that this class hands back without reading them. The
	/// same item can sit in several tables: FrogObject appears here and in all three tool-catch
	/// tables.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanGet = new Dictionary<Wuping, string[]>() {
		{ Wuping.YunshanLeaf, new string[] { "5-1", "10-2" } },
		{ Wuping.Tengtiao, new string[] { "3-1", "5-2" } },
		{ Wuping.YunaiFresh, new string[] { "2-1", "4-2" } },
		{ Wuping.Lajiao, new string[] { "1-1", "2-2" } },
		{ Wuping.BigShuihulu, new string[] { "1-2", "2-3" } },
		{ Wuping.GrassZushun, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassYecaomei, new string[] { "3-1", "6-2" } },
		{ Wuping.Digua, new string[] { "1-2", "3-3" } },
		{ Wuping.Shuzhi, new string[] { "3-1", "6-2" } },
		{ Wuping.HardLittleWood, new string[] { "2-1", "4-2" } },
		{ Wuping.FireGrass, new string[] { "3-1", "5-2" } },
		{ Wuping.SharpStone, new string[] { "1-1", "2-2" } },
		{ Wuping.ZhuziTree, new string[] { "1-1", "3-2" } },
		{ Wuping.Shupi, new string[] { "2-1", "4-2" } },
		{ Wuping.FrogObject, new string[] { "1-2", "2-3" } },
	};

	/// <summary>
	/// Only these five dishes have cooking tasks on this level.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanCook = new Dictionary<Wuping, string[]>() {
		{ Wuping.CookZhusunDunYunai, new string[] { "1-2" } },
		{ Wuping.CookMalaXiaolongxia, new string[] { "1-3" } },
		{ Wuping.CookHexianhui, new string[] { "1-3" } },
		{ Wuping.CookYeyaDunZushun, new string[] { "1-3" } },
		{ Wuping.CookYeweiYunaiZhou, new string[] { "1-2" } },
	};

	/// <summary>
	/// GrassZushun, GrassYecaomei, Digua and Lajiao are also gather tasks, and ShrimpMeat is also a
	/// trap-catch task.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanEat = new Dictionary<Wuping, string[]>() {
		{ Wuping.GrassYecaomei, new string[] { "2-1", "4-2" } },
		{ Wuping.GrassZushun, new string[] { "1-1", "2-1" } },
		{ Wuping.Digua, new string[] { "1-2" } },
		{ Wuping.Lajiao, new string[] { "1-1" } },
		{ Wuping.YunaiCanEat, new string[] { "1-1", "2-2" } },
		{ Wuping.XiaolongxiaCanEat, new string[] { "2-2" } },
		{ Wuping.FrogMeatCanEat, new string[] { "1-2" } },
		{ Wuping.FishMeatCanEat, new string[] { "1-2" } },
		{ Wuping.LittleMeatCanEat, new string[] { "1-2" } },
		{ Wuping.ShrimpMeat, new string[] { "2-1" } },
	};

	private static Dictionary<BuildThing, string[]> taskCanBuild = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.Fire, new string[] { "1-1" } },
		{ BuildThing.StoneHouse, new string[] { "1-3" } },
		{ BuildThing.Lubiao, new string[] { "1-1", "2-2" } },
		{ BuildThing.HandFire, new string[] { "1-1" } },
		{ BuildThing.ProtectFire, new string[] { "1-2" } },
		{ BuildThing.StoneKnife, new string[] { "1-1" } },
		{ BuildThing.StoneAx, new string[] { "1-2" } },
		{ BuildThing.Wadiqi, new string[] { "1-2" } },
		{ BuildThing.BambooFork, new string[] { "1-2" } },
		{ BuildThing.Gong, new string[] { "1-3" } },
		{ BuildThing.Arrow, new string[] { "3-2" } },
		{ BuildThing.ShuLine, new string[] { "2-1", "4-2" } },
		{ BuildThing.BambooBox, new string[] { "1-1" } },
		{ BuildThing.SmallWaterTrap, new string[] { "1-1" } },
		{ BuildThing.XiaTrap, new string[] { "1-2" } },
		{ BuildThing.BigWaterTrap, new string[] { "1-2" } },
		{ BuildThing.SmallBirdTrap, new string[] { "1-1" } },
		{ BuildThing.BigBirdTrap, new string[] { "1-2" } },
	};

	/// <summary>
	/// Only FrogObject has a stone-catch entry here.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolStoneCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FrogObject, new string[] { "1-2", "2-3" } },
	};

	private static Dictionary<Wuping, string[]> toolZhuchaCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FishMeatFresh, new string[] { "1-2", "2-3" } },
		{ Wuping.FrogObject, new string[] { "1-2" } },
	};

	private static Dictionary<Wuping, string[]> toolGongCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FrogObject, new string[] { "1-2" } },
		{ Wuping.BirdObject, new string[] { "1-3" } },
		{ Wuping.YeyaObj, new string[] { "1-3" } },
	};

	/// <summary>
	/// Keys match the catches in trap2Wuping except FishMeatFresh, which the big water trap can
	/// hold but which has no trap-catch task here.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolTrapCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.LittleFishMeat, new string[] { "2-1", "4-2" } },
		{ Wuping.ShrimpMeat, new string[] { "2-1", "4-2" } },
		{ Wuping.XiaolongxiaFresh, new string[] { "3-2", "6-3" } },
		{ Wuping.HuangshanFresh, new string[] { "1-2" } },
		{ Wuping.NianyuFresh, new string[] { "1-3" } },
		{ Wuping.BirdObject, new string[] { "1-2" } },
		{ Wuping.YeyaObj, new string[] { "1-3" } },
	};

	/// <summary>
	/// Empty rather than null, so ListTaskCanFight always hands callers a dictionary they can
	/// iterate.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanFight = new Dictionary<Wuping, string[]>();

	/// <summary>
	/// Keyed by TaskType rather than by item, unlike the other task tables.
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
	/// FireWood, Shiban and ShuihuluHua can be found here although no task table lists them.
	/// </summary>
	private static List<Wuping> couldFindWupings = new List<Wuping>() {
		Wuping.FireWood, Wuping.HardLittleWood, Wuping.FireGrass, Wuping.Tengtiao, Wuping.Shuzhi,
		Wuping.SharpStone, Wuping.ZhuziTree, Wuping.Shupi, Wuping.Shiban, Wuping.YunshanLeaf,
		Wuping.GrassZushun, Wuping.GrassYecaomei, Wuping.Digua, Wuping.YunaiFresh, Wuping.Lajiao, Wuping.BigShuihulu, Wuping.ShuihuluHua,
		Wuping.FrogObject, Wuping.FishMeatFresh, Wuping.BirdObject, Wuping.YeyaObj, Wuping.XiaolongxiaFresh,
	};

	//minX|maxX|minZ|maxZ：陆地，南边的沼泽水域
	private static string[] landZone = new string[] { "-40|40|-15|40" };
	/// <summary>
	/// Spans x from -20 to 20 and z from -35 to -15, so its edge at z = -15 touches landZone's
	/// southern edge. Both arrays are declared before trapZone, and static initializers run in text
	/// order, so moving them below it would store nulls in trapZone.
	/// </summary>
	private static string[] swampZone = new string[] { "-20|20|-35|-15" };
	/// <summary>
	/// The three water traps share the swampZone array and the two bird traps share landZone, so
	/// these entries point to the same array objects.
	/// </summary>
	private static Dictionary<BuildThing, string[]> trapZone = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.SmallWaterTrap, swampZone },
		{ BuildThing.XiaTrap, swampZone },
		{ BuildThing.BigWaterTrap, swampZone },
		{ BuildThing.SmallBirdTrap, landZone },
		{ BuildThing.BigBirdTrap, landZone },
	};

	/// <summary>
	/// Every catch listed here has an odds entry in trapCatchProbability, and the five keys are the
	/// same five traps as in trapZone.
	/// </summary>
	private static Dictionary<BuildThing, Wuping[]> trap2Wuping = new Dictionary<BuildThing, Wuping[]>() {
		{ BuildThing.SmallWaterTrap, new Wuping[] { Wuping.LittleFishMeat, Wuping.ShrimpMeat, Wuping.HuangshanFresh } },
		{ BuildThing.XiaTrap, new Wuping[] { Wuping.XiaolongxiaFresh, Wuping.ShrimpMeat, Wuping.HuangshanFresh } },
		{ BuildThing.BigWaterTrap, new Wuping[] { Wuping.NianyuFresh, Wuping.FishMeatFresh } },
		{ BuildThing.SmallBirdTrap, new Wuping[] { Wuping.BirdObject } },
		{ BuildThing.BigBirdTrap, new Wuping[] { Wuping.YeyaObj, Wuping.BirdObject } },
	};

	/// <summary>
	/// Values run from 0.3 to 0.6 and are set once per item. ShrimpMeat, HuangshanFresh and
	/// BirdObject each have a single value even though two traps can catch each of them.
	/// </summary>
	private static Dictionary<Wuping, float> trapCatchProbability = new Dictionary<Wuping, float>() {
		{ Wuping.LittleFishMeat, 0.5f },
		{ Wuping.ShrimpMeat, 0.5f },
		{ Wuping.HuangshanFresh, 0.3f },
		{ Wuping.XiaolongxiaFresh, 0.6f },
		{ Wuping.NianyuFresh, 0.4f },
		{ Wuping.FishMeatFresh, 0.4f },
		{ Wuping.BirdObject, 0.4f },
		{ Wuping.YeyaObj, 0.35f },
	};

	private static List<Wuping> baoxiangWupings = new List<Wuping>() {
		Wuping.Tengtiao, Wuping.ShuLine, Wuping.Shupi, Wuping.SharpStone, Wuping.HardLittleWood, Wuping.YunshanLeaf, Wuping.BambooBox, Wuping.Lajiao,
	};

	public override float[] GetHeathCutValue() {
		return heathCutValue;
	}

	/// <summary>
	/// Three thresholds in falling order: 90, then 80, then 70.
	/// </summary>
	public override float[] GetRainPropity() {
		return rainPropity;
	}

	public override string GetSceneSound() {
		return "Prefab/Sound/Scene4";
	}

	/// <summary>
	/// The player starts at the world origin.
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
		// The file is read only while newObjDatas is null. After a read that returns data, later
		// calls reuse the cached array; if the read returns null, it is attempted again on the
		// next call.
		if (newObjDatas == null) {
			newObjDatas = GameDataFileUtil.ReadPlaceDataFile("PlaceData/Zaoze");
		}
		return newObjDatas;
	}

	/// <summary>
	/// Keys are compared as floats by exact equality, so only a nest whose scale is exactly 1 finds
	/// the single four-point route, and all four points lie at height 0.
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
