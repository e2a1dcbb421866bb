/*
 * Keeps the game's save data in one local SQLite file through a shared, lazily opened DbAccess
 * connection and a shared reader. It covers placed map objects, saved placements, level tasks,
 * hidden tasks and daily food totals. Each public method opens the connection on demand through
 * InitDbAccess. Most finish with CloseReader and leave the connection open for the next caller;
 * InitDb, ListMyFinishTasks, DeleteLevelData and CloseDb close it and set db to null, so the next
 * call opens a new one. Methods build SQL from strings: text values get single quotes and
 * EscapeSql, and floats go through Num.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Mono.Data.Sqlite;

public class SqliteUtil
{
	 /// <summary>
	 /// Cached connection string, built once by GetConnStr; later calls return it without checking
	 /// the platform again.
	 /// </summary>
	 private static string connStr = null;

	 /// <summary>
	 /// The one shared connection. It is null until InitDbAccess creates it, and null again after
	 /// any method that closes it.
	 /// </summary>
	 private static DbAccess db;

	 /// <summary>
	 /// Last reader opened by any method. Each query overwrites it, so a method reads its rows to
	 /// the end before it starts another query.
	 /// </summary>
	 private static SqliteDataReader sqReader;

	 /**
	  * 获取数据库连接串
	  * string connectionString
	  */    
     private static string GetConnStr(string connectionString) {
		// The first name passed in wins: once connStr is set, a different connectionString is
		// ignored.
		if(connStr != null) {
			return connStr;
		}
		// On Android and iOS the file sits under persistentDataPath, and iOS uses the "URI=file:"
		// form. Every other platform, including the editor, puts it next to the game data under
		// dataPath.
		if(RuntimePlatform.Android.Equals(Application.platform)) {
			connStr = "Data Source=" + Application.persistentDataPath + "/" + connectionString + ".db";
		} else if(RuntimePlatform.IPhonePlayer.Equals(Application.platform)) {
			connStr = "URI=file:" + Application.persistentDataPath + "/" + connectionString + ".db";
		} else {
			connStr = "Data Source=" + Application.dataPath + "/" + connectionString + ".db";
		}
		return connStr;
	 }

    /**
     * 转义SQL字符串中的单引号
     */
	private static string EscapeSql(string value) {
		// Null becomes an empty string, so a quoted value still reads as '' in the SQL.
		if(value == null) {
			return string.Empty;
		}
		// Doubling each quote keeps it inside the SQL literal: O'Neil becomes O''Neil.
		return value.Replace("'", "''");
	}

    /**
     * 小数写成带小数点的文本（与设备的区域设置无关），坐标之间用逗号分隔
     */
	private static string Num(float value) {
		// The invariant culture always writes "1.5" and never "1,5". That keeps SQL numbers valid
		// and keeps the commas that split "x,y,z" in extroInfo unambiguous.
		return value.ToString(CultureInfo.InvariantCulture);
	}

    /**
     * 初始化DB连接
     */
	private static void InitDbAccess() {
		// Elsewhere than on the save thread, the save still writing finishes first: it closes the
		// one connection when it is done.
		if(PlaceManager.save != null && PlaceManager.save != System.Threading.Thread.CurrentThread) {
			// Join blocks until that thread ends, so a save must not wait on the calling thread or
			// the two would deadlock.
			PlaceManager.save.Join();
		}
		if(db == null) {
			// The name maps to the file marooned_with_ed.db through GetConnStr.
			db = new DbAccess(GetConnStr("marooned_with_ed"));
		}
	}

    /**
     * 初始化db
     */
	public static void InitDb() {
		// The schema version stored in prefs decides what to build, so the tables and seed rows
		// are created once per install.
		int gameVersion = PrefsUtil.GetGameVersion();
		if(gameVersion >= Constants.VersionCurrent) {
			return;
		}
       
		// When the stored version is between Version1_0 and VersionCurrent, the connection is only
		// opened here and then closed below.
		InitDbAccess();
		if(gameVersion < Constants.Version1_0) {
			//物品数据表
			db.CreateTable("marooned_wuping_data", new string[]{"level", "wpType", "wpTag", "scale", "x", "y", "z", "extroInfo", "status", "lastDay", "nextDay"}, new string[]{"integer", "text", "text", "integer", "real", "real", "real", "text", "integer", "integer", "integer"});
			//场景存储数据表
			db.CreateTable("marooned_level_save", new string[]{"level", "wpName", "x", "y", "z", "saveData", "lastPutDay", "checkPutDay", "isEnd", "newInsert"}, new string[]{"integer", "text", "real", "real", "real", "text", "integer", "integer", "integer", "integer"});
			//关卡任务数据表
			db.CreateTable("marooned_task_save", new string[]{"weather", "taskType", "wuping", "buildThing", "currentNum", "totalNum", "diff", "addGoldRadish", "addShiwu", "addWater", "addTili", "addHealth", "status", "level", "doneTime"}, new string[]{"integer", "text", "text", "text", "integer", "integer", "integer", "integer", "integer", "integer", "integer", "integer", "integer", "integer", "integer"});
			
			//没有数据插入关卡数据
			sqReader = db.SelectNoWhere("marooned_task_save", new string[]{"count(*) as num"});
			// count(*) yields one row, so the loop leaves that row's count in num; it stays 0 if
			// no row comes back.
			int num = 0;
			while (sqReader.Read()) {
				num = sqReader.GetInt32(sqReader.GetOrdinal ("num"));
			}
			// Seeds the starting tasks only into an empty table, so running this again does not
			// duplicate them.
			if(num < 1) {
				// Values follow the column order of marooned_task_save. This row is a
				// BuildSomeThing task for Lubiao with totalNum 1, diff 1, addGoldRadish 2, status
				// 0 (open) and level 1. Text goes in quoted, numbers bare.
				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'Lubiao'", "0", "1", "1", "2", "0", "0", "0", "0", "0", "1", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'GreenHouse'", "0", "1", "3", "8", "0", "0", "0", "0", "0", "1", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'Fire'", "0", "1", "2", "5", "0", "0", "0", "0", "0", "1", "0"});

				// Twelve seed rows in all: three for level 1, three for level 2, three for level 3
				// and three for level 4, by the second-to-last value.
				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'Houmianbao'", "''", "0", "3", "1", "2", "0", "0", "0", "0", "0", "2", "0"});

				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'Wadiqi'", "0", "1", "2", "4", "0", "0", "0", "0", "0", "2", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'HighTool'", "0", "1", "3", "6", "0", "0", "0", "0", "0", "2", "0"});

				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'Beilei'", "''", "0", "5", "2", "4", "0", "0", "0", "0", "0", "3", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'Haicao'", "''", "0", "5", "2", "4", "0", "0", "0", "0", "0", "3", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'YeziGuoshi'", "''", "0", "4", "2", "4", "0", "0", "0", "0", "0", "3", "0"});

				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'YunshanLeaf'", "''", "0", "15", "3", "8", "0", "0", "0", "0", "0", "4", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'GetSomeThing'", "'Tengtiao'", "''", "0", "2", "1", "2", "0", "0", "0", "0", "0", "4", "0"});
				db.InsertInto("marooned_task_save", new string[]{"0", "'BuildSomeThing'", "''", "'YunshanLeafHouse'", "0", "1", "3", "8", "0", "0", "0", "0", "0", "4", "0"});
			}

			//隐藏任务存储数据
			db.CreateTable("marooned_hide_task_save", new string[]{"taskKey", "end", "extraInfo"}, new string[]{"text", "integer", "text"});
			//每日快照
			db.CreateTable("marooned_food_history", new string[]{"level", "day", "meatFood", "fruitFood", "co3Food"}, new string[]{"integer", "integer", "real", "real", "real"});

			// The version is recorded only after every table and seed row is written.
			PrefsUtil.SetGameVersion(Constants.Version1_0);
		} 

		// The connection is closed and dropped, so the next InitDbAccess opens a fresh one.
		db.CloseSqlConnection();
		db = null;
	}

    /**
     * 判断关卡是否已初始化
     */
    public static bool IfLevelHasInit(int level) {
        // Any status above 0 counts as initialised, including the 2 set by SaveTrainPlayOK for
        // level 0.
        if (PrefsUtil.GetLevelStatus(level) > 0) {
            return true;
        }
        return false;
    }

    /**
     * 初始化等级下数据
     */
    public static void InitSaveLevelData(int level, Dictionary<int, Dictionary<int, List<PlaceParam>>> datas) {
		InitDbAccess();
		//初始化地图
		foreach(KeyValuePair<int, Dictionary<int, List<PlaceParam>>> vs1 in datas) {
			foreach(KeyValuePair<int, List<PlaceParam>> vs2 in vs1.Value) {
				for(int i=0; i<vs2.Value.Count; i++) {
					// Only types listed in PlaceConstants.flushMap are stored; all others are
					// skipped.
					if(!PlaceConstants.flushMap.ContainsKey(vs2.Value[i].wpType)) {
						continue;
					}
					string extroInfo = string.Empty;
					// For types in needSaveOldPos the starting position is also kept as text, for
					// example "12.5,3,-40", which SavingChangeData later splits on commas to
					// restore it.
					if(PlaceConstants.needSaveOldPos.Contains(vs2.Value[i].wpType)) {
						extroInfo = Num(vs2.Value[i].pos.x) + "," + Num(vs2.Value[i].pos.y) + "," + Num(vs2.Value[i].pos.z);
					}
					// New rows start with status 0 and lastDay and nextDay at 0.
					db.InsertInto("marooned_wuping_data", new string[]{level+string.Empty, "'"+vs2.Value[i].wpType+"'", "'"+EscapeSql(vs2.Value[i].wpTag)+"'", Num(vs2.Value[i].scale), Num(vs2.Value[i].pos.x), Num(vs2.Value[i].pos.y), Num(vs2.Value[i].pos.z), "'"+extroInfo+"'", "0", "0", "0"});
				}
			}
		}

		// The level is marked only after every insert has run.
		PrefsUtil.SetLevelStatus(level, 1);
		db.CloseReader();
	}


    /**
     * 场景物品基础数据
     * 返回：wpTag, float[]{wpType, scale, position.x, position.y, position.z, status}
     */	
    public static Dictionary<string, float[]> GetLevelDatas(int level) {
		Dictionary<string, float[]> data = new Dictionary<string, float[]>();
		InitDbAccess();
		sqReader = db.SelectWhere("marooned_wuping_data", new string[]{"wpType", "x", "y", "z", "status", "wpTag", "nextDay", "scale"}, new string[]{"level"}, new string[]{"="}, new string[]{level+string.Empty});
		while(sqReader.Read()){
			string tags = sqReader.GetString(5);
			if(data.ContainsKey(tags)) {
				continue;
			}
			int status = sqReader.GetInt32(4);
			// A row with status 1 goes back to 0 once its nextDay has come and
			// PlaceManager.instance.IfAwayFromVe3 returns true for its stored position. Only the
			// returned array changes here; the database keeps status 1.
			if(status == 1 && sqReader.GetInt32(6) <= HealthManager.instance.dayNum && PlaceManager.instance.IfAwayFromVe3(new Vector3(sqReader.GetFloat(1), sqReader.GetFloat(2), sqReader.GetFloat(3)))) {
				status = 0;
			}
			// wpType is stored as text and parsed back to a float. Array slots are 0 type, 1
			// scale, 2 to 4 position, 5 status.
			data.Add(tags, new float[]{Convert.ToSingle(sqReader.GetString(0)), sqReader.GetInt32(7), sqReader.GetFloat(1), sqReader.GetFloat(2), sqReader.GetFloat(3), status});
		}
		db.CloseReader();
		return data;
	}

    /**
     * 以场景为单位列出来需要刷新的物品数据
     * 返回：字典<物品Tag, PlaceChange>
     */
    public static Dictionary<string, PlaceChange> ListChangeObjCanShowData(int level) {
		InitDbAccess();
		Dictionary<string, PlaceChange> data = new Dictionary<string, PlaceChange>();
		sqReader = db.SelectWhere("marooned_wuping_data", new string[]{"wpType", "wpTag", "lastDay", "nextDay", "x", "y", "z"}, new string[]{"level", "nextDay", "status"}, new string[]{"=", "<=", "="}, new string[]{level+string.Empty, HealthManager.instance.dayNum+string.Empty, "1"});
		while(sqReader.Read()){
			string wpTag = sqReader.GetString(1);
			if(data.ContainsKey(wpTag)) {
				continue;
			}
			PlaceChange changeObj = new PlaceChange();
			changeObj.status = 1;
			changeObj.wpType = Convert.ToSingle(sqReader.GetString(0));
			changeObj.beChangeDay = sqReader.GetInt32(2);
			changeObj.beRelifeNextDay = sqReader.GetInt32(3);
			changeObj.newPos = new Vector3(sqReader.GetFloat(4), sqReader.GetFloat(5), sqReader.GetFloat(6));
			data.Add(wpTag, changeObj);
		}
		db.CloseReader();
		return data;
	}

    /**
     * 存储变化场景物品数据
     */	
    public static void SavingChangeData(int level, Dictionary<string, PlaceChange> changeObjs) {
		// An empty map returns before any connection is opened.
		if(changeObjs.Count == 0) {
			return;
		}
		InitDbAccess();
		foreach(KeyValuePair<string, PlaceChange> vs in changeObjs) {
			// Objects that can come back at their old spot take this branch. Status 0 stores the
			// new position, and any other status restores the position kept in extroInfo.
			if(PlaceConstants.needSaveOldPos.Contains(vs.Value.wpType)) {                     //需要恢复不同位置的
				if(vs.Value.status == 0) {                                      //把功用消失
					db.UpdateInto("marooned_wuping_data", new string[]{"status", "x", "y", "z"}, new string[]{string.Empty+vs.Value.status, Num(vs.Value.newPos.x), Num(vs.Value.newPos.y), Num(vs.Value.newPos.z)}, "level="+level+" and wpTag = '"+EscapeSql(vs.Key)+"'");
				} else {
					// Only the first row of the tag is used, because of the break below.
					sqReader = db.SelectWhere("marooned_wuping_data", new string[]{"extroInfo"}, new string[]{"level", "wpTag"}, new string[]{"=", "="}, new string[]{level+string.Empty, vs.Key+string.Empty});
					while(sqReader.Read()) {
						string posInfo = sqReader.GetString(0);
						if(posInfo != null) {
							string[] position = posInfo.Split(new char[]{','});
							// The text must split into at least three parts; otherwise nothing is
							// written for this tag.
							if(position.Length > 2) {
								// The object comes back (status 0, old position, lastDay and
								// nextDay set to today) only when its revive day has come and
								// IfAwayFromVe3 returns true for the old position. Otherwise it
								// stays changed with the caller's days.
								if(vs.Value.beRelifeNextDay <= HealthManager.instance.dayNum && PlaceManager.instance.IfAwayFromVe3(new Vector3(float.Parse(position[0], CultureInfo.InvariantCulture), float.Parse(position[1], CultureInfo.InvariantCulture), float.Parse(position[2], CultureInfo.InvariantCulture)))) {
									// The split strings go back unchanged because they were
									// written by Num in invariant form.
									db.UpdateInto("marooned_wuping_data", new string[]{"status", "x", "y", "z", "lastDay", "nextDay"}, new string[]{"0", position[0], position[1], position[2], HealthManager.instance.dayNum+string.Empty, HealthManager.instance.dayNum+string.Empty}, "level="+level+" and wpTag = '"+EscapeSql(vs.Key)+"'");
								} else {
									db.UpdateInto("marooned_wuping_data", new string[]{"status", "x", "y", "z", "lastDay", "nextDay"}, new string[]{"1", position[0], position[1], position[2], vs.Value.beChangeDay+string.Empty, vs.Value.beRelifeNextDay+string.Empty}, "level="+level+" and wpTag = '"+EscapeSql(vs.Key)+"'");
								}
							}
						}
						break;
					}
				}
			} else {                                                        //不需要恢复不同位置，但是要隐藏的
				// A changed object that is due comes back only if IfAwayFromVe3 returns true for
				// its stored position.
				if(vs.Value.status == 1 && vs.Value.beRelifeNextDay <= HealthManager.instance.dayNum) {
					bool isCanReback = true;
					sqReader = db.SelectWhere("marooned_wuping_data", new string[]{"x", "y", "z"}, new string[]{"level", "wpTag"}, new string[]{"=", "="}, new string[]{level+string.Empty, vs.Key+string.Empty});
					while(sqReader.Read()) {
						float x = sqReader.GetFloat(0);
						float y = sqReader.GetFloat(1);
						float z = sqReader.GetFloat(2);
						if(!PlaceManager.instance.IfAwayFromVe3(new Vector3(x, y, z))) {
							isCanReback = false;
						}
						break;
					}
					
					if(isCanReback) {
						// This changes the caller's PlaceChange objects, so the caller sees the
						// object as back with today's day numbers.
						vs.Value.status = 0;
						vs.Value.beRelifeNextDay = HealthManager.instance.dayNum;
						vs.Value.beChangeDay = HealthManager.instance.dayNum;
					}
				}
				// Runs for every object in this branch, due or not, so the status and days passed
				// in always reach the database.
				db.UpdateInto("marooned_wuping_data", new string[]{"status", "lastDay", "nextDay"}, new string[]{string.Empty+vs.Value.status, string.Empty+vs.Value.beChangeDay, string.Empty+vs.Value.beRelifeNextDay}, "level="+level+" and wpTag = '"+EscapeSql(vs.Key)+"'");
			}
		}
		db.CloseReader();
	}

    /**
     * 列出某个关卡中的存储数据
     */	
    public static List<PlaceSave> ListMySaveingData(int level) {
		InitDbAccess();
		sqReader = db.SelectWhere("marooned_level_save", new string[]{"wpName", "x", "y", "z", "saveData", "lastPutDay", "checkPutDay", "isEnd", "newInsert"}, new string[]{"level"}, new string[]{"="}, new string[]{level+string.Empty});
		List<PlaceSave> datas = new List<PlaceSave>();
		List<PlaceSave> olddatas = new List<PlaceSave>();
		while(sqReader.Read()){
			int newInsert = sqReader.GetInt32(8);
			PlaceSave p = new PlaceSave();
			p.wpName = sqReader.GetString(0);
			p.x = sqReader.GetFloat(1);
			p.y = sqReader.GetFloat(2);
			p.z = sqReader.GetFloat(3);
			p.saveData = sqReader.GetString(4);
			p.lastPutDay = sqReader.GetInt32(5);
			p.checkPutDay = sqReader.GetInt32(6);
			p.isEnd = sqReader.GetInt32(7);
			// The flag comes from SaveingMyData, which marks the rows it has just written as 1.
			if(newInsert > 0) {
				datas.Add(p);
			} else {
				olddatas.Add(p);
			}
		}
		db.CloseReader();
		if(datas.Count > 0) {
			return datas;
		}
		return olddatas;
	}

    /**
     * 存储变化的场景摆放物品
     */	
    public static void SaveingMyData(int level, List<PlaceSave> datas) {
		InitDbAccess();
		db.UpdateInto("marooned_level_save", new string[]{"newInsert"}, new string[]{"0"}, "level='"+level+"'");
				
		// An empty list leaves nothing flagged 1, so the delete clears every saved placement of
		// the level.
		for(int i=0;i<datas.Count;i++){
			db.InsertInto("marooned_level_save", new string[]{level+string.Empty, "'"+EscapeSql(datas[i].wpName)+"'", Num(datas[i].x), Num(datas[i].y), Num(datas[i].z), "'"+EscapeSql(datas[i].saveData)+"'", datas[i].lastPutDay+string.Empty, datas[i].checkPutDay+string.Empty, datas[i].isEnd+string.Empty, "1"});
		}
		
		db.Delete("marooned_level_save", new string[]{"level", "newInsert"}, new string[]{level+string.Empty, "0"});

		db.CloseReader();
	}

    /**
     * 读取level关卡的任务
     */	
    public static List<TaskParam> ListMyTasks(int level) {
		InitDbAccess();
		sqReader = db.SelectWhere("marooned_task_save", new string[]{"weather", "taskType", "wuping", "buildThing", "currentNum", "totalNum", "diff", "addGoldRadish", "addShiwu", "addWater", "addTili", "addHealth"}, new string[]{"status", "level"}, new string[]{"=", "="}, new string[]{"0", level+string.Empty});
		List<TaskParam> datas = new List<TaskParam>();
		while(sqReader.Read()){
			TaskParam x = new TaskParam();
			x.weather = sqReader.GetInt32(0);
			// A name that is not defined in the enum is skipped and the field keeps its default.
			// The empty wuping text in BuildSomeThing rows is one such case.
			if(Enum.IsDefined(typeof(TaskType), sqReader.GetString(1))){
				TaskType tt = (TaskType)System.Enum.Parse(typeof(TaskType), sqReader.GetString(1));
				x.taskType = tt;
			}
			if(Enum.IsDefined(typeof(Wuping), sqReader.GetString(2))){
				Wuping wp = (Wuping)System.Enum.Parse(typeof(Wuping), sqReader.GetString(2));
				x.wp = wp;
			}
			if(Enum.IsDefined(typeof(BuildThing), sqReader.GetString(3))){
				BuildThing bt = (BuildThing)System.Enum.Parse(typeof(BuildThing), sqReader.GetString(3));
				x.bt = bt;
			}
			x.currentNum = sqReader.GetInt32(4);
			x.totalNum = sqReader.GetInt32(5);
			x.diff = sqReader.GetInt32(6);
			x.addGoldRadish = sqReader.GetInt32(7);
			x.addShiwu = sqReader.GetInt32(8);
			x.addWater = sqReader.GetInt32(9);
			x.addTili = sqReader.GetInt32(10);
			x.addHealth = sqReader.GetInt32(11);
			
			datas.Add(x);
		}
		db.CloseReader();
		return datas;
	}

    /**
     * 保存任务[当前关卡的]
     */	
    public static void SaveMyTasks(List<TaskParam> tasks, int level) {
		InitDbAccess();
		db.Delete("marooned_task_save", new string[]{"status", "level"}, new string[]{"0", level+string.Empty});
		for(int i=0;i<tasks.Count;i++){
			string status = "1";
			string doneTime = "0";
			// Reaching totalNum finishes the task: status becomes 1 and doneTime gets the local
			// time as a 12-digit yyyyMMddHHmm number.
			if(tasks[i].currentNum < tasks[i].totalNum){
				status = "0";
			} else {
				doneTime = System.DateTime.Now.ToString("yyyyMMddHHmm");
			}
			db.InsertInto("marooned_task_save", new string[]{tasks[i].weather+string.Empty, "'"+tasks[i].taskType.ToString()+"'", "'"+tasks[i].wp+"'", "'"+tasks[i].bt+"'", tasks[i].currentNum+string.Empty, tasks[i].totalNum+string.Empty, tasks[i].diff+string.Empty, tasks[i].addGoldRadish+string.Empty, tasks[i].addShiwu+string.Empty, tasks[i].addWater+string.Empty, tasks[i].addTili+string.Empty, tasks[i].addHealth+string.Empty, status, level+string.Empty, doneTime});
		}
		db.CloseReader();
	}
	/**
	 * 找出当前位置附近的脚印/味道
	 * wpType：脚印/味道
	 */
	public static Dictionary<string, Vector3> ListMyFindThings(float[] wpType, Vector3 myPos) {
		Dictionary<string, Vector3> datas = new Dictionary<string, Vector3>();
		Dictionary<string, float> distanceMap = new Dictionary<string, float>();
		// An empty type array returns an empty map before any connection is opened.
		if(wpType.Length < 1) {
			return datas;
		}
		InitDbAccess();
		if(wpType.Length == 1) {
			// One type is matched with "=". Each query reads at most 80 rows, so objects past that
			// limit are never seen.
			sqReader = db.SelectWhereLimit("marooned_wuping_data", new string[]{"wpTag", "x", "y", "z"}, new string[]{"level", "wpType", "status"}, new string[]{"=", "=", "="}, new string[]{GameData.gameLevel+string.Empty, wpType[0]+string.Empty, "0"}, 80);
		} else {
			// Several types become an "in" list. For types 3 and 5 the text is ('3','5').
			string typesString = "(";
			for(int i=0;i<wpType.Length;i++) {
				if(i == wpType.Length-1) {
					typesString += ("'"+wpType[i]+"'");
				} else {
					typesString += ("'"+wpType[i]+"',");
				}
			}
			typesString += ")";
			sqReader = db.SelectWhereLimit("marooned_wuping_data", new string[]{"wpTag", "x", "y", "z"}, new string[]{"level", "wpType", "status"}, new string[]{"=", "in", "="}, new string[]{GameData.gameLevel+string.Empty, typesString, "0"}, 80);
		}
		int num = 0;
		while(sqReader.Read()){
			string wpTag = sqReader.GetString (0);
			// Objects already present in PlaceManager.instance.changeObjs are left out.
			if(PlaceManager.instance.changeObjs.ContainsKey(wpTag)) {
				continue;
			}
			float x = sqReader.GetFloat (1);
			float z = sqReader.GetFloat (3);
			// Nearness is a square test on x and z only: both must be within 75 units, and height
			// does not count.
			if(Math.Abs(x - myPos.x) < 75 && Math.Abs(z - myPos.z) < 75) {
				// The casts truncate toward zero, so 12.7 gives cell 12 and -3.4 gives -3. These
				// are the keys used to look the object up in showObjs.
				int wx = (int)x;
				int wz = (int)z;
				
				bool isTaken = false;
				if (PlaceManager.instance.showObjs.ContainsKey (wx)) {
					if (PlaceManager.instance.showObjs [wx].ContainsKey (wz)) {
						for (int j=0; j<PlaceManager.instance.showObjs[wx][wz].Count; j++) {
							// An object shown in that cell with this tag but inactive counts as
							// taken and is skipped.
							if (wpTag.Equals (PlaceManager.instance.showObjs [wx] [wz] [j].nameTag) && !PlaceManager.instance.showObjs [wx] [wz] [j].gameObject.activeSelf) {
								isTaken = true;
								break;
							}
						}
					}
				}
				if(isTaken) {
					continue;
				}
				distanceMap.Add(wpTag, Vector3.Distance(myPos, new Vector3(x, sqReader.GetFloat(2), z)));
				datas.Add(wpTag, new Vector3(x, sqReader.GetFloat(2), z));
				
			}
		}
		db.CloseReader();
		// Candidates are sorted by true 3D distance from myPos, nearest first.
		List<KeyValuePair<string, float>> mapList = new List<KeyValuePair<string, float>>(distanceMap);
		mapList.Sort(delegate(KeyValuePair<string, float> s1, 
		                      KeyValuePair<string, float> s2) 
		            {
			return s1.Value.CompareTo(s2.Value);
		});
		distanceMap.Clear();
		Dictionary<string, Vector3> returnDatas = new Dictionary<string, Vector3>();
		foreach (KeyValuePair<string, float> kvp in mapList) {           
			if(datas.ContainsKey(kvp.Key)) {
				returnDatas.Add(kvp.Key, datas[kvp.Key]);
			}
			// num is tested before it is incremented, so the break comes on the seventh pass:
			// entries for num 0 through 6 are added, at most seven.
			if(num ++ > 5) {
				break;
			}
		}
		return returnDatas;
	}

    /**
     * 读取隐藏关卡信息
     */	
    public static Dictionary<HideTask, int> ListMyHideTasks(HideTask[] tasks) {
		Dictionary<HideTask, int> data = new Dictionary<HideTask, int>();
		if(tasks != null) {
			InitDbAccess();
			for(int i=0;i<tasks.Length;i++) {
				sqReader = db.SelectWhere("marooned_hide_task_save", new string[]{"end"}, new string[]{"taskKey"}, new string[]{"="}, new string[]{tasks[i].ToString()});
				bool found = false;
				while(sqReader.Read()){
					// Only the first matching row is read.
					data.Add(tasks[i], sqReader.GetInt32(0));
					found = true;
					break;
				}
				if(!found) {
					data.Add(tasks[i], 0);
				}
			}
			db.CloseReader();
		}
		return data;
	}

    /**
     * 存储隐藏关卡信息
     */	
    public static void SaveMyHideTasks(Dictionary<HideTask, int> myHideTasks) {
		InitDbAccess();

		foreach(KeyValuePair<HideTask, int> vs in myHideTasks) {
			// Values of 0 or below are never written.
			if(vs.Value > 0) {
				sqReader = db.SelectWhere("marooned_hide_task_save", new string[]{"end"}, new string[]{"taskKey"}, new string[]{"="}, new string[]{vs.Key.ToString()});
				bool found = false;
				while(sqReader.Read()){
					int end = sqReader.GetInt32(0);
					// The stored value only grows. With 2 stored, a new 3 updates it to 3 and a
					// new 1 leaves it at 2.
					if(vs.Value > end) {
						db.UpdateInto("marooned_hide_task_save", new string[]{"end"}, new string[]{string.Empty+vs.Value}, "taskKey='"+vs.Key.ToString()+"'");
					}
					found = true;
					break;
				}
				if(!found) {
					// A task seen for the first time is inserted with an empty extraInfo.
					db.InsertInto("marooned_hide_task_save", new string[]{"'"+vs.Key.ToString()+"'", vs.Value+string.Empty, "''"});
				}
			}
		}

		db.CloseReader();
	}

	

    /**
     * 已完成训练场
     */	
    public static void SaveTrainPlayOK() {
		// Level 0 stands for the training ground here. Status 2 also makes IfLevelHasInit(0)
		// return true.
		PrefsUtil.SetLevelStatus(0, 2);
	}

    /**
     * 更新基地食物记录
     */	
    public static void SaveMyFoodHistory(int gameLevel, Dictionary<int, PlaceFood> foodHistory) {
		InitDbAccess();
		foreach(KeyValuePair<int, PlaceFood> vs in foodHistory) {
			sqReader = db.SelectWhere("marooned_food_history", new string[]{"meatFood", "fruitFood", "co3Food"}, new string[]{"level", "day"}, new string[]{"=", "="}, new string[]{gameLevel+string.Empty, vs.Key+string.Empty});
			bool found = false;
			while(sqReader.Read()) {
				// Adds to what is stored: a stored meatFood of 1.5 plus 2 gives 3.5.
				float meatFood = sqReader.GetFloat(0) + vs.Value.meatFoodValue;
				float fruitFood = sqReader.GetFloat(1) + vs.Value.fruitFoodValue;
				float co3Food = sqReader.GetFloat(2) + vs.Value.co3FoodValue;
				db.UpdateInto("marooned_food_history", new string[]{"meatFood", "fruitFood", "co3Food"}, new string[]{Num(meatFood), Num(fruitFood), Num(co3Food)}, "day='"+vs.Key+"' and level = '"+gameLevel+"'");
				found = true;
				break;
			}
			if(!found) {
				db.InsertInto("marooned_food_history", new string[]{"'"+gameLevel+"'", vs.Key+string.Empty, Num(vs.Value.meatFoodValue), Num(vs.Value.fruitFoodValue), Num(vs.Value.co3FoodValue)});
			}
		}
		db.CloseReader();
	}
	
    /**
     * 获取快照记录
     */	
    public static List<PlaceFood> ListMyFoodHistory(int gameLevel, int startDay, int endDay) {
		List<PlaceFood> foods = new List<PlaceFood>();
		InitDbAccess();
		// Both day bounds are exclusive. startDay 3 and endDay 7 return days 4, 5 and 6.
		sqReader = db.SelectWhere("marooned_food_history", new string[]{"meatFood", "fruitFood", "co3Food"}, new string[]{"level", "day", "day"}, new string[]{"=", ">", "<"}, new string[]{gameLevel+string.Empty, startDay+string.Empty, endDay+string.Empty});
		while(sqReader.Read()) {
			PlaceFood p = new PlaceFood();
			p.meatFoodValue = sqReader.GetFloat(0);
			p.fruitFoodValue = sqReader.GetFloat(1);
			p.co3FoodValue = sqReader.GetFloat(2);
			foods.Add(p);
		}
		db.CloseReader();
		return foods;
	}

    /**
     * 关闭数据库
     */	
    public static void CloseDb() {
		// It can be called more than once; the later calls do nothing.
		if(db != null) {
			db.CloseSqlConnection();
			db = null;
		}
	}

    /**
     * 读取完成的任务【按照时间倒序】
     */	
    public static List<TaskParam> ListMyFinishTasks() {
		InitDbAccess();
		// Finished tasks from every level, newest doneTime first, at most 200 rows.
		sqReader = db.SelectWhereOrderLimit("marooned_task_save", new string[]{"weather", "taskType", "wuping", "buildThing", "currentNum", "totalNum", "diff", "addGoldRadish", "addShiwu", "addWater", "addTili", "addHealth", "level", "doneTime"}, new string[]{"status"}, new string[]{"="}, new string[]{"1"}, " order by doneTime desc", 200);
		List<TaskParam> datas = new List<TaskParam>();
		while(sqReader.Read()){
			TaskParam x = new TaskParam();
			x.weather = sqReader.GetInt32(0);
			if(Enum.IsDefined(typeof(TaskType), sqReader.GetString(1))){
				TaskType tt = (TaskType)System.Enum.Parse(typeof(TaskType), sqReader.GetString(1));
				x.taskType = tt;
			}
			if(Enum.IsDefined(typeof(Wuping), sqReader.GetString(2))){
				Wuping wp = (Wuping)System.Enum.Parse(typeof(Wuping), sqReader.GetString(2));
				x.wp = wp;
			}
			if(Enum.IsDefined(typeof(BuildThing), sqReader.GetString(3))){
				BuildThing bt = (BuildThing)System.Enum.Parse(typeof(BuildThing), sqReader.GetString(3));
				x.bt = bt;
			}
			x.currentNum = sqReader.GetInt32(4);
			x.totalNum = sqReader.GetInt32(5);
			x.diff = sqReader.GetInt32(6);
			x.addGoldRadish = sqReader.GetInt32(7);
			x.addShiwu = sqReader.GetInt32(8);
			x.addWater = sqReader.GetInt32(9);
			x.addTili = sqReader.GetInt32(10);
			x.addHealth = sqReader.GetInt32(11);
			x.level = sqReader.GetInt32(12);
			// doneTime is read as a 64-bit value because a 12-digit yyyyMMddHHmm number does not
			// fit in an int.
			x.finishTime = sqReader.GetInt64(13);
			
			datas.Add(x);
		}

		// Unlike most readers here, this closes the whole connection, so the next call opens a new
		// one.
		db.CloseSqlConnection();
		db = null;
		
		return datas;
	}

    /**
     * 完成的任务数量 -- 做当前存档上限
     */	
    public static int GetFinishTaskCount() {
		InitDbAccess();
		int num = 0;
		// Counts finished tasks across every level.
		sqReader = db.SelectWhere("marooned_task_save", new string[]{"count(*) as num"}, new string[]{"status"}, new string[]{"="}, new string[]{"1"});
		while(sqReader.Read()){
			num = sqReader.GetInt32(sqReader.GetOrdinal ("num"));
		}
		db.CloseReader();
		return num;
	}

    /**
     * 清除指定关卡信息
     */
    public static void DeleteLevelData(int level) {
        InitDbAccess();
        db.Delete("marooned_food_history", new string[] { "level" }, new string[] { level + string.Empty });
        db.Delete("marooned_level_save", new string[] { "level" }, new string[] { level + string.Empty });
        db.Delete("marooned_wuping_data", new string[] { "level" }, new string[] { level + string.Empty });

		//同时清除指定关卡的收集卡关卡任务
		HideTask[] tasks = null;
		// A level with no entry in the map has no hidden tasks to clear.
		if (Constants.sceneHideTaskMap.ContainsKey(level)){
			tasks = Constants.sceneHideTaskMap[level];
		}

		if (tasks != null && tasks.Length > 0){
			for(int i=0;i<tasks.Length;i++){
				db.Delete("marooned_hide_task_save", new string[]{"taskKey"}, new string[]{"'" + tasks[i].ToString() + "'"});
			}
		}
		db.CloseReader();
		// The connection is closed after the deletes, so the next call starts a new one.
		db.CloseSqlConnection();
		db = null;
	}
}
