using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

public class VersionCheckTests
{
	// The version server stand-in on a free local port, answering the given text.
	static HttpListener Server(GameRun game, string answer)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		game.hostMap = "api.example=127.0.0.1:" + port;
		return answer == null ? null : UpdateServer.Start(port, answer, TextWriter.Null);
	}

	[Theory]
	[InlineData("Android", "OpenURL https://play.google.com/store/apps/details?id=")]
	[InlineData("IPhonePlayer", "OpenURL itms-apps://itunes.apple.com/app/id")]
	public void NewerVersionShowsTheNoticeAndItsStoreLink(string platform, string store)
	{
		GameRun game = new GameRun { platform = platform };
		using (Server(game, (Constants.VersionCurrent + 1).ToString()))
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

	[Fact]
	public void IPhoneMakesOneGameCenterManager()
	{
		GameRun game = new GameRun { platform = "IPhonePlayer" };
		string output = game.Run("wait 1", "objects IOSManager", "click HomeManager OpenRankingBoard", "screen");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "^IOSManager ", System.Text.RegularExpressions.RegexOptions.Multiline));
		Assert.Contains("RankingBtn", output);
	}

	[Fact]
	public void AndroidHidesTheRankingButton()
	{
		Assert.DoesNotContain("RankingBtn", new GameRun { platform = "Android" }.Run("screen"));
	}
}
