using System.IO;
using System.Text.RegularExpressions;
using Xunit;

// The exit menu, saving and loading, and the death screen, through the GamePlay scene as the start
// code builds it: each test saves, then loads again (back through the level list or a new start).
public class SaveLoadTests
{
	const string ToLevel1 = GamePlayTests.ToLevel1;
	// Save-and-quit and GiveUp end at the level list; from there back into level 1.
	const string Reenter = "wait 8\nclick Level1 GoToDetail\nclick SelectManager StartGame\nwait 4";
	// Up and left to the fallen tree at (-5, 4), which a camp takes and which can be carried.
	const string ToTree = "press Joystick 70 214\ndrag Joystick 70 214\nwait 2.6\nrelease Joystick 70 214";
	// Out of the camp just built and back in, so that its buttons show.
	const string IntoCamp = "press Joystick 250 150\ndrag Joystick 250 150\nwait 1\ndrag Joystick 50 150\nwait 1.3\nrelease Joystick 50 150\nwait 0.2";

	static string Build(int buildThing)
	{
		return "click BuildManager OpenBuildList\nclick BuildManager SelectBuild " + buildThing + "\nclick BuildManager SureBuild\nclick ActionManager SureDoing\nwait 5";
	}

	// The first thing in the bag put down in front of the player.
	static string Put(string how)
	{
		return "click HandWupingManager ShowHandThingList false\nclick HandWupingItem SelectThis\nclick HandWupingManager " + how + "\nclick ActionManager SureDoing\nwait 5";
	}

	internal static string Prefs(GameRun game)
	{
		return File.ReadAllText(Path.Combine(game.dataDir, "PlayerPrefs.txt"));
	}

	// Where `objects` put the object of that name, each time it was asked.
	static string[] Places(string output, string name)
	{
		MatchCollection m = Regex.Matches(output, "(?m)^" + name + @" \([^)]*\)");
		string[] places = new string[m.Count];
		for (int i = 0; i < m.Count; i++) places[i] = m[i].Value;
		return places;
	}

	[Fact]
	public void TheMenuOpensWithEscapeOnAndroidInTheChosenLanguageResumesAndGoesBackToTheLevelList()
	{
		GameRun game = new GameRun { lang = "zh_CN.UTF-8", platform = "Android" };
		string[] screens = game.Run(ToLevel1, "key Escape", "screen", "click ExitManager CloseExit", "screen",
			"click ExitManager OpenExit", "click ExitManager BackMenu", "wait 5", "screen").Split("scene ");
		Assert.Contains("Exit/ResumeBtn/ResumeGame: 继续游戏", screens[1]);
		Assert.Contains("Exit/SaveBtn/SaveGame: 保存游戏", screens[1]);
		Assert.Contains("Exit/BackMenuBtn/BackMenu: 返回菜单", screens[1]);
		Assert.Contains("Exit/SaveAndQuitBtn/SaveAndQuit: 保存并退出", screens[1]);
		Assert.DoesNotContain("Canvas/Exit", screens[2]);
		Assert.StartsWith("ChoseLevel", screens[3]);
		Assert.DoesNotContain("PlayerInfo_1", Prefs(game));
		// Elsewhere Escape does nothing; the menu button opens it.
		Assert.DoesNotContain("Canvas/Exit", new GameRun().Run(ToLevel1, "key Escape", "screen"));
	}

