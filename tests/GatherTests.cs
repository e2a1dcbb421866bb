/*
 * Plays level 1, and levels 3 and 4 for sea and swamp water, and checks what the hands-on jobs
 * change in the bag, the bars, the tools and the world objects. Command lists are built with
 * GameRun.Commands from shared steps such as walking, building the fire, opening the bag and
 * selecting an item. Dumps are split on the scene line, and an objects listing lands in the part
 * of the dump printed just before it.
 */
using System.Linq;
using Xunit;

// The player's hands-on jobs in the GamePlay scene: gather, carry, build, cook, eat and drink.
// World buttons are tapped at the screen points that `objects` gave for the same seeded run.
public class GatherTests
{
	/// <summary>
	/// Level 1 is entered the same way as in GamePlayTests, so the same seed puts buttons at the
	/// same screen points.
	/// </summary>
	const string ToLevel1 = GamePlayTests.ToLevel1;


	// Into the big leaf at (4, 0, 3) and onto its gather button.
	static readonly string[] ToBigLeaf = GameRun.Commands(ToLevel1, GameRun.Walk(80, 60, 2), "objects BigLeaf/Buttons/", "tap 712 555");
	// Into the bark at (11, 0, -3), which needs the stone knife, and onto its gather button.
	static readonly string[] ToShupi = GameRun.Commands(ToLevel1, GameRun.Walk(100, -27, 5.8f), "wait 3", "tap 658 448", "wait 0.5", "screen", "wait 2", "screen");
	/// <summary>
	/// These are enough materials for a fire. The shortage test cuts firewood to 2 and is told 2 /
	/// 4, so the fire takes 4 firewood.
	/// </summary>
	const string Fire = "PlayerHandThings_1=HardLittleWood:1,FireGrass:3,Shuzhi:2,FireWood:6";
	/// <summary>
	/// Fire is build 0 in level 1's list; the 8 s wait covers its building before the next command.
	/// </summary>
	static readonly string[] BuildFire = { "click BuildManager OpenBuildList", "click BuildManager SelectBuild 0", "click BuildManager SureBuild", "wait 0.5", "click ActionManager SureDoing", "wait 8" };
	const string Bag = "click HandWupingManager ShowHandThingList false";
	const string Select = "click HandWupingItem SelectThis";

	/// <summary>
	/// Reads the first stamina value in a dump, such as 1448 from "TiliBar/Num: 1448 / 2400".
	/// </summary>
	static int Tili(string screen)
	{
		return int.Parse(System.Text.RegularExpressions.Regex.Match(screen, @"TiliBar/Num: (\d+)").Groups[1].Value);
	}

	[Fact]
	public void GatheringALeafFillsTheBagAndTheLeafStaysGoneUntilItsRegrowDay()
	{
		GameRun game = new GameRun();
		// The gather yields 2 leaves, shown as a gain with no shortage alarm, and the save is in
		// the data folder before the next Run.
		string output = game.Run(GameRun.Commands(ToBigLeaf, "wait 2", "screen", "click ExitManager SaveGame", "wait 2"));
		Assert.Contains("BigLeaf/Buttons/CaijiBtn", output);
		Assert.Contains("BagBtn/BagNum: 2 / 30", output);
		Assert.Contains("Detail1/Type [PlayUI/get]\nCanvas/LookDetailNewManager/Detail1/Icon [CailiaoUI/bigLeafCailiao]\nCanvas/LookDetailNewManager/Detail1/Num: 2", output);
		Assert.DoesNotContain("LoseAlarm", output);
		// The later Runs reuse the folder. Prefs rewrites PlayerPrefs.txt as a whole, leaving only
		// day 4 and the training entry.
		Assert.DoesNotContain("BigLeaf/BigYezi (4, 0, 3)", game.Run(ToLevel1, "objects BigLeaf/BigYezi"));
		// A big leaf regrows within 3 days.
		Assert.Contains("BigLeaf/BigYezi (4, 0, 3)", game.Prefs("PlayerDay_1=4").Run(ToLevel1, "objects BigLeaf/BigYezi"));
	}

