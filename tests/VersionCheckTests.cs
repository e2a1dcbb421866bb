/*
 * Runs the game against a local HTTP server that answers its version request, then checks the
 * new-version notice, its store link per platform, that the check is made once per run, and
 * platform-specific ranking UI. Each test sets up a GameRun, points its host mapping at the
 * server's port, runs scripted commands and inspects the text output.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

public class VersionCheckTests
{
	// The version server stand-in on a free local port, answering the given text.
	static HttpListener Server(GameRun game, string answer, TextWriter log = null)
	{
		// Binding to port 0 lets the OS pick a free port; the probe is stopped so the server can
		// take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		game.hostMap = "api.example=127.0.0.1:" + port;
		// A null answer starts no server, so the game's request gets no reply; using accepts the
		// null.
		return answer == null ? null : UpdateServer.Start(port, answer, log ?? TextWriter.Null);
	}

	/// <summary>
	/// One above the built-in version, so the game must treat it as newer.
	/// </summary>
	static string Newer { get { return (Constants.VersionCurrent + 1).ToString(); } }

	[Theory]
	[InlineData("Android", "OpenURL https://play.google.com/store/apps/details?id=")]
	[InlineData("IPhonePlayer", "OpenURL itms-apps://itunes.apple.com/app/id")]
	public void NewerVersionShowsTheNoticeAndItsStoreLink(string platform, string store)
	{
		GameRun game = new GameRun { platform = platform };
		using (Server(game, Newer))
		{
			string output = game.Run("wait 1", "screen", "click HomeManager OpenAppStore");
			Assert.Contains("NewVersion: New version available", output);
			Assert.Contains(store, output);
		}
	}

	[Theory]
	[InlineData("current")]
	[InlineData("not a number")]
	[InlineData(null)]
	public void NoNoticeForTheSameVersionAWordOrNoServer(string answer)
	{
		GameRun game = new GameRun();
		using (Server(game, answer == "current" ? Constants.VersionCurrent.ToString() : answer))
			Assert.DoesNotContain("NewVersion", game.Run("wait 1", "screen"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheCheckIsMadeOnceARun(bool newer)
	{
		GameRun game = new GameRun();
		StringWriter log = new StringWriter();
		using (Server(game, newer ? Newer : "not a number", log))
		{
			string output = game.Run("wait 1", "click HomeManager GoToStartGame", "click SelectManager BackToHome", "screen");
			// Only the last Home scene is checked, the one reached by coming back from level
			// selection.
			Assert.Equal(newer, output.Substring(output.LastIndexOf("scene Home")).Contains("NewVersion: New version available"));
			// Home is entered twice, yet the server must log exactly one request.
			Assert.Single(Regex.Matches(log.ToString(), "request "));
		}
	}

	[Fact]
	public void IPhoneKeepsOneGameCenterManager()
	{
		string output = new GameRun { platform = "IPhonePlayer" }.Run("click HomeManager GoToStartGame", "click SelectManager BackToHome",
			"objects IOSManager", "click HomeManager OpenRankingBoard", "screen");
		// Multiline lets ^ match at each line start, so this counts listed IOSManager objects
		// after Home has loaded twice.
		Assert.Single(Regex.Matches(output, "^IOSManager ", RegexOptions.Multiline));
		Assert.Contains("RankingBtn", output);
	}

	[Fact]
	public void AndroidHidesTheRankingButton()
	{
		Assert.DoesNotContain("RankingBtn", new GameRun { platform = "Android" }.Run("screen"));
	}
}