	[Fact]
	public void SavingShowsItsMessagesAndIsRefusedWhileStaminaIsInDanger()
	{
		GameRun game = new GameRun();
		string[] screens = game.Run(ToLevel1, "click ExitManager OpenExit", "click ExitManager SaveGame", "wait 0.5", "screen", "wait 1", "screen").Split("scene ");
		Assert.Contains("Tip: Saving", screens[1]);
		Assert.DoesNotContain("Canvas/Exit", screens[1]);
		Assert.Contains("Tip: Game saved.", screens[2]);
		Assert.Contains("PlayerInfo_1", Prefs(game));
		// Water 15 of 100 is below the danger line (a fifth): neither save nor save-and-quit saves.
		GameRun thirsty = new GameRun().Prefs("PlayerHealthInfo_1=80,15,1600,100");
		string refused = thirsty.Run(ToLevel1, "click ExitManager OpenExit", "click ExitManager SaveGame", "click ExitManager SaveAndQuit", "wait 0.5", "screen");
		Assert.Contains("Tip: Now is not the time to save the game.", refused);
		Assert.Contains("Canvas/Exit", refused);
		Assert.DoesNotContain("PlayerInfo_1", Prefs(thirsty));
	}

	[Fact]
	public void AFinishedTaskIsAutosavedAndWithTheSettingsOffNeitherItNorTheNightSaves()
	{
		// Building the signpost finishes a task; 7 s later the game saves (the night's autosave is in GamePlayTests).
		GameRun on = new GameRun().Prefs("PlayerHandThings_1=Shiban:2,Shuzhi:1");
		Assert.Contains("Tip: Auto-saving the game", on.Run(ToLevel1, Build(41), "wait 3.5", "screen"));
		Assert.Contains("PlayerInfo_1", Prefs(on));
		GameRun off = new GameRun().Prefs("PlayerHandThings_1=Shiban:2,Shuzhi:1", "PlayerWeather_1=2,3,1,500", "auto_save_over_night=0", "auto_save_finish_task=0");
		string output = off.Run(ToLevel1, Build(41), "wait 8", "screen");
		Assert.Contains("Day: Day 2", output);
		Assert.Contains("Task1/Num: 1 / 1", output);
		Assert.DoesNotContain("PlayerInfo_1", Prefs(off));
	}

	[Fact]
	public void SaveAndQuitThenEnteringAgainBringsBackThePlayerAndTheChangedMap()
	{
		// A device whose numbers have decimal commas saves and loads the same.
		GameRun game = new GameRun { lang = "de_DE.UTF-8" }.Prefs("PlayerHandThings_1=FireWood:3,Shuzhi:2", "PlayerTool_1=ToolFire:200,ToolKnife:100",
			"PlayerHealthInfo_1=50,60,1500,90", "PlayerWeather_1=2,200,2,300", "PlayerDay_1=3");
		string output = game.Run(ToLevel1,
			// Gather the big leaf at (4, 3), then carry the fallen tree at (-5, 4) two to the left.
			"press Joystick 230 210", "drag Joystick 230 210", "wait 2", "release Joystick 230 210", "wait 0.5", "tap 684 533", "wait 5",
			"press Joystick 72 168", "drag Joystick 72 168", "wait 3.6", "release Joystick 72 168", "wait 0.5", "tap 598 498", "wait 2",
			"click ActionManager ReadyDrop", "click ActionManager SureDoing", "wait 2", "screen", "objects",
			"click ExitManager SaveAndQuit", Reenter, "screen", "objects", "click ExitManager SaveGame", "wait 2");
		string[] parts = output.Split("scene GamePlay");
		string after = parts[2];
		Assert.Equal(Places(parts[1], "People"), Places(after, "People"));
		Assert.Equal(Places(parts[1], "Main Camera"), Places(after, "Main Camera"));
		Assert.Equal(Places(parts[1], "FloorTree"), Places(after, "FloorTree"));
		Assert.Contains("FloorTree (-5.4, 0, 3.63)", after);
		Assert.Contains("BigLeaf/BigYezi (7, 0, 6)", after);
		Assert.DoesNotContain("BigLeaf/BigYezi (4, 0, 3)", after);
		Assert.Contains("BagNum: 7 / 30", after);
		Assert.Contains("ToolKnife/Num: 100", after);
		Assert.Contains("ShiwuBar/Num: 48 / 100", after);
		Assert.Contains("HealthBar/Num: 90 / 100", after);
		Assert.Contains("Day: Day 3", after);
		// Saved again after the load: still night and rain, and the torch burning down from its saved time.
		string prefs = Prefs(game);
		Assert.Matches("PlayerWeather_1\ts\t2,[0-9.]+,2,", prefs);
		int torch = int.Parse(Regex.Match(prefs, "ToolFire:([0-9]+)").Groups[1].Value);
		Assert.InRange(torch, 150, 195);
	}