	[Fact]
	public void TheBagListsItsThingsByFilterDropsOneAndPutsABoxDownToPickUpAgain()
	{
		// Filter 1 lists only the grilled mushroom. Dropping the trap takes the bag from 3 to 2,
		// and the box is put down with its pick-up button at screen (712, 468), which the tap then
		// uses to take it back.
		string output = new GameRun().Prefs("PlayerHandThings_1=GrassMoguCanEat:1,SmallBirdTrap:1,BambooBox:1").Run(ToLevel1, Bag, "screen",
			"click HandWupingManager SelectLookOne 1", "screen", Select, "screen",
			"click HandWupingManager SelectLookOne 2", Select, "click HandWupingManager DropLastSelectThing", "screen",
			"click HandWupingManager SelectLookOne 3", Select, "click HandWupingManager GoToPutOther", "click ActionManager SureDoing", "wait 6",
			"objects BambooBox/Buttons/", "tap 712 468", "wait 1", "screen", "objects BambooBox");
		// There are five dumps: the full list, the filtered list, the selected item's actions, the
		// bag after dropping and placing, and the bag after picking the box up.
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HandWupingList/BagNum: 3 / 30", screens[1]);
		foreach (string name in new[] { "Grilled Mushroom", "Simple Bird Trap", "Bamboo Flask" }) Assert.Contains("HandWupingItem/Name: " + name, screens[1]);
		Assert.Contains("HandWupingItem/Name: Grilled Mushroom", screens[2]);
		Assert.DoesNotContain("Simple Bird Trap", screens[2]);
		Assert.Contains("Actions/EatBtn/Eat: Eat", screens[3]);
		Assert.Contains("Actions/DropBtn/DropAway: Drop", screens[3]);
		Assert.Contains("HandWupingList/BagNum: 2 / 30", screens[4]);
		Assert.DoesNotContain("Simple Bird Trap", screens[4]);
		Assert.Contains("BambooBox/Buttons/GetBoxBtn (1, 1, 1.5) screen (712, 468)", screens[4]);
		Assert.Contains("BagBtn/BagNum: 2 / 30", screens[5]);
		Assert.Contains("Detail1/Icon [CailiaoUI/bambooBoxCailiao]", screens[5]);
		Assert.DoesNotContain("BambooBox (", screens[5]);
	}

