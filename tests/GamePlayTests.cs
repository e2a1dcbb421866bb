/*
 * Enters a level through the level list and checks the GamePlay scene from the printed object
 * lists and screen dumps. It covers the player's start and HUD, joystick movement, the day and
 * night cycle, rain, death, the map panel and the maps of levels 2 to 4. Weather, health and day
 * are set through PlayerPrefs entries before the run.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The GamePlay scene as the start code builds it: the level opens, the player moves, time passes.
public class GamePlayTests
{
	/// <summary>
	/// The 4 s wait lets loading pass into play; other tests reuse this string and swap the level
	/// name.
	/// </summary>
	public const string ToLevel1 = "click HomeManager GoToStartGame\nclick Level1 GoToDetail\nclick SelectManager StartGame\nwait 4";

	/// <summary>
	/// Reads the first number after the path up to a comma. With an empty path and text starting
	/// just after "People (", that is the player's x, for example 29.5. The value is parsed with
	/// the invariant culture, so the dot is the decimal separator.
	/// </summary>
	static float X(string output, string path)
	{
		return float.Parse(Regex.Match(output, path + @"\(?(-?[\d.]+),").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void TheLevelOpensWithThePlayerAtItsStartAndTheHud()
	{
		// With no health prefs saved the HUD starts at food 79, stamina 1600 and health 100, and
		// the object list begins with the player at the origin.
		string output = new GameRun { lang = "zh_CN.UTF-8" }.Run(ToLevel1, "objects", "screen");
		Assert.StartsWith("People (0, 0, 0)", output);
		Assert.Contains("\nBigLeaf (4, 0, 3)", output);
		Assert.DoesNotContain("TurtleHole", output);
		Assert.Contains("ShiwuBar/Num: 79 / 100", output);
		Assert.Contains("TiliBar/Num: 1600 / 2400", output);
		Assert.Contains("HealthBar/Num: 100 / 100", output);
		Assert.Contains("HealthManager/Day: 天数 1", output);
	}

	[Fact]
	public void TheJoystickMovesThePlayerTheCameraFollowsAndTheEdgeStopsIt()
	{
		// The joystick is held 100 px right of its centre for 40 s. The player stops at x 29.5,
		// the camera follows past 28, and stamina falls from 1600 to 1581. The listed objects
		// change with the player's place.
		string output = new GameRun().Run(ToLevel1, "objects", "press Joystick 250 150", "drag Joystick 250 150", "wait 40", "objects", "screen");
		string[] part = output.Split("People (");
		Assert.DoesNotContain("GrassJiaobai (20, 0, -5)", part[1]);
		Assert.Contains("GrassJiaobai (20, 0, -5)", part[2]);
		Assert.DoesNotContain("FireGrass (-3, 0, -5)", part[2]);
		Assert.Equal(29.5f, X(part[2], ""), 1);
		Assert.True(X(part[2], "Main Camera \\(") > 28);
		Assert.Contains("TiliBar/Num: 1581 / 2400", part[2]);
	}

	[Fact]
	public void NightPassesIntoANewDayAndHurtsThePlayerOutside()
	{
		// Night with 3 s left: the next day comes and is saved after it; a longer night costs health every 40 s.
		GameRun game = new GameRun().Prefs("PlayerWeather_1=2,3,1,500");
		// The weather entry's second field is the time left in the current phase: 3 here, and 100
		// in the second run, where health first drops between 38 s and 42 s.
		string day = game.Run(ToLevel1, "screen", "wait 5", "screen", "wait 8");
		Assert.Contains("Day: Day 1", day.Split("scene GamePlay")[1]);
		Assert.Contains("Day: Day 2", day.Split("scene GamePlay")[2]);
		Assert.Contains("PlayerDay_1\ti\t2", File.ReadAllText(Path.Combine(game.dataDir, "PlayerPrefs.txt")));
		string night = new GameRun().Prefs("PlayerWeather_1=2,100,1,500").Run(ToLevel1, "wait 38", "screen", "wait 4", "screen");
		Assert.Contains("HealthBar/Num: 100 / 100", night.Split("scene GamePlay")[1]);
		Assert.Contains("HealthBar/Num: 99 / 100", night.Split("scene GamePlay")[2]);
	}

	[Fact]
	public void RainStartsWithItsMessageAndHurtsThePlayerOutside()
	{
		// The seed rolls rain at the first change of weather and dry weather at the next.
		string output = new GameRun { seed = "7" }.Prefs("PlayerWeather_1=0,300,1,1").Run(ToLevel1, "wait 2", "screen", "wait 20", "screen", "objects Rain", "wait 150", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("LookImage/Image [LookImage/WeatherRain]", screens[1]);
		Assert.Contains("HealthBar/Num: 99 / 100", screens[2]);
		Assert.Contains("WeatherManager/Rain ", screens[2]);
		Assert.DoesNotContain("WeatherManager/Rain ", screens[3]);
	}

	[Fact]
	public void ThePlayerDiesOfWhatRanOutWithTheDaysSurvived()
	{
		// The health entry reads food, water, stamina, health. 50 food, 0 water and 0.5 health end
		// in death by thirst within 3 s; swapping food and water gives starvation.
		string output = new GameRun().Prefs("PlayerHealthInfo_1=50,0,1600,0.5", "PlayerDay_1=3").Run(ToLevel1, "wait 3", "screen");
		Assert.Contains("Die/DieText: I died of thirst.", output);
		Assert.Contains("Die/DieDay: You survived 3 days", output);
		Assert.Contains("Die/Reload: Reload", output);
		Assert.Contains("Die/DieText: I starved to death.", new GameRun().Prefs("PlayerHealthInfo_1=0,50,1600,0.5").Run(ToLevel1, "wait 3", "screen"));
		// Neither hungry nor thirsty: the night outside takes the last health.
		Assert.Contains("Die/DieText: I died of illness.", new GameRun().Prefs("PlayerHealthInfo_1=50,50,1600,1", "PlayerWeather_1=2,100,1,500").Run(ToLevel1, "wait 41", "screen"));
	}

	[Fact]
	public void TheMapPanelListsTheFindableItemsAndStaysLockedUntilBought()
	{
		// Without a bought map the panel shows a lock and the findable items, and closing it
		// removes the panel. ditu_status_1=1 shows the map image instead.
		string locked = new GameRun().Run(ToLevel1, "click MapManager OpenDitu", "screen", "click MapManager CloseDitu", "screen");
		string[] screens = locked.Split("scene GamePlay");
		Assert.Contains("Ditu/DituLock", screens[1]);
		Assert.Contains("FindGrid/FindWupingItem", screens[1]);
		Assert.DoesNotContain("Ditu/", screens[2]);
		string bought = new GameRun().Prefs("ditu_status_1=1").Run(ToLevel1, "click MapManager OpenDitu", "screen");
		Assert.Contains("Ditu/DituImage [DituUI/ditu1]", bought);
		Assert.DoesNotContain("DituLock", bought);
	}

	[Fact]
	public void LevelsTwoToFourOpenWithTheirOwnMaps()
	{
		// Each level is left through BackMenu before the next starts. Splitting on the player's
		// start line gives one part after the first for each level, each holding that level's home
		// object.
		string output = new GameRun().Prefs("level_status_1=2", "level_status_2=1", "level_status_3=1", "level_status_4=1").Run(
			ToLevel1.Replace("Level1", "Level2"), "objects", "click ExitManager BackMenu", "wait 4",
			"click Level3 GoToDetail", "click SelectManager StartGame", "wait 4", "objects", "click ExitManager BackMenu", "wait 4",
			"click Level4 GoToDetail", "click SelectManager StartGame", "wait 4", "objects");
		string[] levels = output.Split("People (0, 0, 0)");
		Assert.Equal(4, levels.Length);
		Assert.Contains("TuziHome (15, 0, -16)", levels[1]);
		Assert.Contains("PangxieHome (-16, 0, -14)", levels[2]);
		Assert.Contains("FrogHome (16, 0, -16)", levels[3]);
	}
}
