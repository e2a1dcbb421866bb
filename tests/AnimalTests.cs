using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Animals, throwing, traps, killing and chests in the GamePlay scene as the start code builds it.
// The seed fixes which animals come out of their homes and where they wander, so each run repeats.
public class AnimalTests
{
	const string ToLevel1 = GamePlayTests.ToLevel1;
	// The bag's only item, a trap, put 3 units ahead of the player (at (3, 0, 0) from the start).
	const string PutTrap = "click HandWupingManager ShowHandThingList false\nclick HandWupingItem SelectThis\nclick HandWupingManager GoToPut\nclick ActionManager SureDoing\nwait 3";

	// Takes the tool (2 stone, 3 fork) and throws it: the aim is the press point less the throw
	// button's centre at 1150,150.
	static string Throw(int tool, string at)
	{
		return "click ToolManager SwitchHuoba " + tool + "\npress ThrowBtn " + at + "\nwait 0.6\nrelease ThrowBtn " + at + "\nwait 1.5";
	}

	// Level 2 from day 4 at night: the wolf 20 units to the right comes out once the player walks
	// near enough for its home to be shown, and the player stops right at it.
	static string[] WolfNight(params string[] prefs)
	{
		return new GameRun { seed = "3" }.Prefs(new[] { "level_status_1=2", "level_status_2=1", "PlayerDay_2=4", "PlayerWeather_2=2,200,1,500", "PlayerInfo_2=20,0,-10" }.Concat(prefs).ToArray())
			.Run(ToLevel1.Replace("Level1", "Level2"), GameRun.Walk(100, 0, 10.5f), "objects WolfHome/Wolf/Body", "wait 4.2", "screen", "wait 1", "screen", "wait 15", "screen")
			.Split("scene GamePlay");
	}

	static int Health(string screen)
	{
		return int.Parse(Regex.Match(screen, @"HealthBar/Num: (\d+)").Groups[1].Value);
	}

	[Fact]
	public void AWolfChasesThePlayerAndBites()
	{
		string[] screens = WolfNight();
		Assert.Contains("WolfHome/Wolf/Body (40, 0, -10)", screens[0]);
		Assert.Contains("Canvas/Blood [PlayUI/blood]", screens[1]);
		Assert.Equal(94, Health(screens[2]));
	}

	[Fact]
	public void ARabbitOutByDayFleesIntoItsHomeAndComesOutAgain()
	{
		Assert.DoesNotContain("TuziHome/Tuzi", new GameRun { seed = "9" }.Prefs("PlayerInfo_1=-12,0,-14", "PlayerWeather_1=2,200,1,500").Run(ToLevel1, "objects TuziHome"));
		string[] looks = new GameRun { seed = "9" }.Prefs("PlayerInfo_1=-12,0,-14").Run(
			ToLevel1, "objects TuziHome", GameRun.Walk(-100, 0, 1), "wait 1", "objects TuziHome", "wait 30", "objects TuziHome").Split("TuziHome (");
		Assert.Contains("TuziHome/Tuzi/Body (-15.22, 0, -15.21)", looks[1]);
		Assert.DoesNotContain("TuziHome/Tuzi", looks[2]);
		Assert.Contains("TuziHome/Tuzi/Body", looks[3]);
	}

	[Fact]
	public void AThrownStoneKillsTheSnakeWhichIsPickedUpAndAForkCannotCatchIt()
	{
		// The snake rests at its home 8 units to the right; a throw aimed a little up comes down there.
		string[] screens = new GameRun { seed = "12" }.Prefs("PlayerInfo_1=10,0,15", "PlayerTool_1=ToolStone:5,ToolZuzi:5").Run(
			ToLevel1, Throw(3, "1250 180"), "screen", Throw(2, "1250 180"), "screen", GameRun.Walk(100, 0, 3.6f), "wait 1", "tap 748 468", "screen").Split("scene GamePlay");
		Assert.Contains("LookText/Text: This animal can't be caught with a bamboo fork.", screens[1]);
		Assert.Contains("ToolStone/Num: 4", screens[2]);
		Assert.Contains("LookText/Text: The stone is broken.", screens[2]);
		Assert.Contains("BagNum: 1 / 30", screens[3]);
		Assert.Contains("Detail1/Icon [MeatUI/sijiaosheObj]", screens[3]);
	}

	[Fact]
	public void AShortTapOnTheThrowButtonThrowsNothingAndAForkAimedDownIsABadThrow()
	{
		string tap = "press ThrowBtn 1250 180\nwait 0.2\nrelease ThrowBtn 1250 180\nwait 0.1";
		// The fork thrown 45 degrees up, then 45 degrees down; a bad throw's words show for a moment.
		string Fork(int y) => $"press ThrowBtn 1250 {y}\nwait 0.6\nrelease ThrowBtn 1250 {y}\nwait 0.5\nscreen\nwait 2";
		string[] screens = new GameRun().Prefs("PlayerTool_1=ToolStone:5,ToolZuzi:5").Run(ToLevel1, "click ToolManager SwitchHuoba 2", tap, tap, tap, "wait 2", "screen",
			"click ToolManager SwitchHuoba 3", Fork(250), Fork(50)).Split("scene GamePlay");
		Assert.Contains("ToolStone/Num: 5", screens[1]);
		Assert.Contains("ToolZuzi/Num: 4", screens[2]);
		Assert.DoesNotContain("I can't throw it that way.", screens[2]);
		Assert.Contains("LookText/Text: I can't throw it that way.", screens[3]);
	}