	[Fact]
	public void TheBuildListShowsTheLevelsBuildsAndBuildingTakesTheMaterials()
	{
		// Build 41, the signpost, shows its first material at 2 / 2 and stands at (3, 0, 0). Build
		// 2, the stone knife, goes into the tools bar. Together they use all six items and 60
		// stamina, from 1600 to 1540.
		string output = new GameRun().Prefs("PlayerHandThings_1=SharpStone:1,HardLittleWood:1,Tengtiao:1,Shiban:2,Shuzhi:1").Run(ToLevel1,
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 41", "screen", "click BuildManager SureBuild", "wait 0.5",
			"click ActionManager SureDoing", "wait 5", "objects Lubiao",
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 2", "click BuildManager SureBuild", "wait 4", "screen");
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("Rows/StoneKnife [PlayUI/buildRow]", screens[1]);
		// The filter is built in the grassland and on the island only.
		Assert.DoesNotContain("Rows/Guolvqi", screens[1]);
		Assert.Contains("Detail/Name: Signpost", screens[1]);
		Assert.Contains("Detail/Cailiao1/Num: 2 / 2", screens[1]);
		Assert.Contains("Lubiao (3, 0, 0)", screens[1]);
		Assert.Contains("Tools/ToolKnife [PlayUI/ToolKnife]", screens[2]);
		Assert.Contains("BagBtn/BagNum: 0 / 30", screens[2]);
		Assert.Contains("TiliBar/Num: 1540 / 2400", screens[2]);
	}

	[Fact]
	public void AFireBurnsDownWoodMakesItBigAndATorchLitFromItBurnsOut()
	{
		// In rain of level 3 an open fire burns three times as fast: big above 300 of its 400 s.
		string output = new GameRun().Prefs(Fire, "PlayerWeather_1=0,300,3,500").Run(GameRun.Commands(ToLevel1, BuildFire, GameRun.Walk(-100, 0, 1), GameRun.Walk(100, 0, 1.6f),
			"objects Fire/FireObj/", "wait 35", "objects Fire/FireObj/", "tap 619 468", "objects Fire/FireObj/", "tap 792 468", "wait 1", "screen"));
		// Splitting on the fire's path leaves each part starting with the rest of its size name.
		string[] fires = output.Split("Fire/FireObj/Fire");
		Assert.StartsWith("Big", fires[1]);
		Assert.StartsWith("Mid", fires[2]);
		Assert.StartsWith("Big", fires[3]);
		Assert.Contains("Tools/ToolHuoba [PlayUI/ToolHuoba]", output);
		Assert.Contains("BagBtn/BagNum: 0 / 30", output);
		GameRun burnt = new GameRun().Prefs("PlayerTool_1=ToolFire:3");
		// A torch entry of 3 shows in the first dump and is gone 4 s later.
		string torch = burnt.Run(ToLevel1, "screen", "wait 4", "screen", "click ExitManager SaveGame", "wait 2");
		Assert.Contains("ToolHuoba", torch.Split("scene GamePlay")[1]);
		Assert.DoesNotContain("ToolHuoba", torch.Split("scene GamePlay")[2]);
		// The burnt-out torch is not saved, so it does not come back after a load.
		Assert.DoesNotContain("PlayerTool_1", SaveLoadTests.Prefs(burnt));
	}

	[Fact]
	public void RawFoodOnTheFireCooksAndEatingItFeedsThePlayer()
	{
		// Cooking turns the raw mushroom grilled within 7 s. Eating it then raises food from 48 to
		// 56 and health from 90 to 91.
		string output = new GameRun().Prefs("PlayerHandThings_1=HardLittleWood:1,FireGrass:3,Shuzhi:1,FireWood:4,GrassMoguFresh:1", "PlayerHealthInfo_1=50,50,1600,90").Run(GameRun.Commands(ToLevel1, BuildFire,
			Bag, Select, "screen", "click HandWupingManager GoToCook", "wait 7", "screen", Bag, Select, "click HandWupingManager GoToEat", "wait 3", "screen"));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HandWupingItem/Name: Raw Mushroom", screens[1]);
		Assert.Contains("Actions/CookBtn", screens[1]);
		Assert.Contains("HandWupingItem/Name: Grilled Mushroom", screens[2]);
		Assert.DoesNotContain("Raw Mushroom", screens[2]);
		Assert.Contains("ShiwuBar/Num: 48 / 100", screens[2]);
		Assert.Contains("ShiwuBar/Num: 56 / 100", screens[3]);
		Assert.Contains("HealthBar/Num: 91 / 100", screens[3]);
	}

	[Fact]
	public void RiverWaterIsDrunkThereAndFromABoxFilledWithIt()
	{
		// Water has fallen from 30 to 28 when the box is filled at the river. Drinking the box
		// gives 53 and empties it, and the river's own water button, tapped at its listed point,
		// brings water to 99 over 10 s.
		string output = new GameRun().Prefs("PlayerHandThings_1=BambooBox:1", "PlayerHealthInfo_1=50,30,1600,100").Run(GameRun.Commands(ToLevel1, GameRun.Walk(100, -60, 9), "wait 0.5",
			Bag, Select, "click HandWupingManager GoToPutWater", "wait 3", "screen", Select, "click HandWupingManager GoToDrinkWater", "wait 3", "screen",
			"click HandWupingManager HideHandThingList", "objects WaterBtn", "tap 640 468", "wait 10", "screen"));
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("HandWupingItem/Name: Bamboo Flask of Water", screens[1]);
		Assert.Contains("WaterBar/Num: 28 / 100", screens[1]);
		Assert.Contains("WaterBar/Num: 53 / 100", screens[2]);
		Assert.Contains("HandWupingItem/Name: Bamboo Flask\n", screens[2]);
		Assert.Contains("People/Buttons/WaterBtn (11.98, 0.5, -5.69) screen (640, 468)", screens[2]);
		Assert.Contains("WaterBar/Num: 99 / 100", screens[3]);
	}

	[Fact]
	public void SeaWaterIsFilteredToDrinkAndSwampWaterIsMuddy()
	{
		// Build the filter and a torch, fill the box in the sea to the south, back to the filter.
		string sea = new GameRun().Prefs("level_status_3=1", "PlayerHandThings_3=BambooBox:1,ZhuziTree:3,FireGrass:2,FireWood:1,Shuzhi:1",
			"PlayerTool_3=ToolKnife:100", "PlayerHealthInfo_3=50,30,1600,100").Run(GameRun.Commands(ToLevel1.Replace("Level1", "Level3"),
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 23", "click BuildManager SureBuild", "wait 0.5", "click ActionManager SureDoing", "wait 5",
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 11", "click BuildManager SureBuild", "wait 4",
			GameRun.Walk(0, -100, 12), "wait 0.5", Bag, Select, "click HandWupingManager GoToPutWater", "wait 3", "screen", "click HandWupingManager HideHandThingList",
			GameRun.Walk(5, 100, 12), Bag, Select, "click HandWupingManager GoToGuolvWater", "wait 6", "screen", Select, "click HandWupingManager GoToDrinkWater", "wait 3", "screen"));
		// The seawater becomes water at the filter, and drinking it brings water from 24 to 49.
		string[] screens = sea.Split("scene GamePlay");
		Assert.Contains("HandWupingItem/Name: Bamboo Flask of Seawater", screens[1]);
		Assert.Contains("HandWupingItem/Name: Bamboo Flask of Water", screens[2]);
		Assert.Contains("WaterBar/Num: 24 / 100", screens[2]);
		Assert.Contains("WaterBar/Num: 49 / 100", screens[3]);
		string swamp = new GameRun().Prefs("level_status_4=1", "PlayerHandThings_4=BambooBox:1").Run(GameRun.Commands(ToLevel1.Replace("Level1", "Level4"),
			GameRun.Walk(0, -100, 9), "wait 0.5", Bag, Select, "click HandWupingManager GoToPutWater", "wait 3", "screen"));
		Assert.Contains("HandWupingItem/Name: Bamboo Flask of Muddy Water", swamp);
	}

	[Fact]
	public void AFloorTreeIsCarriedPutDownAndCutIntoFirewood()
	{
		// The tree is picked up at its listed button, dropped, and cut with the axe: the bag holds
		// 5 firewood, stamina is at 1539, and the tree is gone from where it was dropped.
		string output = new GameRun().Prefs("PlayerTool_1=ToolAx:100").Run(GameRun.Commands(ToLevel1, GameRun.Walk(-80, 64, 2.4f), "wait 3", "objects FloorTree/Buttons/",
			"tap 613 558", "wait 1", "screen", "click ActionManager ReadyDrop", "click ActionManager SureDoing", "wait 3", GameRun.Walk(-100, 0, 0.5f), "wait 3",
			"objects FloorTree", "tap 568 468", "wait 6", "screen", "objects FloorTree"));
		Assert.Contains("FloorTree/Buttons/PickBtn (-3.8, 1, 5.5) screen (613.31, 558.47)", output);
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("ActionManager/DropBtn/DropAway: Drop", screens[1]);
		Assert.Contains("FloorTree/Buttons/FenjieBtn (-5.43, 1, 4.24) screen (568.5", screens[1]);
		Assert.Contains("BagBtn/BagNum: 5 / 30", screens[2]);
		Assert.Contains("Detail1/Icon [CailiaoUI/fireWoodCailiao]", screens[2]);
		Assert.Contains("TiliBar/Num: 1539 / 2400", screens[2]);
		Assert.DoesNotContain("FloorTree (-5.43", screens[2]);
	}

	[Fact]
	public void TheCampStoresThingsGivesThemBackAndSleepingThereEndsTheNight()
	{
		// Builds the camp, build 1, near the start, walks right and back, and taps its store
		// button at its listed point.
		string[] toCamp = GameRun.Commands(ToLevel1,
			GameRun.Walk(-100, 40, 1.5f), "wait 0.5", "click BuildManager OpenBuildList", "click BuildManager SelectBuild 1", "click BuildManager SureBuild", "wait 0.5",
			"click ActionManager SureDoing", "wait 5", GameRun.Walk(100, 0, 1), GameRun.Walk(-100, 0, 1.5f), "wait 3", "objects GreenHouse/Buttons/", "tap 603 468");
		// The bag counts show the camp uses the 18 leaves and 4 vines, leaving 3 firewood. Storing
		// one gives store 1 and bag 2, storing all gives 3 and 0, and taking one back gives 2 and
		// a slot of 1. The tap at (517, 468) then ends the 60 s night, and stamina rises from 1448
		// to above 1800.
		string output = new GameRun().Prefs("PlayerHandThings_1=BigLeaf:18,Tengtiao:4,FireWood:3", "PlayerWeather_1=2,60,1,500").Run(GameRun.Commands(toCamp,
			"click HandWupingList/Grid/HandWupingItem SelectThis", "click HandWupingManager StoreLastSelectThing", "screen",
			"click HandWupingManager StoreAllThings", "screen",
			"click StoreWupingList/Grid/HandWupingItem SelectThis", "click StoreWupingManager GetUpLastSelectThing", "screen",
			"click StoreWupingManager CloseStoreList", "tap 517 468", "wait 8", "screen"));
		Assert.Contains("GreenHouse/Buttons/StoreBtn (-4.97, 1, 2.53) screen (603.19, 468)", output);
		string[] screens = output.Split("scene GamePlay");
		Assert.Contains("StoreWupingList/StoreNum: 1 / 200", screens[1]);
		Assert.Contains("HandWupingList/BagNum: 2 / 30", screens[1]);
		Assert.Contains("StoreWupingList/StoreNum: 3 / 200", screens[2]);
		Assert.Contains("HandWupingList/BagNum: 0 / 30", screens[2]);
		Assert.Contains("StoreWupingList/StoreNum: 2 / 200", screens[3]);
		Assert.Contains("HandWupingList/Grid/HandWupingItem/Num: 1", screens[3]);
		Assert.Contains("HealthManager/Day: Day 1", screens[3]);
		Assert.Contains("TiliBar/Num: 1448 / 2400", screens[3]);
		Assert.Contains("HealthManager/Day: Day 2", screens[4]);
		Assert.True(Tili(screens[4]) > 1800);
		// Storing all into a camp that fills up leaves the rest in the bag and says so.
		string full = new GameRun().Prefs("PlayerHandThings_1=BigLeaf:18,Tengtiao:4,FireWood:190,Shuzhi:20").Run(GameRun.Commands(toCamp, "click HandWupingManager StoreAllThings", "screen"));
		// After the camp build, 190 firewood plus 20 sticks make 210: the store takes 200 and 10
		// stay in the bag.
		Assert.Contains("StoreWupingList/StoreNum: 200 / 200", full);
		Assert.Contains("HandWupingList/BagNum: 10 / 30", full);
		Assert.Contains("LookText/Text: The camp storage is full.", full);
	}

	[Fact]
	public void TooFewMaterialsAFullBagAFullPlayerAndTheWrongToolAreEachToldAndChangeNothing()
	{
		// With only 2 of the 4 firewood nothing is built, and the bag keeps all 8 items (1 + 3 + 2
		// + 2).
		string few = new GameRun().Prefs(Fire.Replace("FireWood:6", "FireWood:2")).Run(ToLevel1, BuildFire[0], BuildFire[1], BuildFire[2], "wait 0.5", "screen", "objects Fire");
		Assert.Contains("Detail/Cailiao4/Num: 2 / 4", few);
		Assert.Contains("Detail1/Type [PlayUI/need]\nCanvas/LookDetailNewManager/Detail1/Icon [CailiaoUI/fireWoodCailiao]\nCanvas/LookDetailNewManager/Detail1/Num: 2", few);
		// Firewood is found on the map, so the shortage offers its way there.
		Assert.Contains("Detail1/LookAdBtn/LoseAlarm", few);
		Assert.Contains("BagBtn/BagNum: 8 / 30", few);
		Assert.DoesNotContain("\nFire (", few);

		// 29 vines plus the 2 leaves of a gather would pass 30, so the gather is refused and the
		// bag stays at 29.
		string full = new GameRun().Prefs("PlayerHandThings_1=Tengtiao:29").Run(GameRun.Commands(ToBigLeaf, "wait 0.3", "screen"));
		Assert.Contains("LookImage/Image [LookImage/PackageFull]", full);
		Assert.Contains("BagBtn/BagNum: 29 / 30", full);

		// With food 98 and water 99 eating is refused and the item stays in the bag.
		string fed = new GameRun().Prefs("PlayerHandThings_1=GrassJiaobai:1", "PlayerHealthInfo_1=98,99,1600,90").Run(ToLevel1, Bag, Select, "click HandWupingManager GoToEat", "wait 1", "screen");
		Assert.Contains("LookText/Text: I'm full now.", fed);
		Assert.Contains("BagBtn/BagNum: 1 / 30", fed);

		// With only the axe the bark is not gathered and stamina drops by just 2. With the stone
		// knife the gather costs 30 stamina and 8 of the knife's 100 and puts 1 in the bag.
		string[] ax = new GameRun().Prefs("PlayerTool_1=ToolAx:100").Run(ToShupi).Split("scene GamePlay");
		Assert.Contains("LookImage/Image [LookImage/NeedStoneKnife]", ax[1]);
		Assert.Contains("TiliBar/Num: 1598 / 2400", ax[2]);
		Assert.Contains("BagBtn/BagNum: 0 / 30", ax[2]);
		string[] knife = new GameRun().Prefs("PlayerTool_1=ToolKnife:100").Run(ToShupi).Split("scene GamePlay");
		Assert.Contains("TiliChange/Num: -30", knife[1]);
		Assert.Contains("ToolKnife/Num: 92", knife[1]);
		Assert.Contains("BagBtn/BagNum: 1 / 30", knife[2]);
	}
}
