/*
 * Plays each hidden task in a seeded run from a set start position, with the bag, tools and
 * weather given through PlayerPrefs, and checks the hint, board, finish message and finish icon in
 * the dumps. Runs sharing a GameRun reuse its data folder, so a second Run starts from what the
 * first saved. Where a stage is slow to reach, the test writes it into the SQLite hide task table
 * between runs, after a first Run has created the database.
 */
using System.IO;
using Mono.Data.Sqlite;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

// The eight hidden tasks, each played from its first stage to its end in its level of the GamePlay
// scene as the start code builds it. The player starts near the task (PlayerInfo) with what it
// costs in the bag; world buttons are tapped at the screen points that `objects` gave for the same
// seeded run.
public class HideTaskTests
{
	/// <summary>
	/// Builds the path into a level by renaming the tile in GamePlayTests.ToLevel1.
	/// </summary>
	static string ToLevel(int level)
	{
		return GamePlayTests.ToLevel1.Replace("Level1", "Level" + level);
	}


	/// <summary>
	/// The 2 s wait lets the save finish before the commands end with quit.
	/// </summary>
	const string Save = "click ExitManager SaveGame\nwait 2";

	[Fact]
	public void TheTurtleHoleShowsTheTaskOnTheBoardAndABigRodInItsPondCatchesTheTurtleNextDay()
	{
		// The night ends 30 s in; the rod is put on the pond's edge before.
		string output = new GameRun().Prefs("PlayerInfo_1=-146.27,0,2", "PlayerHandThings_1=BigWaterTrap:1", "PlayerWeather_1=2,30,1,500").Run(GameRun.Commands(
			ToLevel(1), GameRun.Walk(0, -100, 3.3f), "wait 1", "tap 640 429", "wait 1", "screen", "wait 5", "screen",
			"click HideTaskSmallItem ShowBigBoard", "screen", "click HideTaskManager CloseBigBoard",
			GameRun.Walk(0, -100, 3.5f), "wait 1", "click HandWupingManager ShowHandThingList false", "click HandWupingItem SelectThis",
			"click HandWupingManager GoToPut", "click ActionManager SureDoing", "wait 23", GameRun.Walk(100, 0, 0.8f), "wait 1", "tap 682 467", "wait 1", "screen"));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookText/Text: This is a big turtle hole.", screens[1]);
		Assert.DoesNotContain("HideTaskSmallItem", screens[1]);
		// Only the task found is listed; the pangolin's stays hidden.
		Assert.Contains("HideTasks/HideTaskSmallItem/Icon [MeatUI/JiayuMeatFresh]\nCanvas/Hud/HideTasks/HideTaskSmallItem/Text: Catch the turtle", screens[2]);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(screens[2], "HideTaskSmallItem/Text"));
		Assert.Contains("HideTaskBoard/Title: Catch Turtle", screens[3]);
		Assert.Contains("HideTaskBoard/Content: There is a mysterious puddle", screens[3]);
		Assert.Contains("HideTaskBoard/Icon [MeatUI/JiayuMeatFresh]", screens[3]);
		Assert.Contains("LookText/Text: Hidden task completed: Catch Turtle", screens[4]);
		Assert.Contains("Detail1/Icon [MeatUI/JiayuMeatFresh]", screens[4]);
		Assert.Contains("FinishHideTasks/FinishHideTaskIcon/Icon [MeatUI/JiayuMeatFresh]", screens[4]);
		Assert.DoesNotContain("HideTaskSmallItem", screens[4]);
	}

	[Fact]
	public void ThePangolinIsFreedInTheRainLeadsToItsFindAndStaysDoneAfterASaveAndANewStart()
	{
		GameRun game = new GameRun().Prefs("PlayerInfo_1=-60,0,24", "PlayerTool_1=ToolAx:100", "PlayerWeather_1=0,300,2,500");
		// The tap at (640, 510) frees the pangolin with the axe, which falls from 100 to 82. After
		// the walk to its find, the tap at (657, 383) leaves the find with no hidden thing.
		string output = game.Run(GameRun.Commands(ToLevel(1), GameRun.Walk(0, 100, 3), "wait 1", "screen", "tap 640 510", "wait 6", "screen", "wait 9",
			GameRun.Walk(-88, -40, 14.5f), "wait 1", "objects ChuansanjiaFindThing", "tap 657 383", "wait 6", "objects ChuansanjiaFindThing", Save));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookText/Text: Poor pangolin, stuck in stone.", screens[1]);
		Assert.Contains("HideTaskSmallItem/Text: Help the pangolin", screens[1]);
		Assert.Contains("Tools/ToolAx/Num: 82", screens[2]);
		Assert.Contains("LookText/Text: Hidden task completed: Help The Pangolin", screens[2]);
		Assert.Contains("FinishHideTasks/FinishHideTaskIcon/Icon [IconUI/chuansanjiaIcon]", screens[2]);
		// Splitting on the find's line gives one part per objects listing: before and after the
		// tap.
		string[] finds = screens[2].Split("\nChuansanjiaFindThing (");
		Assert.Contains("ChuansanjiaFindThing/Chuansanjia/Buttons/HelpFindBtn (-83.3, 1, 19.1)", finds[1]);
		Assert.Contains("ChuansanjiaFindThing/HideThing", finds[1]);
		// Stage 3: the thing is found and the pangolin runs off.
		Assert.DoesNotContain("HideThing", finds[2]);
		// The second Run loads the save: the task stays finished with no hint, and the find stands
		// without children.
		string again = game.Run(ToLevel(1), "objects Chuansanjia", "screen");
		Assert.Contains("FinishHideTaskIcon/Icon [IconUI/chuansanjiaIcon]", again);
		Assert.DoesNotContain("HideTaskSmallItem", again);
		Assert.Contains("ChuansanjiaFindThing (-83.3, 0, 17.6)", again);
		Assert.DoesNotContain("ChuansanjiaFindThing/", again);
	}

	[Fact]
	public void TheOldManGetsWaterHisDogWaterMeatAndABandageAndIsBuriedWhenItIsBroughtBack()
	{
		// The bag holds 8 items; giving the old man one water leaves 7, and the three taps at the
		// dog (water, meat, bandage) use the other 7. The old man dies while the dog is fetched,
		// and the tap at (541, 427) buries him, leaving the grave at (-43.25, 0, 21.64).
		string output = new GameRun().Prefs("level_status_1=2", "level_status_2=0", "PlayerInfo_2=-43.25,0,16",
			"PlayerHandThings_2=BambooBoxWithWater:2,LittleMeatFresh:1,Shengjiang:2,Tengtiao:1,BigLeaf:2").Run(GameRun.Commands(ToLevel(2),
			GameRun.Walk(0, 100, 2.5f), "wait 3", "screen", "tap 597 545", "wait 3", "screen", "wait 35", "screen",
			// East to the dog at (20, 0, 35).
			GameRun.Walk(98, 21, 35), "wait 5", "screen", "tap 848 557", "wait 3", "screen", "tap 762 557", "wait 3", "screen", "tap 676 557", "wait 3", "screen",
			// It follows the player back to the old man, who has died meanwhile.
			GameRun.Walk(-98, -19, 36), "wait 1", "screen", "wait 85", "screen", "tap 541 427", "wait 3", "objects OldMan", "screen"));
		// There are ten dumps, one per stage from the old man's need to the finish.
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookImage/Image [LookImage/LoseWater]", screens[1]);
		Assert.Contains("HideTaskSmallItem/Text: Help the old man", screens[1]);
		Assert.Contains("LookText/Text: Thank you.. young people.", screens[2]);
		Assert.Contains("BagBtn/BagNum: 7 / 30", screens[2]);
		Assert.Contains("HideTaskSmallItem/Text: Find the dog", screens[3]);
		Assert.Contains("HideTaskSmallItem/Text: Give the dog some water", screens[4]);
		Assert.Contains("HideTaskSmallItem/Text: Give the dog some meat", screens[5]);
		Assert.Contains("HideTaskSmallItem/Text: Treat the dog", screens[6]);
		Assert.Contains("LookText/Text: I will take you to your owner.", screens[7]);
		Assert.Contains("BagBtn/BagNum: 0 / 30", screens[7]);
		Assert.Contains("LookText/Text: Poor old man.", screens[8]);
		Assert.Contains("HideTaskSmallItem/Text: Bury the old man", screens[9]);
		Assert.Contains("OldMan/Fenmu (-43.25, 0, 21.64)", screens[9]);
		Assert.DoesNotContain("OldMan/ManDie", screens[9]);
		Assert.Contains("LookText/Text: Hidden task completed: Help The Old Man", screens[10]);
		Assert.Contains("FinishHideTaskIcon/Icon [IconUI/dogIcon]", screens[10]);
		// A new start while the dog leads (stage 6, set in the save): it shows at its place and leads on.
		GameRun again = new GameRun().Prefs("level_status_1=2", "level_status_2=0", "PlayerInfo_2=18,0,33");
		// This Run only creates the database, so that the stage row can be inserted.
		again.Run(ToLevel(2));
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(again.dataDir, "marooned_with_ed.db")))
		{
			db.Open();
			SqliteCommand insert = db.CreateCommand();
			insert.CommandText = "INSERT INTO marooned_hide_task_save VALUES ('HelpOldMan', 6, '')";
			insert.ExecuteNonQuery();
		}
		string led = again.Run(ToLevel(2), GameRun.Walk(-100, 0, 10), "objects Dog");
		// After the player walks 10 s west from x 18, the dog is found between x -5 and 10.
		Assert.InRange(float.Parse(System.Text.RegularExpressions.Regex.Match(led, @"^Dog \((-?[\d.]+),").Groups[1].Value, CultureInfo.InvariantCulture), -5, 10);
	}

	[Fact]
	public void FourSignStonesPutAtTheDryPondsCornersFillItAndTheyStayAfterANewStart()
	{
		GameRun game = new GameRun().Prefs("level_status_1=2", "level_status_2=0", "PlayerInfo_2=20,0,-28");
		// Each stone: to it, its pick button, carried beside the corner (facing the corner), put down.
		string[] put = { "click ActionManager ReadyDrop", "click ActionManager SureDoing", "wait 2" };
		// Each walk ends where the next tap's button lies on screen, so changing one duration
		// shifts every later tap.
		string output = game.Run(GameRun.Commands(ToLevel(2), GameRun.Walk(100, 0, 4), "wait 1", "screen",
			GameRun.Walk(-75, 67, 3.2f), "wait 1", "tap 594 481", "wait 1", GameRun.Walk(90, -43, 1.1f), "wait 0.5", put,
			GameRun.Walk(89, 46, 1.84f), "wait 1", "tap 684 576", "wait 1", GameRun.Walk(99, -13, 6.4f), GameRun.Walk(-100, 0, 0.1f), "wait 0.5", put,
			GameRun.Walk(-100, 5, 8.75f), "wait 1", GameRun.Walk(0, 100, 1.5f), "wait 1", "tap 722 577", "wait 1", GameRun.Walk(10, -100, 7.5f), GameRun.Walk(100, 0, 0.1f), "wait 0.5", put,
			GameRun.Walk(6, 100, 8.5f), "wait 1", "tap 685 589", "wait 1", GameRun.Walk(100, 0, 7.4f), GameRun.Walk(0, -100, 8.5f), GameRun.Walk(-100, 0, 0.1f), "wait 0.5", put,
			"screen", Save));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HideTaskSmallItem/Text: The secret water", screens[1]);
		Assert.Contains("LookText/Text: Hidden task completed: Secret Water", screens[2]);
		Assert.Contains("FinishHideTaskIcon/Icon [IconUI/drinkInRiverIcon]", screens[2]);
		// The new Run shows the pond full at (30, 0, -30), four stones at x 25 or 35 (5 either
		// side of the pond) and a water icon on the small map.
		string again = game.Run(ToLevel(2), "wait 2", "objects SecretWater/", "objects WaterSignFloorStone/Sign", "screen");
		Assert.Contains("SecretWater/FullWater (30, 0, -30)", again);
		Assert.DoesNotContain("EmptyWater", again);
		Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(again, "WaterSignFloorStone/Sign \\((25|35)").Count);
		Assert.Contains("SmallMap/ItemShowIcon/Icon [MapUI/waterIcon]", again);
		Assert.Contains("FinishHideTaskIcon/Icon [IconUI/drinkInRiverIcon]", again);
	}

	[Fact]
	public void ABigLobsterInTheBagOpensTheSeafoodDinnerWhichCookedAtAFireEndsTheTask()
	{
		// Without the big lobster only the lobster dish is listed; with it in the bag, the seafood
		// dinner joins the builds.
		string none = new GameRun().Prefs("level_status_3=0").Run(ToLevel(3), "click BuildManager OpenBuildList", "screen");
		Assert.Contains("Rows/CookDelisLongxia", none);
		Assert.DoesNotContain("Rows/CookHaixianDacan", none);
		// The fire is built first from the wood. Build 40 then cooks the dinner at it, leaving one
		// item in the bag.
		string output = new GameRun().Prefs("level_status_3=0",
			"PlayerHandThings_3=DalongxiaFresh:1,PangxieFresh:1,SeaLuyuFresh:1,HaixiaFresh:1,HardLittleWood:1,FireGrass:3,Shuzhi:1,FireWood:4").Run(ToLevel(3), "screen",
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 0", "click BuildManager SureBuild", "click ActionManager SureDoing", "wait 8",
			"click BuildManager OpenBuildList", "screen", "click BuildManager SelectBuild 40", "click BuildManager SureBuild", "wait 3", "screen", "wait 1", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookText/Text: So lucky! I got a big lobster.", screens[1]);
		Assert.Contains("HideTaskSmallItem/Text: Seafood dinner", screens[1]);
		Assert.Contains("Rows/CookHaixianDacan/DalongxiaFresh", screens[2]);
		// The dinner is told first; the task's finish follows at the next once-a-second check.
		Assert.Contains("LookText/Text: The seafood dinner is ready.", screens[3]);
		Assert.Contains("LookText/Text: Hidden task completed: Seafood Dinner", screens[4]);
		Assert.Contains("BagBtn/BagNum: 1 / 30", screens[4]);
		Assert.Contains("FinishHideTaskIcon/Icon [CookUI/CookHaixianDacan]", screens[4]);
		Assert.DoesNotContain("HideTaskSmallItem", screens[4]);
	}

	[Fact]
	public void FiveSeaStarsGatheredOnTheBeachEndTheSearch()
	{
		// A sea star shows only one time in five that it comes into view, so the beach is walked
		// from one end of the level to the other three times; each of the five spots has three.
		int[] spots = { -14, -8, -1, 7, 13 };
		List<string> commands = new List<string> { ToLevel(3) };
		// The player starts at x -25 and walks 1.8 units a second, so the walk from -25 to -14
		// holds the joystick 11 / 1.8, about 6.1 s.
		float x = -25;
		for (int sweep = 0; sweep < 3; sweep++)
		{
			// Odd sweeps take the spots in reverse, coming back from the east end.
			foreach (int spot in sweep % 2 == 0 ? spots : spots.Reverse())
			{
				commands.Add(GameRun.Walk(spot > x ? 100 : -100, 0, System.Math.Abs(spot - x) / 1.8f));
				x = spot;
				commands.Add("wait 0.5");
				// The stars of a spot lie at z -19 or -19.5; their gather buttons 1.5 further up.
				int y = spot == -8 || spot == 7 ? 396 : 432;
				// There are three taps per spot, 72 px apart and offset by -0.6: x 524, 596 and
				// 668 after truncation.
				foreach (int dx in new[] { -1, 0, 1 }) commands.AddRange(new[] { "tap " + (int)(640 + (dx - 0.6f) * 72) + " " + y, "wait 1" });
			}
			commands.Add("screen");
			// After each sweep the player walks on to the end at x 26 or -25, where the next sweep
			// starts.
			commands.Add(GameRun.Walk(sweep % 2 == 0 ? 100 : -100, 0, (sweep % 2 == 0 ? 26 - x : x + 25) / 1.8f));
			x = sweep % 2 == 0 ? 26 : -25;
		}
		string output = new GameRun().Prefs("level_status_3=0", "PlayerInfo_3=-25,0,-18.5").Run(commands.ToArray());
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HideTaskSmallItem/Text: Get the No.", screens[1]);
		// The first dump shows the search started and the third shows it finished.
		Assert.Contains("FinishHideTaskIcon/Icon [IconUI/haixingIcon]", screens[3]);
	}

	[Fact]
	public void TouchingACrayfishStartsTheCountWhichGourdsOpenedRaiseToTheEnd()
	{
		// The seed puts the crayfish out in the swamp.
		GameRun game = new GameRun { seed = "3" }.Prefs("level_status_4=0", "PlayerInfo_4=4,0,-14", "PlayerHandThings_4=BigShuihulu:4");
		// Walking south touches a crayfish and starts the count. Three gourds then opened give a
		// raw crayfish and move the hint to No.2, which the next Run still shows after the save.
		string output = game.Run(GameRun.Commands(ToLevel(4), GameRun.Walk(0, -100, 9), "wait 1", "screen",
			"click HandWupingManager ShowHandThingList false", "click HandWupingItem SelectThis",
			"click HandWupingManager GoToOpen", "wait 2.5", "click HandWupingManager GoToOpen", "wait 2.5", "click HandWupingManager GoToOpen", "wait 2.5", "screen", Save));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HideTaskSmallItem/Text: Capture the No.1 crayfish", screens[1]);
		Assert.Contains("HandWupingItem/Name: Raw Crayfish", screens[2]);
		Assert.Contains("HideTaskSmallItem/Text: Capture the No.2 crayfish", screens[2]);
		Assert.Contains("HideTaskSmallItem/Text: Capture the No.2 crayfish", game.Run(ToLevel(4), "screen"));
		// A hundred crayfish later (set in the save), the last gourd's crayfish ends the task.
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(game.dataDir, "marooned_with_ed.db")))
		{
			db.Open();
			SqliteCommand update = db.CreateCommand();
			// The column name end is quoted because END is an SQL keyword; setting it to 100 makes
			// the next gourd's crayfish the last.
			update.CommandText = "UPDATE marooned_hide_task_save SET \"end\" = 100 WHERE taskKey = 'Catch100Longxia'";
			update.ExecuteNonQuery();
		}
		string last = game.Run(ToLevel(4), "screen", "click HandWupingManager ShowHandThingList false", "click HandWupingItem SelectThis",
			"click HandWupingManager GoToOpen", "wait 2.5", "screen");
		Assert.Contains("HideTaskSmallItem/Text: Capture the No.100 crayfish", last.Split("scene GamePlay")[1]);
		Assert.Contains("FinishHideTaskIcon/Icon [MeatUI/xiaolongxiaFresh]", last.Split("scene GamePlay")[2]);
	}

	[Fact]
	public void FlowersPutOnTheStoneBringTheBeesAndTheHoneyIsTakenWithTheHighToolByTorchlight()
	{
		// Two flowers in the bag plus one gathered on the way make 3, and all go on the stone.
		// After 8 s the tap at (552, 585), with the high tool and a torch, takes the honey, which
		// is left as the only bag item.
		string output = new GameRun().Prefs("level_status_4=0", "PlayerInfo_4=30,0,26", "PlayerHandThings_4=ShuihuluHua:2", "PlayerTool_4=ToolHigh:100,ToolFire:600").Run(GameRun.Commands(
			ToLevel(4), GameRun.Walk(0, -100, 2.3f), "wait 1", "screen",
			// Down to the water gourd flower at (12, 0, -21) in the swamp, then to the stone by the hive.
			GameRun.Walk(-45, -89, 22.27f), GameRun.Walk(0, -100, 5.5f), "wait 1", "tap 605 357", "wait 1.5", GameRun.Walk(0, 100, 5), GameRun.Walk(54, 84, 20), "wait 1", "screen",
			"tap 680 586", "wait 1", "screen", "wait 8", GameRun.Walk(0, 100, 1.7f), "wait 1", "tap 552 585", "wait 2", "screen"));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookText/Text: A hive...", screens[1]);
		Assert.Contains("HideTaskSmallItem/Text: The taste of honey", screens[1]);
		Assert.Contains("BagBtn/BagNum: 3 / 30", screens[2]);
		Assert.Contains("Detail2/Icon [CailiaoUI/shuihuluHuaCailiao]\nCanvas/LookDetailNewManager/Detail2/Num: 3", screens[3]);
		Assert.Contains("BagBtn/BagNum: 0 / 30", screens[3]);
		Assert.Contains("LookText/Text: Hidden task completed: The Taste Of Honey", screens[4]);
		Assert.Contains("Icon [FoodUI/fengmiIcon]\nCanvas/LookDetailNewManager/Detail", screens[4]);
		Assert.Contains("BagBtn/BagNum: 1 / 30", screens[4]);
		Assert.Contains("FinishHideTaskIcon/Icon [FoodUI/fengmiIcon]", screens[4]);
	}
}
