/*
 * Drives the home screen through GameRun, which runs a list of commands and returns the text they
 * print. Each test then looks in that text for labels, sprite names, scene names or object
 * positions. A GameRun keeps its state between Run calls, so a later run in the same test sees the
 * language and switches that an earlier run chose.
 */
using System.Text.RegularExpressions;
using Xunit;

public class HomeTests
{
	[Theory]
	[InlineData("C", "Start: Start")]
	[InlineData("zh_CN.UTF-8", "Start: 开始")]
	[InlineData("zh_TW.UTF-8", "Start: 開始")]
	public void FirstStartSpeaksTheDeviceLanguage(string lang, string start)
	{
		// With the "C" locale the start label is in English; the two Chinese locales pick the
		// simplified and traditional texts.
		Assert.Contains(start, new GameRun { lang = lang }.Run("screen"));
	}

	[Fact]
	public void SlideshowMovesToTheNextImageBesideTheStandingPlayer()
	{
		string output = new GameRun().Run("screen", "wait 7", "screen", "objects People");
		// Captures the single digit after "Slide" in each screen dump; the two screens give two
		// matches.
		MatchCollection shown = Regex.Matches(output, @"Slide(\d) ");
		Assert.Contains("People (0, 0, 0)", output);
		Assert.Equal(2, shown.Count);
		// Slides are numbered 1 to 3 and wrap: after Slide3 comes 3 % 3 + 1 = 1, and after Slide1
		// comes 2.
		Assert.Equal(int.Parse(shown[0].Groups[1].Value) % 3 + 1, int.Parse(shown[1].Groups[1].Value));
	}

	[Fact]
	public void ChosenLanguageIsKeptAcrossStarts()
	{
		GameRun game = new GameRun { lang = "zh_CN.UTF-8" };
		string english = game.Run("click HomeManager OpenSetting", "click Settings ChoseLanguage 1", "screen");
		Assert.Contains("Start: Start", english);
		Assert.Contains("HomeSettingsLangTitle: Language", english);
		Assert.Contains("TitleEnglish", english);
		// A new run on the same GameRun still shows English, so the chosen language outlives the
		// zh_CN device locale.
		Assert.Contains("Start: Start", game.Run("screen"));
		game.Run("click HomeManager OpenSetting", "click Settings ChoseLanguage 2");
		string traditional = game.Run("screen");
		Assert.Contains("Start: 開始", traditional);
		Assert.Contains("DanFt", traditional);
	}

	[Fact]
	public void AutoSaveSwitchesAreKept()
	{
		GameRun game = new GameRun();
		game.Run("click HomeManager OpenSetting", "click Settings SwitchAutoSaveFinishTask", "click Settings SwitchAutoSaveOverNight");
		// The settings panel is reopened before each screen dump, because the switches are only
		// printed while it is open.
		string off = game.Run("click HomeManager OpenSetting", "screen");
		Assert.Contains("AutoSaveFinishTaskSwitch [HomeUI/switchOff]", off);
		Assert.Contains("AutoSaveOverNightSwitch [HomeUI/switchOff]", off);
		// Only the night switch is clicked again, so it turns back on while the finish-task switch
		// stays off.
		game.Run("click HomeManager OpenSetting", "click Settings SwitchAutoSaveOverNight");
		string on = game.Run("click HomeManager OpenSetting", "screen");
		Assert.Contains("AutoSaveFinishTaskSwitch [HomeUI/switchOff]", on);
		Assert.Contains("AutoSaveOverNightSwitch [HomeUI/switchOn]", on);
	}

	[Fact]
	public void StartButtonOpensTheLevelList()
	{
		// The start button loads the ChoseLevel scene.
		Assert.Contains("scene ChoseLevel", new GameRun().Run("click HomeManager GoToStartGame", "screen"));
	}
}
