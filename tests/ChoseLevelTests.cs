/*
 * Drives the level list through GameRun: each run seeds PlayerPrefs, clicks from the home screen
 * into the list and checks the printed screen dumps. The checks cover tile states, buying with
 * gold, a failed recharge, the localized index pages and the loading step into play. The reset
 * test also writes and reads the SQLite save in the run's data folder between runs of the same
 * GameRun.
 */
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

public class ChoseLevelTests
{
	const string ToLevels = "click HomeManager GoToStartGame";

	[Fact]
	public void EachTileShowsItsLevelsState()
	{
		// Level 1 with status 2 shows its saved day 5, level 3 with status 0 shows as new, and
		// level 2 with no entry offers itself for 30. Level 4 shows closed, with no buy button.
		string output = new GameRun().Prefs("level_status_1=2", "PlayerDay_1=5", "level_status_3=0").Run(ToLevels, "screen");
		Assert.Contains("Level0/Title: Foraging", output);
		Assert.Contains("Level1/Day/DayNum: 5", output);
		Assert.Contains("Level2/Buy/Price: 30", output);
		Assert.Contains("Level3/New", output);
		Assert.Contains("Level4/NotOpen", output);
		Assert.DoesNotContain("Level4/Buy", output);
	}

	[Fact]
	public void BuyingALevelCostsItsPrice()
	{
		// Clicking a priced tile buys it: 40 gold minus the price of 30 leaves 10, and the tile
		// turns to New.
		string bought = new GameRun().Prefs("level_status_1=2", "marooned_gold_luobo_num=40").Run(ToLevels, "click Level2 GoToDetail", "screen");
		Assert.Contains("GoldNum: 10", bought);
		Assert.Contains("Level2/New", bought);
		// With 20 gold, less than 30, the tip shows within 0.5 s and is gone 3 s later, with the
		// gold and the price unchanged.
		string poor = new GameRun().Prefs("level_status_1=2", "marooned_gold_luobo_num=20").Run(ToLevels, "click Level2 GoToDetail", "wait 0.5", "screen", "wait 3", "screen");
		// The split relies on each dump starting with its scene line, so index 1 is the first dump
		// and index 2 the second.
		string[] screens = poor.Split("scene ChoseLevel");
		Assert.Contains("Tip: Not enough gold. Please recharge first.", screens[1]);
		Assert.DoesNotContain("Tip:", screens[2]);
		Assert.Contains("GoldNum: 20", screens[2]);
		Assert.Contains("Level2/Buy/Price: 30", screens[2]);
	}

	[Fact]
	public void RechargeIsAnsweredUnpaid()
	{
		// Page 4 leads to the recharge page. With GameRun's default host map the 60 pack is not
		// paid, so the tip reports failure and the gold stays at 7.
		string output = new GameRun().Prefs("marooned_gold_luobo_num=7").Run(ToLevels, "click SelectManager OpenIndex 4", "click RechargePage OnPurchaseClicked gold_luobo_60", "wait 0.5", "screen");
		Assert.Contains("Tip: Recharge failed", output);
		Assert.Contains("GoldNum: 7", output);
	}

	[Fact]
	public void IndexPagesListTheirEntriesInTheChosenLanguage()
	{
		// The first dump holds the zh_TW entries of pages 0, 1 and 3. The catch page opened last
		// shows its first content and lists no catch items until ShowContent2.
		string output = new GameRun { lang = "zh_TW.UTF-8" }.Run(ToLevels, "click SelectManager OpenIndex 0", "click SelectManager OpenIndex 1",
			"click SelectManager OpenIndex 3", "click SelectManager OpenIndex 2", "screen", "click IndexCatch ShowContent2", "screen");
		string[] screens = output.Split("scene ChoseLevel");
		Assert.Contains("IndexTinengItem/Name: 體力", screens[1]);
		Assert.Contains("IndexToolItem/Name: 火把", screens[1]);
		Assert.Contains("IndexTrapItem/Name: ", screens[1]);
		Assert.Contains("Content1/HomeCatchMethodOnTree", screens[1]);
		Assert.DoesNotContain("IndexCatchItem", screens[1]);
		Assert.Contains("IndexCatchItem/Name: 青蛙", screens[2]);
		Assert.DoesNotContain("Content1/", screens[2]);
	}

	[Fact]
	public void StartingALevelGoesThroughLoading()
	{
		// In zh_CN the loading screen shows the level title, its map image and a tip with no Latin
		// letters, and play starts within 4 s. Level 0 goes through loading into the training
		// scene instead.
		string output = new GameRun { lang = "zh_CN.UTF-8" }.Run(ToLevels, "click Level1 GoToDetail", "click SelectManager StartGame", "screen", "wait 4", "screen");
		Assert.Contains("scene Loading", output);
		Assert.Contains("SceneTitle: 丛林", output);
		Assert.Contains("Ditu [DituUI/ditu1]", output);
		Assert.Matches("Tip: [^A-Za-z]+\n", output);
		Assert.Contains("scene GamePlay", output);
		string training = new GameRun().Run(ToLevels, "click Level0 GoToDetail", "screen", "wait 3", "screen");
		Assert.Contains("SceneTitle: Foraging", training);
		Assert.Contains("scene TrainPlay", training);
	}

	[Fact]
	public void ResetLevelClearsItsDaysAndSaveAfterConfirming()
	{
		GameRun game = new GameRun().Prefs("PlayerDay_1=6", "PlayerDay_2=4");
		game.Run(ToLevels);
		// The first Run creates the database, so the rows for levels 1 and 2 can only be inserted
		// after it.
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(game.dataDir, "marooned_with_ed.db")))
		{
			db.Open();
			SqliteCommand insert = db.CreateCommand();
			insert.CommandText = "INSERT INTO marooned_level_save (level, wpName) VALUES (1, 'Fire'), (2, 'Fire')";
			insert.ExecuteNonQuery();
		}
		Assert.Contains("Detail/DayNum: 6", game.Run(ToLevels, "click Level1 GoToDetail", "click SelectManager OpenResetTip", "click SelectManager CancelResetLevel", "screen"));
		Assert.Equal(new long[] { 1, 2 }, Levels(game));
		// Confirming resets the detail to day 1, takes the day off the tile and deletes only level
		// 1's row.
		string reset = game.Run(ToLevels, "click Level1 GoToDetail", "click SelectManager OpenResetTip", "click SelectManager SureResetLevel", "screen");
		Assert.Contains("Detail/DayNum: 1", reset);
		Assert.DoesNotContain("Level1/Day/", reset);
		Assert.Equal(new long[] { 2 }, Levels(game));
	}

	static long[] Levels(GameRun game)
	{
		using (SqliteConnection db = new SqliteConnection("Data Source=" + Path.Combine(game.dataDir, "marooned_with_ed.db")))
		{
			db.Open();
			SqliteCommand select = db.CreateCommand();
			select.CommandText = "SELECT level FROM marooned_level_save ORDER BY level";
			System.Collections.Generic.List<long> levels = new System.Collections.Generic.List<long>();
			using (SqliteDataReader r = select.ExecuteReader())
				while (r.Read()) levels.Add(r.GetInt64(0));
			return levels.ToArray();
		}
	}
}