	[Fact]
	public void APlacedTrapCatchesOvernightAndIsEmptied()
	{
		// A water trap (no need to keep away from it) put 3 units into the pond; the player wades in.
		string[] screens = new GameRun().Prefs("PlayerHandThings_1=SmallWaterTrap:1", "PlayerWeather_1=2,20,1,500", "PlayerInfo_1=9,0,-12").Run(
			ToLevel1, PutTrap, "screen", "wait 18", "objects SmallWaterTrap/", GameRun.Walk(100, 0, 1), "wait 1", "tap 667 468", "screen").Split("scene GamePlay");
		Assert.Contains("BagNum: 0 / 30", screens[1]);
		Assert.Contains("SmallWaterTrap/Catch0 (12, 0, -12)", screens[1]);
		Assert.Contains("LookText/Text: The trap caught something!", screens[2]);
		Assert.Contains("Detail1/Icon [MeatUI/shrimpMeat]", screens[2]);
		Assert.Contains("BagNum: 1 / 30", screens[2]);
	}

	[Fact]
	public void ATrapLeftForDaysBreaksAndIsTakenApart()
	{
		// Saved on day 1 with the player away; four days later the seed breaks the empty trap.
		GameRun game = new GameRun().Prefs("PlayerHandThings_1=StoneTrap:1");
		game.Run(ToLevel1, PutTrap, GameRun.Walk(-100, 0, 10), "click ExitManager SaveGame", "wait 2");
		game.seed = "7";
		string output = game.Prefs("level_status_1=1", "PlayerDay_1=5", "PlayerInfo_1=-17,0,0").Run(ToLevel1, GameRun.Walk(100, 0, 10.5f), "wait 2", "objects StoneTrap", "tap 714 468", "screen");
		Assert.Contains("StoneTrap/Broken ", output);
		Assert.Contains("Detail1/Icon [CailiaoUI/shuLineCailiao]", output);
		Assert.Contains("BagNum: 1 / 30", output);
	}

	[Fact]
	public void ACaughtAnimalIsCutIntoItsMeat()
	{
		string output = new GameRun().Prefs("PlayerHandThings_1=TuziObj:1", "PlayerTool_1=ToolKnife:100").Run(ToLevel1,
			"click HandWupingManager ShowHandThingList false", "click HandWupingItem SelectThis", "click HandWupingManager GoToKill", "wait 3", "screen");
		Assert.Contains("HandWupingItem/Name: Raw Big Meat", output);
		Assert.DoesNotContain("Name: Rabbit", output);
		Assert.Contains("ToolKnife/Num: 96", output);
	}

	[Fact]
	public void AnOpenedChestGivesItemsFromTheLevelsList()
	{
		string[] screens = new GameRun { seed = "5" }.Prefs("PlayerInfo_1=14,0,11").Run(ToLevel1, "wait 2", "tap 640 540", "screen",
			"click BaoxiangList/Grid/HandWupingItem SelectThis", "objects Baoxiang/", "screen").Split("scene GamePlay");
		Assert.Contains("BaoxiangList/Grid/HandWupingItem/Name: Vine\n", screens[1]);
		Assert.Contains("BaoxiangList/Grid/HandWupingItem/Name: Sharp Stone", screens[1]);
		Assert.Contains("Baoxiang/Open", screens[1]);
		Assert.Contains("BagNum: 1 / 30", screens[2]);
	}

	// The rules the jobs rest on.

	[Fact]
	public void ATrapOutsideItsZoneIsNotGoodThereAndCatchesNothing()
	{
		// The island (level 3) has no zone for the stone trap; the player keeps 15 units away over
		// the night and comes back.
		string[] screens = new GameRun().Prefs("level_status_1=2", "level_status_3=1", "PlayerHandThings_3=StoneTrap:1", "PlayerWeather_3=2,20,1,500").Run(
			ToLevel1.Replace("Level1", "Level3"), PutTrap, "screen", GameRun.Walk(-100, 0, 10), "wait 12", "objects StoneTrap/", GameRun.Walk(100, 0, 10.5f), "wait 2", "tap 676 468", "screen")
			.Split("scene GamePlay");
		Assert.Contains("LookText/Text: This trap is useless here.", screens[1]);
		Assert.Contains("StoneTrap/Before", screens[1]);
		Assert.Contains("Day: Day 2", screens[2]);
		Assert.Contains("LookText/Text: Nothing was caught.", screens[2]);
	}

	[Fact]
	public void AFlatThrowFallsShortOfTheSnake()
	{
		// Thrown level from 1 unit up, a stone comes down 5 units off and rolls on, harmless, to
		// rest 10 units away; the snake 8 units away lives and flees when the player comes.
		string output = new GameRun { seed = "12" }.Prefs("PlayerInfo_1=10,0,15", "PlayerTool_1=ToolStone:5").Run(
			ToLevel1, Throw(2, "1250 150"), "objects ThrowStone", GameRun.Walk(100, 0, 3.6f), "wait 1", "objects Sijiaoshe/");
		Assert.Contains("\nThrowStone (19.98, 0, 15)", output);
		Assert.DoesNotContain("CatchBtn", output);
	}

	[Fact]
	public void ALitTorchKeepsTheWolfFromBitingAgain()
	{
		string[] dark = WolfNight(), lit = WolfNight("PlayerTool_2=ToolFire:300");
		Assert.Equal(94, Health(lit[2]));
		Assert.Equal(94, Health(lit[3]));
		Assert.True(Health(dark[3]) < 94);
	}
}
