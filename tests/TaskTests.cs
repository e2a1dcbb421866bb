/*
 * Drives the daily task cards, the ad dialogs and level completion through GameRun command
 * scripts. Each output is split on "scene GamePlay", so that every part after the first is one
 * screen dump. Stored results are read back from PlayerPrefs.txt or straight from the SQLite file
 * in the run's data folder. TaskUtilTests instead builds, under an inactive root, the managers
 * that ProduceNewTask reads, and draws 300 lists of three tasks for each of four places once when
 * the class loads. Its facts check each drawn task's weather, difficulty, rewards and uniqueness
 * against the count-difficulty entries of the place it was drawn for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using UnityEngine;
using Xunit;

// The daily tasks on their cards and the ad dialogs, in the GamePlay scene as the start code builds it.
public class TaskTests
{
	/// <summary>
	/// Reuses the script from GamePlayTests that goes from the home screen into level 1.
	/// </summary>
	const string ToLevel1 = GamePlayTests.ToLevel1;
	/// <summary>
	/// Opens card 1's change dialog and watches the ad, which replaces the task on that card.
	/// </summary>
	const string ChangeTask1 = "click TaskBoard/Task1 ChangeTaskNow\nclick LookAdTipManager LookAd";

	[Fact]
	public void ALevelStartsWithItsTasksOnTheCards()
	{
		// The task board has to be opened for its TaskBoard cards to appear in the dump; the HUD
		// list shows as Hud/Tasks.
		string output = new GameRun { lang = "zh_CN.UTF-8" }.Run(ToLevel1, "click TaskManager OpenTaskBoard", "screen");
		Assert.Contains("TaskBoard/Task1/Intro: 制作 1 个路标", output);
		Assert.Contains("TaskBoard/Task1/Action [IconUI/BuildSomeThingIcon]", output);
		Assert.Contains("TaskBoard/Task1/Wuping [BuildUI/lubiao]", output);
		Assert.Contains("TaskBoard/Task1/Num: 0 / 1", output);
		Assert.Contains("TaskBoard/Task1/Gold/Num: +2", output);
		Assert.Contains("TaskBoard/Task2/Intro: 制作 1 个草棚", output);
		Assert.Contains("Hud/Tasks/Task3/Num: 0 / 1", output);
	}

	[Fact]
	public void GatheringCountsOnTheCard()
	{
		// Level 4 starts with "get 15 Yunshan leaves"; the player walks up to the one at (4, 3) and taps its gather button.
		string output = new GameRun().Prefs("level_status_1=2", "level_status_4=1").Run(ToLevel1.Replace("Level1", "Level4"), "screen",
			"press Joystick 230 210", "drag Joystick 230 210", "wait 2.2", "release Joystick 230 210", "tap 691.83 539.27", "wait 5", "click TaskManager OpenTaskBoard", "screen");
		// Element 0 holds the text before the first dump, so the two screens are elements 1 and 2.
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("Hud/Tasks/Task1/Num: 0 / 15", screens[1]);
		// One tap on the gather button counts two leaves, from 0 to 2 of 15.
		Assert.Contains("Hud/Tasks/Task1/Num: 2 / 15", screens[2]);
		Assert.Contains("TaskBoard/Task1/Num: 2 / 15", screens[2]);
	}

	[Fact]
	public void AFinishedTaskPaysIsKeptAndASlotOpensForANewOne()
	{
		// The seed's second change gives "eat carbohydrates twice" (+2 gold, +8 food, +7 water); each water bamboo is 6 food, 3 water.
		GameRun game = new GameRun().Prefs("PlayerHandThings_1=GrassJiaobai:2");
		string output = game.Run(ToLevel1, "click TaskManager OpenTaskBoard", ChangeTask1, ChangeTask1, "screen", "click TaskManager CloseTaskBoard",
			"click HandWupingManager ShowHandThingList false", "click HandWupingManager ShowActionBtn GrassJiaobai", "click HandWupingManager GoToEat", "wait 3",
			"click HandWupingManager GoToEat", "wait 3", "click HandWupingManager HideHandThingList", "click TaskManager OpenTaskBoard", "screen", "wait 8", "screen",
			"click LookAdTipManager OpenNewTaskTip", "click LookAdTipManager LookAd", "screen");
		// Element 1 is the board after two changes, 2 after eating twice, 3 after the 8-second
		// wait in which the game saves, and 4 after the new-task ad.
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("Task1/Intro: Have some carbonhyrate food 2 times", screens[1]);
		Assert.Contains("Task1/Shiwu/Num: +8", screens[1]);
		Assert.Contains("Task1/Water/Num: +7", screens[1]);
		Assert.Contains("TaskBoard/Task1/Num: 2 / 2", screens[2]);
		Assert.Contains("Task1/WaitSave/Text: Waiting to Save", screens[2]);
		Assert.Contains("ShiwuBar/Num: 99 / 100", screens[2]);
		Assert.Contains("WaterBar/Num: 92 / 100", screens[2]);
		// Saved: the gold is paid, the task is kept as finished, and its slot waits for a new task.
		Assert.Contains("marooned_gold_luobo_num\ti\t2", File.ReadAllText(Path.Combine(game.dataDir, "PlayerPrefs.txt")));
		// The finished task stays in the database as a row with status 1 for level 1.
		Assert.Equal("EatCo3", Scalar(game, "SELECT taskType FROM marooned_task_save WHERE status = 1 AND level = 1"));
		// Once the finished task is dropped from the board, the shelter task moves up to card 1
		// and no third card is left.
		Assert.Contains("TaskBoard/Task1/Intro: Build 1 Grass Shelter", screens[3]);
		Assert.DoesNotContain("TaskBoard/Task3", screens[3]);
		// The countdown to a new task shows just under two minutes after the save.
		Assert.Matches(@"Tasks/NewTaskTime: 1:5\d", screens[3]);
		Assert.Contains("NewTaskTime/NewTaskBtn/GiveNewAd: Watch an ad to get a new task", screens[3]);
		// GameRun logs each ad it plays, and here the ad runs to its end.
		Assert.Contains("ad NewTask: watched to its end", output);
		Assert.Contains("TaskBoard/Task3/Intro: ", screens[4]);
		Assert.DoesNotContain("NewTaskTime", screens[4]);
	}

	[Fact]
	public void TheAdChangesATaskAndGivingUpLeavesIt()
	{
		string output = new GameRun().Run(ToLevel1, "click TaskManager OpenTaskBoard", "click TaskBoard/Task1 ChangeTaskNow", "screen",
			"click LookAdTipManager GiveUp", "screen", ChangeTask1, "screen");
		string[] screens = output.Split("scene GamePlay");
		// The ad dialog shows before anything changes, and GiveUp closes it with the task as it
		// was.
		Assert.Contains("AdTip/Text: Watch an ad to switch the task", screens[1]);
		Assert.DoesNotContain("AdTip", screens[2]);
		Assert.Contains("Task1/Intro: Build 1 Signpost", screens[2]);
		Assert.Contains("ad ChangeTask: watched to its end", output);
		// After the ad only card 1 changes; card 2 keeps its shelter task.
		Assert.Contains("Task1/Intro: Split the Fallen Tree one time", screens[3]);
		Assert.Contains("Task2/Intro: Build 1 Grass Shelter", screens[3]);
	}

	[Fact]
	public void TheAdMarksWhereAnItemIsForHalfAMinute()
	{
		// The first findable item of level 1 is the big leaf; four lie within reach.
		string output = new GameRun().Run(ToLevel1, "click MapManager OpenDitu", "click FindWupingItem LookAd", "screen", "click LookAdTipManager LookAd",
			"click MapManager CloseDitu", "screen", "wait 31", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("AdTip/Text: See where the item is『Big Leaf』", screens[1]);
		Assert.Contains("AdTip/Wuping [CailiaoUI/bigLeafCailiao]", screens[1]);
		// Exactly four big-leaf icons are on the small map after the ad.
		Assert.Equal(4, Regex.Matches(screens[2], @"SmallMap/ItemShowIcon/Icon \[CailiaoUI/bigLeafCailiao\]").Count);
		// After 31 seconds, just past half a minute, every marker is gone.
		Assert.DoesNotContain("bigLeafCailiao", screens[3]);
	}

	[Fact]
	public void TheMapAdOpensTheMapForGood()
	{
		GameRun game = new GameRun();
		string output = game.Run(ToLevel1, "click MapManager OpenDitu", "click LookAdTipManager OpenBuyDituTip", "screen", "click LookAdTipManager LookAd", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("Ditu/DituLock/BuyDituMap: Buy Map", screens[1]);
		Assert.Contains("AdTip/Text: Buy Map", screens[1]);
		// Watching the ad removes the lock and shows the level's map image.
		Assert.Contains("Ditu/DituImage [DituUI/ditu1]", screens[2]);
		Assert.DoesNotContain("DituLock", screens[2]);
		// A later run on the same GameRun opens the map with no ad, so the unlock is stored.
		Assert.Contains("Ditu/DituImage [DituUI/ditu1]", game.Run(ToLevel1, "click MapManager OpenDitu", "screen"));
	}

	[Fact]
	public void TheNightAdSkipsToTheNextDay()
	{
		// 100 s of night pass at once: food and water drop as they would have.
		string output = new GameRun().Prefs("PlayerWeather_1=2,100,1,500").Run(ToLevel1, "click LookAdTipManager OpenNightToDayTip", "screen", "click LookAdTipManager LookAd", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("AdTip/Text: Skip to Daytime", screens[1]);
		Assert.Contains("Day: Day 1", screens[1]);
		Assert.Contains("Day: Day 2", screens[2]);
		// After the skip, food shows 69 of 100, as the comment above describes.
		Assert.Contains("ShiwuBar/Num: 69 / 100", screens[2]);
	}

	[Fact]
	public void SurvivingTheMainTaskDaysFinishesTheLevelAtTheNextSave()
	{
		// Level 1's main task is 7 days; saving on day 7 opens level 2 in the level list.
		GameRun game = new GameRun().Prefs("PlayerDay_1=7");
		string output = game.Run(ToLevel1, "click ExitManager SaveGame", "wait 2", "click ExitManager BackMenu", "wait 4", "screen");
		// Saving on day 7 stores level_status_1 as the integer 2.
		Assert.Contains("level_status_1\ti\t2", File.ReadAllText(Path.Combine(game.dataDir, "PlayerPrefs.txt")));
		Assert.Contains("Level2/Buy/Price: 30", output);
		// Level 2 is listed with its price of 30 and no longer as not open.
		Assert.DoesNotContain("Level2/NotOpen", output);
	}

	static object Scalar(GameRun game, string sql)
	{
		// Opens its own connection to the game's database file; the using block closes it after
		// the query.
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(game.dataDir, "marooned_with_ed.db")))
		{
			db.Open();
			SqliteCommand query = db.CreateCommand();
			query.CommandText = sql;
			// ExecuteScalar returns the first column of the first row, or null when no row
			// matches.
			return query.ExecuteScalar();
		}
	}
}

// TaskUtil.ProduceNewTask's rules, on every level's task lists: each list of three is drawn as the game does,
// with the stone knife held and from day 5, so fight tasks are offered too.
public class TaskUtilTests
{
	/// <summary>
	/// Drawn once when the class loads, so all three facts check the same 1,200 lists: 300 for each
	/// of four places.
	/// </summary>
	static readonly List<(BasePlace place, List<TaskParam> tasks)> drawn = Draw();

	static List<(BasePlace, List<TaskParam>)> Draw()
	{
		GameObject root = new GameObject("TaskUtilTests");
		root.SetActive(false);
		// Part's flag sets only the child's own active state; under the inactive root none of
		// these objects is active in the hierarchy.
		PlaceManager.instance = Part<PlaceManager>(root, true);
		HealthManager.instance = Part<HealthManager>(root, true);
		HealthManager.instance.dayNum = 5;
		ToolDefaultManager tools = ToolDefaultManager.instance = Part<ToolDefaultManager>(root, true);
		// Of the stone tools only the knife's object is active, matching the class comment's stone
		// knife held.
		tools.knife = Part<ToolStone>(root, true);
		tools.ax = Part<ToolStone>(root, false);
		tools.wadiqi = Part<ToolStone>(root, false);
		tools.highTool = Part<ToolStone>(root, false);
		ToolManager.instance = Part<ToolManager>(root, true);
		ToolManager.instance.toolGong = Part<ToolGong>(root, false);
		List<(BasePlace, List<TaskParam>)> all = new List<(BasePlace, List<TaskParam>)>();
		foreach (BasePlace place in new BasePlace[] { Part<ConglinPlace>(root, true), Part<CaoyuanPlace>(root, true), Part<HaidaoPlace>(root, true), Part<ZaozePlace>(root, true) })
		{
			// Each place becomes the current place data before its 300 lists are drawn.
			PlaceManager.instance.placeData = place;
			for (int n = 0; n < 300; n++)
			{
				List<TaskParam> tasks = new List<TaskParam>();
				while (tasks.Count < 3) tasks.Add(TaskUtil.ProduceNewTask(tasks));
				all.Add((place, tasks));
			}
		}
		return all;
	}

	static T Part<T>(GameObject root, bool active) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.transform.SetParent(root.transform);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	// The "count-difficulty" entries the task was drawn from.
	static string[] Entries(BasePlace place, TaskParam t)
	{
		// Looks up the drawn build or item in the place's table for that task type; a type with no
		// such table is looked up in ListOtherTasks. A drawn item missing from its table throws
		// KeyNotFoundException, and the test fails.
		switch (t.taskType)
		{
			case TaskType.BuildSomeThing: return place.ListTaskCanBuild()[t.bt];
			case TaskType.GetSomeThing: return place.ListTaskCanGet()[t.wp];
			case TaskType.EatSomeThing: return place.ListTaskCanEat()[t.wp];
			case TaskType.CookSomeThing: return place.ListTaskCanCook()[t.wp];
			case TaskType.FightSomething: return place.ListTaskCanFight()[t.wp];
			case TaskType.CatchThingByStone: return place.ListTaskCanToolStoneCatch()[t.wp];
			case TaskType.CatchThingByZhucha: return place.ListTaskCanToolZhuchaCatch()[t.wp];
			case TaskType.CatchThingByGong: return place.ListTaskCanToolGongCatch()[t.wp];
			case TaskType.CatchThingByTrap: return place.ListTaskCanToolTrapCatch()[t.wp];
			default: return place.ListOtherTasks()[t.taskType];
		}
	}

	// The listed difficulty plus 1 at night or 2 in rain, before the cap of 5.
	static int RawDiff(BasePlace place, TaskParam t)
	{
		int bonus = t.weather == 1 ? 1 : t.weather == 2 ? 2 : 0;
		// Example: entry "3-2" for a night task with totalNum 3 gives 2 + 1 = 3, which must equal
		// diff. In rain, "5-4" gives 6, which is capped to 5. First throws if no entry matches,
		// and the uncapped value is returned.
		return Entries(place, t).Select(e => e.Split('-')).Where(e => int.Parse(e[0]) == t.totalNum)
			.Select(e => int.Parse(e[1]) + bonus).First(d => Math.Min(d, 5) == t.diff);
	}

	[Fact]
	public void DifficultyIsTheListedOneRaisedByNightOrRain()
	{
		foreach ((BasePlace place, List<TaskParam> tasks) in drawn)
			foreach (TaskParam t in tasks)
			{
				// Called only for its check: it throws when no listed entry explains the task's
				// count and difficulty.
				RawDiff(place, t);
				// Weather may only be set on get tasks whose item is not in needFire, and on catch
				// task types whose enum values lie from CatchThingByStone to CatchThingByGong.
				bool weatherCan = t.taskType == TaskType.GetSomeThing ? !Constants.needFire.Contains(t.wp)
					: t.taskType >= TaskType.CatchThingByStone && t.taskType <= TaskType.CatchThingByGong;
				Assert.True(weatherCan || t.weather == 0, t.taskType + " " + t.wp + " has weather " + t.weather);
			}
		List<TaskParam> every = drawn.SelectMany(d => d.tasks).ToList();
		// The 1,200 lists must include at least one night task, one rain task and one fight task.
		Assert.Contains(every, t => t.weather == 1);
		Assert.Contains(every, t => t.weather == 2);
		Assert.Contains(every, t => t.taskType == TaskType.FightSomething);
	}

	[Fact]
	public void RewardsFollowTheDifficulty()
	{
		foreach ((BasePlace place, List<TaskParam> tasks) in drawn)
			foreach (TaskParam t in tasks)
			{
				int d = t.diff;
				// Counts the stat rewards that are set; at most two may be.
				int stats = new[] { t.addShiwu, t.addWater, t.addTili, t.addHealth }.Count(v => v > 0);
				Assert.InRange(stats, 0, 2);
				// Each stat reward set is a whole multiple of the capped difficulty within its
				// band: for d = 2, food lies from 16 to 22 and is even.
				Assert.True(t.addShiwu == 0 || t.addShiwu >= 8 * d && t.addShiwu <= 11 * d && t.addShiwu % d == 0);
				Assert.True(t.addWater == 0 || t.addWater >= 6 * d && t.addWater <= 7 * d && t.addWater % d == 0);
				Assert.True(t.addTili == 0 || t.addTili >= 15 * d && t.addTili <= 19 * d && t.addTili % d == 0);
				Assert.True(t.addHealth == 0 || t.addHealth >= 2 * d && t.addHealth <= 4 * d && t.addHealth % d == 0);
				// Two gold a difficulty point before the cap, 2 more at night or 8 in rain, and one for each unused reward slot.
				Assert.Equal(RawDiff(place, t) * 2 + (t.weather == 1 ? 2 : t.weather == 2 ? 8 : 0) + 2 - stats, t.addGoldRadish);
			}
	}

	[Fact]
	public void NoTaskRepeatsAnotherInItsListOrAsksForAToolHeld()
	{
		foreach ((BasePlace place, List<TaskParam> tasks) in drawn)
		{
			// With the stone knife held, no list asks to build one.
			Assert.DoesNotContain(tasks, t => t.taskType == TaskType.BuildSomeThing && t.bt == BuildThing.StoneKnife);
			// Fixed task types repeat by type, builds by build, the rest by type and item.
			List<string> keys = tasks.Select(t => place.ListOtherTasks().ContainsKey(t.taskType) ? t.taskType.ToString()
				: t.taskType == TaskType.BuildSomeThing ? "Build " + t.bt : t.taskType + " " + t.wp).ToList();
			// Each list of three must give three different keys.
			Assert.Equal(3, keys.Distinct().Count());
		}
	}
}
