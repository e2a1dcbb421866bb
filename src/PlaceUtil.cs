/*
 * Creates a level's place data and sorts its map objects from text lines into a grid keyed by
 * integer x, then z. LoadPlaceData picks the level's place component and reads its file once.
 * BuildAllThings reads the lines again and skips blank lines, comment lines and types with no
 * prefab. It then either records a first layout in the database or lays saved status and position
 * over the file values, before AddToGrid files each object.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/*
 * 地图数据文件（Resources下的文本，每关一个，由关卡类的ListNewObjDatas读入）的格式：
 * 每行一个地图物品，逗号分隔：
 *     tag,wpType,x,y,z,scale
 * tag    关内唯一的序号（数据库和changeObjs的键，发布后不要再改）
 * wpType PlaceConstants里的类型码（1-5地面和水，10-16隐藏任务，100+(int)Wuping物品，250+(int)Animals动物的家）
 * x,y,z  位置，小数点用"."
 * scale  缩放，负数为左右翻转，0为1；鸟窝(PlaceConstants.birdBirth)的scale是飞行路线的键(ListBirdPoints)
 * 空行和以#或//开头的行不读。
 */
public class PlaceUtil {

	/** 按关卡创建地图数据 **/
	public static BasePlace LoadPlaceData(int level) {
		BasePlace place;
		switch (level) {
		case 1:
			place = new GameObject("PlaceData_" + level).AddComponent<ConglinPlace>();
			break;
		case 2:
			place = new GameObject("PlaceData_" + level).AddComponent<CaoyuanPlace>();
			break;
		case 3:
			place = new GameObject("PlaceData_" + level).AddComponent<HaidaoPlace>();
			break;
		case 4:
			place = new GameObject("PlaceData_" + level).AddComponent<ZaozePlace>();
			break;
		// Every other level number, 0 included, gets no place data.
		default:
			return null;
		}
		//在主线程先读入地图文件，存档后的重建在后台线程里进行
		place.ListNewObjDatas();
		return place;
	}

	/**
	 * 把地图上的物品按(int)x,(int)z放进格子datas，再用数据库里的状态覆盖。
	 * isFirstBuild为false时在存档的后台线程里运行，不能用PlayerPrefs等主线程的东西。
	 */
	public static void BuildAllThings(Dictionary<int, Dictionary<int, List<PlaceParam>>> datas, Dictionary<float, Vector3[]> birdPoints, BasePlace place, bool isFirstBuild) {
		if (birdPoints != null) {
			// Each entry overwrites any value already stored under the same key; nothing is
			// removed from birdPoints.
			foreach (KeyValuePair<float, Vector3[]> pair in place.ListBirdPoints()) {
				birdPoints[pair.Key] = pair.Value;
			}
		}
		List<PlaceParam> all = new List<PlaceParam>();
		string[] lines = place.ListNewObjDatas();
		for (int i = 0; i < lines.Length; i++) {
			string line = lines[i].Trim();
			if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//")) {
				continue;
			}
			string[] vals = line.Split(',');
			// InvariantCulture keeps "." as the decimal point whatever the device locale.
			float type = float.Parse(vals[1], CultureInfo.InvariantCulture);
			//没有预制体的类型无法显示
			if (!PlaceConstants.prefabMap.ContainsKey(type)) {
				continue;
			}
			PlaceParam p = new PlaceParam();
			p.wpTag = vals[0].Trim();
			p.wpType = type;
			p.pos = new Vector3(float.Parse(vals[2], CultureInfo.InvariantCulture), float.Parse(vals[3], CultureInfo.InvariantCulture), float.Parse(vals[4], CultureInfo.InvariantCulture));
			p.scale = float.Parse(vals[5], CultureInfo.InvariantCulture);
			p.status = 0;
			p.prefabName = PlaceConstants.prefabMap[type];
			all.Add(p);
		}
		//第一次进入这一关：全部显示，并把需要刷新的物品写入数据库
		if (isFirstBuild && !SqliteUtil.IfLevelHasInit(GameData.gameLevel)) {
			AddToGrid(datas, all);
			SqliteUtil.InitSaveLevelData(GameData.gameLevel, datas);
			return;
		}
		//数据库里的状态和移动后的位置（缩放以文件为准）
		Dictionary<string, float[]> saved = SqliteUtil.GetLevelDatas(GameData.gameLevel);
		for (int i = 0; i < all.Count; i++) {
			if (saved.ContainsKey(all[i].wpTag)) {
				float[] f = saved[all[i].wpTag];
				// Saved rows hold the position at indices 2 to 4 and the status at 5, while the
				// scale stays as read from the file. Objects with no saved row keep status 0 and
				// their file position.
				all[i].status = (int)f[5];
				all[i].pos = new Vector3(f[2], f[3], f[4]);
			}
		}
		AddToGrid(datas, all);
	}

	private static void AddToGrid(Dictionary<int, Dictionary<int, List<PlaceParam>>> datas, List<PlaceParam> all) {
		for (int i = 0; i < all.Count; i++) {
			// The cast truncates toward zero, so x 0.5 and x -0.5 both fall into cell 0, and 3.7
			// falls into cell 3.
			int x = (int)all[i].pos.x;
			int z = (int)all[i].pos.z;
			if (!datas.ContainsKey(x)) {
				datas.Add(x, new Dictionary<int, List<PlaceParam>>());
			}
			if (!datas[x].ContainsKey(z)) {
				datas[x].Add(z, new List<PlaceParam>());
			}
			datas[x][z].Add(all[i]);
		}
	}
}
