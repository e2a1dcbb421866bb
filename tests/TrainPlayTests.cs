using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The training (level 0, scene TrainPlay) from the level list: TrainManager's steps, each with its hint,
// done as a person would with the joystick, world buttons, bag and build list.
public class TrainPlayTests
{
	const string ToTraining = "click HomeManager GoToStartGame\nclick Level0 GoToDetail\nwait 4";
	const string Throw = "click ToolManager Switch 2\npress ThrowBtn 1050 138\ndrag ThrowBtn 1050 138\nwait 0.6\nrelease ThrowBtn 1050 138\nwait 1.5";
	const string Bag = "click HandWupingManager ShowHandThingList False\nclick HandWupingManager SelectLookOne ";

	// Holds the joystick right, left, up or down for that many seconds, then stands.
	static string Walk(char way, double seconds)
	{
		return GameRun.Walk(way == 'r' ? 100 : way == 'l' ? -100 : 0, way == 'u' ? 100 : way == 'd' ? -100 : 0, seconds);
	}

	// Walks there and taps the world button at that screen point.
	static string Tap(char way, double seconds, string at, double then = 1)
	{
		return Walk(way, seconds) + $"\nwait 1\ntap {at}\nwait {then}\nscreen";
	}

	[Fact]
	public void TheTrainingIsPlayedStepByStepAndSavedAsDone()
	{
		// Level 1 stays closed until the training is done.
		GameRun game = new GameRun().Prefs("level_status_0=1");
		string output = game.Run(ToTraining.Replace("GoToStartGame", "GoToStartGame\nscreen"), "objects", "screen",
			Tap('r', 1.38, "597 479", 1.6), Tap('r', 1.35, "597 479", 1.6), Tap('r', 1.35, "597 479", 1.6), Tap('r', 1.35, "597 479", 1.6),
			Tap('r', 1.35, "597 479", 1.6), Tap('r', 1.35, "597 479", 1.6), Tap('r', 1.35, "597 479"), Tap('r', 1.35, "720 479"),
			Walk('d', 2.13), "click ActionManager ReadyDrop", "click ActionManager SureDoing", "wait 2", "screen",
			Walk('l', 0.2), "wait 0.3", "click BuildManager OpenBuildList", "click BuildManager SelectBuild 1", "click BuildManager SureBuild", "wait 0.3",
			"click ActionManager SureDoing", "wait 5", "screen", "wait 3", "screen",
			// The stone, then the frog where it rests, then the bird.
			Tap('d', 2.45, "585 466", 0.3), Walk('d', 1.55), Walk('l', 0.45), "wait 5", Throw, "screen", Tap('l', 2.04, "614 479"),
			Tap('l', 2.49, "597 468", 0.3), Walk('r', 1.04), Walk('u', 1.52), "wait 0.5", Throw, "screen",
			Walk('d', 2.43), Tap('l', 2.25, "597 468"), Tap('r', 1.35, "597 468"), Tap('r', 1.35, "597 468"), Tap('r', 1.35, "597 468"),
			"click BuildManager OpenBuildList", "click BuildManager SelectBuild 0", "click BuildManager SureBuild", "wait 0.3", "click ActionManager SureDoing", "wait 8", "screen",
			Bag + "1", "click HandWupingItem SelectThis", "click HandWupingManager GoToKill", "wait 3",
			"click HandWupingItem SelectThis", "click HandWupingManager GoToCook", "wait 10", "screen", "click HandWupingItem SelectThis", "click HandWupingManager GoToEat", "wait 4", "screen",
			"click HandWupingManager HideHandThingList", "click BuildManager OpenBuildList", "click BuildManager SelectBuild 7", "click BuildManager SureBuild", "wait 5", "screen",
			Walk('l', 1.1), Tap('r', 1.2, "786 468"),
			// The fishing rod goes in the pond, dragged next to its edge by its footprint.
			Walk('r', 1.5), "wait 1", Bag + "2", "click HandWupingItem SelectThis", "click HandWupingManager GoToPut", "wait 0.5",
			"tap 810 360", "tap 770 360", "tap 735 360", "wait 0.3", "click ActionManager SureDoing", "wait 4", "screen",
			Walk('l', 1.76), Tap('u', 5.13, "600 462", 7), Walk('d', 5.13), Tap('r', 1.6, "692 470"), "wait 4", "screen", "wait 4", "screen");
		// It opens with the player at the start point and the first step's hints: its task and tip, the pointer
		// at the joystick and a marker on each big leaf.
		Assert.Contains("\nPeople (-0.55, 0, 12.84)", output);
		Assert.Contains("\nTrainPoint (2, 0, 13)", output);
		string first = output.Split("scene TrainPlay")[1];
		Assert.Contains("TrainTask/Task: Walk to the big leaves with the joystick and gather 18 Big Leaves.", first);
		Assert.Contains("Canvas/PointTip [PlayUI/pointTip]", first);
		// Each step's tip shows after the one before, to the last; then the end is saved and the level list shows again.
		int[] steps = Regex.Matches(output, @"TrainTask/Tip \[TrainUI/step(\d+)\]").Select(m => int.Parse(m.Groups[1].Value)).Distinct().ToArray();
		Assert.Equal(Enumerable.Range(1, 21), steps);
		Assert.Contains("TrainTask/Task: Training complete!", output);
		Assert.Contains("Level1/NotOpen", output.Split("scene ChoseLevel")[1]);
		string levels = output.Split("scene ChoseLevel").Last();
		Assert.DoesNotContain("Level1/NotOpen", levels);
		Assert.Contains("Level1/New", levels);
		Assert.Contains("Canvas/Level0/Title: Foraging", levels);
		Assert.DoesNotContain("Level0/Lock", levels);
		Assert.Contains("level_status_0\ti\t2", File.ReadAllText(Path.Combine(game.dataDir, "PlayerPrefs.txt")));
	}

	[Fact]
	public void AThingOfALaterStepCannotBeTakenEarly()
	{
		// At step 1 the player walks past the big leaves to the vine of step 2: it offers no button and gives nothing.
		string output = new GameRun().Run(ToTraining, Walk('r', 9.75), "wait 1", "objects Btn", "tap 597 468", "wait 1", "screen");
		Assert.DoesNotContain("CaijiBtn", output);
		Assert.Contains("TrainTask/Task: Walk to the big leaves with the joystick and gather 18 Big Leaves.", output);
		Assert.Contains("BagNum: 0 / 30", output);
	}
}
