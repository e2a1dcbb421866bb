/*
 * Supplies the island level's fixed data to BasePlace through one override per kind of data. Every
 * table is a static field built once and shared by all instances, and each override returns that
 * same object, so callers see one shared copy and must not change it. Only the map lines are
 * loaded on demand: ListNewObjDatas reads them from the resource file on its first call and keeps
 * them in newObjDatas.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 第3关 海岛。地图文件 Resources/PlaceData/Haidao.txt，南边是海。
/// 隐藏任务：收集5颗海星、海鲜大餐（得到大龙虾后才能做）。
/// </summary>
public class HaidaoPlace : BasePlace {

	//淋雨、夜里在外面每隔多少秒扣一次体力
	private static float[] heathCutValue = new float[] { 15f, 35f };
	//暴雨、大雨、小雨的阈值，海岛多雨
	private static float[] rainPropity = new float[] { 93f, 87f, 80f };
	/// <summary>
	/// Fully opaque (alpha 1). Color is a struct, so GetCameraColor hands each caller its own copy.
	/// </summary>
	private static Color cameraColor = new Color(0.45f, 0.7f, 0.85f, 1f);

	//海鲜大餐在列表里，BuildManager等隐藏任务开始后才显示它
	private static List<int> objCanBuild = new List<int>() {
		(int)BuildThing.Fire, (int)BuildThing.GreenHouse, (int)BuildThing.StoneHouse, (int)BuildThing.Lubiao, (int)BuildThing.Guolvqi,
		(int)BuildThing.HandFire, (int)BuildThing.ProtectFire, (int)BuildThing.StoneKnife, (int)BuildThing.StoneAx,
		(int)BuildThing.BambooFork, (int)BuildThing.Gong, (int)BuildThing.Arrow, (int)BuildThing.ShuLine,
		(int)BuildThing.BambooBox, (int)BuildThing.ShupiBox,
		(int)BuildThing.SmallWaterTrap, (int)BuildThing.BigWaterTrap, (int)BuildThing.BigBirdTrap, (int)BuildThing.YeziTrap,
		(int)BuildThing.CookXunRou, (int)BuildThing.CookWaterLuyu, (int)BuildThing.CookSeaBirdDinner, (int)BuildThing.CookSercetPangxie,
		(int)BuildThing.CookDelisLongxia, (int)BuildThing.CookHaixianDacan,
	};

	//鸟窝的scale是路线的键
	private static Dictionary<float, Vector3[]> birdPoints = new Dictionary<float, Vector3[]>() {
		{ 1f, new Vector3[] { new Vector3(-14f, 0f, 8f), new Vector3(-4f, 0f, 15f), new Vector3(8f, 0f, 10f), new Vector3(0f, 0f, 3f) } },
	};

	/// <summary>
	/// Each task entry is one or two strings of two whole numbers joined by a hyphen, which this
	/// class passes on untouched.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanGet = new Dictionary<Wuping, string[]>() {
		{ Wuping.Beilei, new string[] { "3-1", "5-2" } },
		{ Wuping.Haicao, new string[] { "3-1", "5-2" } },
		{ Wuping.YeziGuoshi, new string[] { "2-1", "4-2" } },
		{ Wuping.PangxieFresh, new string[] { "1-2", "2-3" } },
		{ Wuping.YezixieFresh, new string[] { "1-3" } },
		{ Wuping.BigLeaf, new string[] { "6-1", "10-2" } },
		{ Wuping.Tengtiao, new string[] { "3-1", "5-2" } },
		{ Wuping.Shuzhi, new string[] { "3-1", "6-2" } },
		{ Wuping.HardLittleWood, new string[] { "2-1", "4-2" } },
		{ Wuping.FireGrass, new string[] { "3-1", "5-2" } },
		{ Wuping.SharpStone, new string[] { "1-1", "2-2" } },
		{ Wuping.ZhuziTree, new string[] { "1-1", "3-2" } },
		{ Wuping.Shupi, new string[] { "2-1", "4-2" } },
	};

	/// <summary>
	/// Dishes are keyed by Wuping here, while objCanBuild lists them as BuildThing values.
	/// CookHaixianDacan has no entry in this table.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanCook = new Dictionary<Wuping, string[]>() {
		{ Wuping.CookXunRou, new string[] { "1-2" } },
		{ Wuping.CookWaterLuyu, new string[] { "1-2" } },
		{ Wuping.CookSeaBirdDinner, new string[] { "1-3" } },
		{ Wuping.CookSercetPangxie, new string[] { "1-3" } },
		{ Wuping.CookDelisLongxia, new string[] { "1-3" } },
	};

	private static Dictionary<Wuping, string[]> taskCanEat = new Dictionary<Wuping, string[]>() {
		{ Wuping.Beilei, new string[] { "2-1", "4-2" } },
		{ Wuping.Haicao, new string[] { "2-1", "4-2" } },
		{ Wuping.YeziGuoshi, new string[] { "1-1", "2-1" } },
		{ Wuping.YeziGuorou, new string[] { "1-1" } },
		{ Wuping.FishMeatCanEat, new string[] { "1-2" } },
		{ Wuping.PangxieCanEat, new string[] { "1-2" } },
		{ Wuping.SeaLuyuCanEat, new string[] { "1-2" } },
		{ Wuping.HaixiaCanEat, new string[] { "1-2" } },
		{ Wuping.LittleFishMeat, new string[] { "2-1" } },
	};

	/// <summary>
	/// Every key here is also in objCanBuild. ShupiBox and the cooked dishes can be built but have
	/// no build task.
	/// </summary>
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
		{ BuildThing.BambooFork, new string[] { "1-2" } },
		{ BuildThing.Gong, new string[] { "1-3" } },
		{ BuildThing.Arrow, new string[] { "3-2" } },
		{ BuildThing.ShuLine, new string[] { "2-1", "4-2" } },
		{ BuildThing.BambooBox, new string[] { "1-1" } },
		{ BuildThing.SmallWaterTrap, new string[] { "1-1" } },
		{ BuildThing.BigWaterTrap, new string[] { "1-2" } },
		{ BuildThing.BigBirdTrap, new string[] { "1-2" } },
		{ BuildThing.YeziTrap, new string[] { "1-2" } },
	};

	//石头只能打死青蛙和四脚蛇，这一关都没有
	private static Dictionary<Wuping, string[]> toolStoneCatch = new Dictionary<Wuping, string[]>();

	/// <summary>
	/// FishMeatFresh and DalongxiaFresh are also yields of BigWaterTrap in trap2Wuping.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolZhuchaCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.FishMeatFresh, new string[] { "1-2", "2-3" } },
		{ Wuping.DalongxiaFresh, new string[] { "1-4" } },
	};

	private static Dictionary<Wuping, string[]> toolGongCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.BirdObject, new string[] { "1-3", "2-4" } },
	};

	/// <summary>
	/// Every key is a yield in trap2Wuping; the yields BirdObject, FishMeatFresh and DalongxiaFresh
	/// have no trap task here.
	/// </summary>
	private static Dictionary<Wuping, string[]> toolTrapCatch = new Dictionary<Wuping, string[]>() {
		{ Wuping.LittleFishMeat, new string[] { "2-1", "4-2" } },
		{ Wuping.HaixiaFresh, new string[] { "1-2", "3-3" } },
		{ Wuping.PangxieFresh, new string[] { "1-2" } },
		{ Wuping.SeaLuyuFresh, new string[] { "1-2" } },
		{ Wuping.HainiaoObj, new string[] { "1-3" } },
		{ Wuping.YezixieFresh, new string[] { "1-2" } },
	};

	/// <summary>
	/// Like toolStoneCatch, this is an empty table rather than null, so ListTaskCanFight and
	/// ListTaskCanToolStoneCatch always return a dictionary that can be read without a null check.
	/// </summary>
	private static Dictionary<Wuping, string[]> taskCanFight = new Dictionary<Wuping, string[]>();

	/// <summary>
	/// Keyed by TaskType instead of an item, for tasks that are counted by action rather than by
	/// picking something up.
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
	/// SeaStar appears in no task or trap table here; it is only in this list.
	/// </summary>
	private static List<Wuping> couldFindWupings = new List<Wuping>() {
		Wuping.BigLeaf, Wuping.FireWood, Wuping.HardLittleWood, Wuping.FireGrass, Wuping.Tengtiao, Wuping.Shuzhi,
		Wuping.SharpStone, Wuping.ZhuziTree, Wuping.Shupi, Wuping.Shiban,
		Wuping.YeziGuoshi, Wuping.Haicao, Wuping.Beilei, Wuping.SeaStar,
		Wuping.FishMeatFresh, Wuping.BirdObject, Wuping.PangxieFresh, Wuping.YezixieFresh, Wuping.DalongxiaFresh,
	};

	//minX|maxX|minZ|maxZ：陆地，南边的海
	private static string[] landZone = new string[] { "-40|40|-20|40" };
	/// <summary>
	/// Each zone is one string in the minX|maxX|minZ|maxZ form. The sea spans x -30 to 30 and z -40
	/// to -20, so it meets the land along z = -20, where the land is wider at x -40 to 40.
	/// </summary>
	private static string[] seaZone = new string[] { "-30|30|-40|-20" };
	/// <summary>
	/// Both water traps share the one seaZone array and both land traps the one landZone array, so
	/// changing a zone moves every trap that uses it.
	/// </summary>
	private static Dictionary<BuildThing, string[]> trapZone = new Dictionary<BuildThing, string[]>() {
		{ BuildThing.SmallWaterTrap, seaZone },
		{ BuildThing.BigWaterTrap, seaZone },
		{ BuildThing.BigBirdTrap, landZone },
		{ BuildThing.YeziTrap, landZone },
	};

	/// <summary>
	/// Every yield here has an entry in trapCatchProbability; keep the two tables in step when
	/// adding a yield.
	/// </summary>
	private static Dictionary<BuildThing, Wuping[]> trap2Wuping = new Dictionary<BuildThing, Wuping[]>() {
		{ BuildThing.SmallWaterTrap, new Wuping[] { Wuping.HaixiaFresh, Wuping.LittleFishMeat, Wuping.PangxieFresh } },
		{ BuildThing.BigWaterTrap, new Wuping[] { Wuping.SeaLuyuFresh, Wuping.DalongxiaFresh, Wuping.FishMeatFresh } },
		{ BuildThing.BigBirdTrap, new Wuping[] { Wuping.HainiaoObj, Wuping.BirdObject } },
		{ BuildThing.YeziTrap, new Wuping[] { Wuping.YezixieFresh } },
	};

	/// <summary>
	/// The values are per item, not shares of one trap: the small water trap's three add up to 1.4.
	/// DalongxiaFresh, at 0.15, has the lowest value.
	/// </summary>
	private static Dictionary<Wuping, float> trapCatchProbability = new Dictionary<Wuping, float>() {
		{ Wuping.HaixiaFresh, 0.5f },
		{ Wuping.LittleFishMeat, 0.5f },
		{ Wuping.PangxieFresh, 0.4f },
		{ Wuping.SeaLuyuFresh, 0.45f },
		{ Wuping.DalongxiaFresh, 0.15f },
		{ Wuping.FishMeatFresh, 0.4f },
		{ Wuping.HainiaoObj, 0.35f },
		{ Wuping.BirdObject, 0.3f },
		{ Wuping.YezixieFresh, 0.4f },
	};

	private static List<Wuping> baoxiangWupings = new List<Wuping>() {
		Wuping.Tengtiao, Wuping.ShuLine, Wuping.Shupi, Wuping.SharpStone, Wuping.HardLittleWood, Wuping.YeziGuoshi, Wuping.BambooBox, Wuping.Beilei,
	};

	public override float[] GetHeathCutValue() {
		return heathCutValue;
	}

	public override float[] GetRainPropity() {
		return rainPropity;
	}

	public override string GetSceneSound() {
		return "Prefab/Sound/Scene3";
	}

	/// <summary>
	/// The world origin lies inside landZone, 20 units north of the sea's edge at z = -20.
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
		// Read once and cached in the base class field. If the read returns null, the next call
		// reads the file again.
		if (newObjDatas == null) {
			newObjDatas = GameDataFileUtil.ReadPlaceDataFile("PlaceData/Haidao");
		}
		return newObjDatas;
	}

	/// <summary>
	/// Only a nest with scale exactly 1 has a route, since the float key must match exactly for the
	/// lookup to find it.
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
