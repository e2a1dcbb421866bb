/*
 * Exercises the SQLite save store through SqliteUtil's static methods against a real database
 * file, in a fresh data folder named by GAME_DATA_DIR for each test. The constructor closes any
 * open connection, clears the cached connection string by reflection, installs HealthManager and
 * PlaceManager instances on an inactive object, sets day 1 and level 1, and then calls InitDb.
 * Tests change dayNum between calls, because saved changes and what counts as due depend on the
 * current day. Dispose closes the database and deletes the folder. Obj, Grid and Food build the
 * inputs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The save store through SqliteUtil's public methods, as the game calls them, on a real SQLite file
// in a fresh data folder for each test.
public class SaveDataTests : IDisposable
{
	// A regrowing type, and one that is also put back at its spawn point.
	static readonly float Plant = PlaceConstants.flushMap.Keys.First(k => !PlaceConstants.needSaveOldPos.Contains(k));
	/// <summary>
	/// Enumerable.First throws if no type is in both sets, which would make every test in the class
	/// fail in the type initializer.
	/// </summary>
	static readonly float Movable = PlaceConstants.needSaveOldPos.First(k => PlaceConstants.flushMap.ContainsKey(k));
	/// <summary>
	/// xUnit creates a new instance for each test, so each test gets its own GUID-named folder.
	/// </summary>
	readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

	public SaveDataTests()
	{
		// Closes a connection that an earlier test may have left open before the data folder
		// changes.
		SqliteUtil.CloseDb();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
		// The connection string is kept for the process; a new data folder is a new start.
		typeof(SqliteUtil).GetField("connStr", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameObject managers = new GameObject("SaveDataManagers");
		// The object is made inactive before AddComponent, so Unity does not run the managers'
		// Awake.
		managers.SetActive(false);
		HealthManager.instance = managers.AddComponent<HealthManager>();
		PlaceManager.instance = managers.AddComponent<PlaceManager>();
		HealthManager.instance.dayNum = 1;
		GameData.gameLevel = 1;
		// As the level list does before any table is used.
		SqliteUtil.InitDb();
	}

	public void Dispose()
	{
		SqliteUtil.CloseDb();
		// Runs after CloseDb, so no connection still holds the database file while the folder is
		// deleted recursively.
		Directory.Delete(dataDir, true);
	}

	[Fact]
	public void FirstStartSeedsTheTasksOnce()
	{
		// The first InitDb seeds three tasks for level 1, in this order.
		Assert.Equal(new[] { BuildThing.Lubiao, BuildThing.GreenHouse, BuildThing.Fire }, SqliteUtil.ListMyTasks(1).Select(t => t.bt));
		// Calling InitDb again, and again after the stored game version is set to 0, must not add
		// a second set: each of levels 1 to 4 still has exactly three tasks.
		SqliteUtil.InitDb();
		PrefsUtil.SetGameVersion(0);
		SqliteUtil.InitDb();
		for (int level = 1; level <= 4; level++)
			Assert.Equal(3, SqliteUtil.ListMyTasks(level).Count);
		Assert.Equal(Wuping.Houmianbao, SqliteUtil.ListMyTasks(2)[0].wp);
		// A fresh store has no finished tasks, no placed things and no food history.
		Assert.Equal(0, SqliteUtil.GetFinishTaskCount());
		Assert.Empty(SqliteUtil.ListMySaveingData(1));
		Assert.Empty(SqliteUtil.ListMyFoodHistory(1, 0, 99));
	}

	[Fact]
	public void LevelDataComesBackPerLevel()
	{
		// Rock has type -1 and is not among what GetLevelDatas returns; only Tree'1 and Stone come
		// back for level 1.
		SqliteUtil.InitSaveLevelData(1, Grid(Obj("Tree'1", Plant, 10, 20), Obj("Stone", Movable, 30, 40), Obj("Rock", -1, 1, 1)));
		SqliteUtil.InitSaveLevelData(2, Grid(Obj("Tree'1", Plant, 5, 5)));
		HealthManager.instance.dayNum = 4;
		SqliteUtil.SavingChangeData(1, new Dictionary<string, PlaceChange> {
			{ "Tree'1", new PlaceChange { wpType = Plant, status = 1, beChangeDay = 4, beRelifeNextDay = 6 } },
			{ "Stone", new PlaceChange { wpType = Movable, newPos = new Vector3(31, 2, 41) } } });
		Dictionary<string, float[]> level1 = SqliteUtil.GetLevelDatas(1);
		Assert.Equal(2, level1.Count);
		// Each array is the type, then 1 (every Obj has scale 1), then x, y, z, then the status:
		// the tree keeps its position (10, 0, 20) and gets status 1, while the stone takes its new
		// position (31, 2, 41) with status 0.
		Assert.Equal(new float[] { Plant, 1, 10, 0, 20, 1 }, level1["Tree'1"]);
		Assert.Equal(new float[] { Movable, 1, 31, 2, 41, 0 }, level1["Stone"]);
		Assert.Equal(new float[] { Plant, 1, 5, 0, 5, 0 }, SqliteUtil.GetLevelDatas(2)["Tree'1"]);
		// On day 4 nothing is due yet, because the tree comes back on day 6.
		Assert.Empty(SqliteUtil.ListChangeObjCanShowData(1));

		HealthManager.instance.dayNum = 5;
		SqliteUtil.SavingChangeData(1, new Dictionary<string, PlaceChange> {
			{ "Stone", new PlaceChange { wpType = Movable, status = 1, beChangeDay = 5, beRelifeNextDay = 8 } } });
		HealthManager.instance.dayNum = 8;
		// On day 8 the tree (due day 6) and the stone (due day 8) are both listed, so a change is
		// due when its day is at most the current day.
		Dictionary<string, PlaceChange> due = SqliteUtil.ListChangeObjCanShowData(1);
		Assert.Equal((4, 6), (due["Tree'1"].beChangeDay, due["Tree'1"].beRelifeNextDay));
		// The stone is Movable, so it is listed back at its spawn point (30, 0, 40) and not at the
		// (31, 2, 41) it was saved at earlier.
		Assert.Equal((5, 8, 1, new Vector3(30, 0, 40)), (due["Stone"].beChangeDay, due["Stone"].beRelifeNextDay, due["Stone"].status, due["Stone"].newPos));
		SqliteUtil.SavingChangeData(1, new Dictionary<string, PlaceChange> { { "Tree'1", due["Tree'1"] } });
		// Saving the due tree changes the passed object itself: its status becomes 0 and its
		// beRelifeNextDay becomes 8, the current day.
		Assert.Equal((0, 8), (due["Tree'1"].status, due["Tree'1"].beRelifeNextDay));
		// With status 0 the tree is no longer listed, even though its day of 8 is not after the
		// current day.
		Assert.Equal(new[] { "Stone" }, SqliteUtil.ListChangeObjCanShowData(1).Keys);

		// A negative coordinate, a fraction, and an apostrophe and a colon in saveData all
		// round-trip unchanged.
		SqliteUtil.SaveingMyData(1, new List<PlaceSave> { new PlaceSave { wpName = "SmallTrap", x = 1.5f, y = 2, z = -3, saveData = "it's:1", lastPutDay = 3, checkPutDay = 5, isEnd = 2 } });
		SqliteUtil.SaveingMyData(2, new List<PlaceSave> { new PlaceSave { wpName = "Fire", saveData = "9.5,1" } });
		PlaceSave trap = Assert.Single(SqliteUtil.ListMySaveingData(1));
		Assert.Equal(("SmallTrap", 1.5f, 2f, -3f, "it's:1", 3, 5, 2), (trap.wpName, trap.x, trap.y, trap.z, trap.saveData, trap.lastPutDay, trap.checkPutDay, trap.isEnd));

		SqliteUtil.SaveMyHideTasks(new Dictionary<HideTask, int> { { HideTask.CatchTurtle, 1 }, { HideTask.SecretWater, 2 } });
		// DeleteLevelData(1) removes level 1's objects and placed things but leaves level 2's
		// alone.
		SqliteUtil.DeleteLevelData(1);
		Assert.Empty(SqliteUtil.GetLevelDatas(1));
		Assert.Empty(SqliteUtil.ListMySaveingData(1));
		Assert.Single(SqliteUtil.GetLevelDatas(2));
		Assert.Equal("9.5,1", Assert.Single(SqliteUtil.ListMySaveingData(2)).saveData);
		// After the delete, CatchTurtle reads 0 while SecretWater keeps its 2; the values come
		// back in the order of the keys asked for.
		Assert.Equal(new[] { 0, 2 }, SqliteUtil.ListMyHideTasks(new[] { HideTask.CatchTurtle, HideTask.SecretWater }).Values);
	}

	[Fact]
	public void TasksHiddenTasksAndFoodComeBackInOrder()
	{
		SqliteUtil.SaveMyTasks(new List<TaskParam> {
			new TaskParam { taskType = TaskType.GetSomeThing, wp = Wuping.Beilei, currentNum = 1, totalNum = 3, diff = 2, addGoldRadish = 4 },
			new TaskParam { taskType = TaskType.BuildSomeThing, bt = BuildThing.Lubiao, currentNum = 1 },
			new TaskParam { taskType = TaskType.EatSomeThing, wp = Wuping.Haicao } }, 1);
		List<TaskParam> open = SqliteUtil.ListMyTasks(1);
		// The build task saved with currentNum 1 is not listed as open; GetFinishTaskCount later
		// counts it as finished.
		Assert.Equal(new[] { TaskType.GetSomeThing, TaskType.EatSomeThing }, open.Select(t => t.taskType));
		Assert.Equal((Wuping.Beilei, 1, 3, 2, 4), (open[0].wp, open[0].currentNum, open[0].totalNum, open[0].diff, open[0].addGoldRadish));
		// Saving level 1's tasks leaves level 2's three seeded tasks in place.
		Assert.Equal(3, SqliteUtil.ListMyTasks(2).Count);

		// An older finish time for level 1's task, so level 2's comes first.
		DbAccess db = new DbAccess("Data Source=" + Path.Combine(dataDir, "marooned_with_ed.db"));
		// Only level 1's build task has status 1 at this point, so only it gets the older finish
		// stamp.
		db.UpdateInto("marooned_task_save", new[] { "doneTime" }, new[] { "202001010000" }, "status = 1");
		db.CloseSqlConnection();
		SqliteUtil.SaveMyTasks(new List<TaskParam> { new TaskParam { taskType = TaskType.GetSomeThing, wp = Wuping.Tengtiao, currentNum = 2, totalNum = 2 } }, 2);
		// Saving level 2's list replaces its seeded tasks; the one task saved has currentNum equal
		// to totalNum, so it is finished and none stay open.
		Assert.Empty(SqliteUtil.ListMyTasks(2));
		Assert.Equal(2, SqliteUtil.GetFinishTaskCount());
		List<TaskParam> done = SqliteUtil.ListMyFinishTasks();
		// Finished tasks come newest first: level 2's, stamped now, comes before level 1's older
		// stamp.
		Assert.Equal(new[] { 2, 1 }, done.Select(t => t.level));
		// The doneTime text written directly is read back as the number finishTime.
		Assert.Equal(202001010000, done[1].finishTime);

		SqliteUtil.SaveMyHideTasks(new Dictionary<HideTask, int> { { HideTask.CatchTurtle, 2 }, { HideTask.HelpOldMan, 0 }, { HideTask.SecretWater, 1 } });
		SqliteUtil.SaveMyHideTasks(new Dictionary<HideTask, int> { { HideTask.CatchTurtle, 1 }, { HideTask.SecretWater, 3 } });
		// In these cases the higher saved value remains: CatchTurtle 2 then 1 stays 2, and
		// SecretWater 1 then 3 becomes 3.
		Assert.Equal(new[] { 2, 0, 3 }, SqliteUtil.ListMyHideTasks(new[] { HideTask.CatchTurtle, HideTask.HelpOldMan, HideTask.SecretWater }).Values);

		SqliteUtil.SaveMyFoodHistory(1, new Dictionary<int, PlaceFood> { { 3, Food(1, 1, 1) }, { 4, Food(0.5f, 0, 0) }, { 5, Food(9, 8, 7) } });
		SqliteUtil.SaveMyFoodHistory(1, new Dictionary<int, PlaceFood> { { 4, Food(1, 1, 0.25f) } });
		SqliteUtil.SaveMyFoodHistory(2, new Dictionary<int, PlaceFood> { { 4, Food(5, 5, 5) } });
		List<PlaceFood> days4and5 = SqliteUtil.ListMyFoodHistory(1, 3, 6);
		// Values saved twice for one day are added: day 4 gives meat 0.5 + 1 = 1.5, fruit 0 + 1 =
		// 1, co3 0 + 0.25 = 0.25. The range 3 to 6 returns days 4 and 5 but not day 3, and level
		// 2's day 4 is left out.
		Assert.Equal(new[] { 1.5f, 1f, 0.25f, 9f, 8f, 7f }, days4and5.SelectMany(f => new[] { f.meatFoodValue, f.fruitFoodValue, f.co3FoodValue }));
	}

	[Fact]
	public void FindThingsGivesTheNearestShownOnes()
	{
		float other = PlaceConstants.flushMap.Keys.First(k => k != Plant);
		SqliteUtil.InitSaveLevelData(1, Grid(Obj("far", Plant, 70, 0), Obj("near", Plant, 5, 0), Obj("out", Plant, 200, 0), Obj("other", other, 10, 0), Obj("taken", Plant, 1, 1)));
		SqliteUtil.SavingChangeData(1, new Dictionary<string, PlaceChange> { { "taken", new PlaceChange { wpType = Plant, status = 1, beRelifeNextDay = 9 } } });
		// Ordered by distance from the origin, near (5) comes before far (70). Out at 200 is not
		// returned, nor is taken, which is closest but has status 1.
		Assert.Equal(new[] { "near", "far" }, SqliteUtil.ListMyFindThings(new[] { Plant }, Vector3.zero).Keys);
		// With both types asked for, other at 10 falls between near and far.
		Assert.Equal(new[] { "near", "other", "far" }, SqliteUtil.ListMyFindThings(new[] { Plant, other }, Vector3.zero).Keys);
	}

	static PlaceParam Obj(string tag, float type, float x, float z)
	{
		// Puts the object on the ground at y 0 with scale 1.
		return new PlaceParam { wpTag = tag, wpType = type, pos = new Vector3(x, 0, z), scale = 1 };
	}

	static Dictionary<int, Dictionary<int, List<PlaceParam>>> Grid(params PlaceParam[] all)
	{
		// Places every object in the single grid cell at row 0, column 0.
		return new Dictionary<int, Dictionary<int, List<PlaceParam>>> { { 0, new Dictionary<int, List<PlaceParam>> { { 0, all.ToList() } } } };
	}

	static PlaceFood Food(float meat, float fruit, float co3)
	{
		return new PlaceFood { meatFoodValue = meat, fruitFoodValue = fruit, co3FoodValue = co3 };
	}
}