	[Fact]
	public void AfterQuitAndANewStartPlacedThingsComeBackWithTheirContentsAndTheTasksStayDone()
	{
		// On a device whose numbers have decimal commas.
		GameRun game = new GameRun { lang = "de_DE.UTF-8" }.Prefs("PlayerHandThings_1=SmallBirdTrap:1,ShupiBox:1,HardLittleWood:3,FireGrass:3,Shuzhi:2,FireWood:6,Shiban:2,BigLeaf:22,Tengtiao:4");
		// A fire with its shelter, a signpost, a trap and a box in a row; a camp by the fallen tree, with the two firewood left stored in it.
		string before = game.Run(ToLevel1, Build(0), "click Fire UpdateFire", Build(41), Put("GoToPut"), Put("GoToPutOther"), ToTree, Build(1), IntoCamp,
			"tap 550 468", "click HandWupingManager StoreAllThings", "click StoreWupingManager CloseStoreList", "objects", "click ExitManager SaveAndQuit", "wait 3");
		string after = game.Run(ToLevel1, "objects", "tap 575 468", "screen");
		foreach (string name in new[] { "People", "Fire", "Lubiao", "SmallBirdTrap", "ShupiBox", "GreenHouse" })
		{
			Assert.Single(Places(before, name));
			Assert.Equal(Places(before, name), Places(after, name));
		}
		Assert.Contains("\nFire/Shelter", after);
		Assert.DoesNotContain("FloorTree (-5, 0, 4)", after);
		Assert.Contains("StoreWupingList/StoreNum: 2 / 200", after);
		Assert.Contains("StoreWupingList/Grid/HandWupingItem/Name: Firewood", after);
		Assert.Contains("Tasks/NewTaskTime", after);
		Assert.DoesNotContain("Tasks/Task1", after);
	}

	[Fact]
	public void AfterDeathReloadGoesBackToTheLastSaveAndGiveUpResetsTheLevel()
	{
		// A night in the camp with too much stamina to sleep: the fast-play button's ad skips to the day, which starves the player.
		GameRun game = new GameRun().Prefs("PlayerHandThings_1=BigLeaf:18,Tengtiao:4,FireWood:3", "PlayerHealthInfo_1=25,25,1800,25", "PlayerWeather_1=2,300,1,500");
		string die = "wait 1\nclick LookAdTipManager OpenNightToDayTip\nclick LookAdTipManager LookAd\nwait 1";
		string[] screens = game.Run(ToLevel1, ToTree, Build(1), IntoCamp, "click ExitManager SaveGame", "tap 464 468", die, "screen",
			"click HealthManager ReloadGame", "wait 5", "screen", "objects GreenHouse", "tap 492 468", die, "click HealthManager GiveUpGame", Reenter, "screen", "objects").Split("scene ");
		Assert.Contains("Die/DieText: I starved to death.", screens[1]);
		Assert.Contains("Die/Reload: Reload", screens[1]);
		Assert.Contains("Die/GiveUp: Give Up", screens[1]);
		Assert.DoesNotContain("Canvas/Die", screens[2]);
		Assert.Contains("HealthBar/Num: 25 / 100", screens[2]);
		Assert.Contains("Day: Day 1", screens[2]);
		Assert.Contains("\nGreenHouse (-6.81, 0, 3.05)", screens[2]);
		Assert.Contains("HealthBar/Num: 100 / 100", screens[3]);
		Assert.Contains("BagNum: 0 / 30", screens[3]);
		Assert.Contains("\nPeople (0, 0, 0)", screens[3]);
		Assert.DoesNotContain("GreenHouse", screens[3]);
	}
}
