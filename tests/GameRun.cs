using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start program as a person would: a fresh process with its own data folder, console
// commands on standard input; returns what it printed.
public class GameRun
{
	public readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
	public string lang = "C";
	public string platform;
	// Every run is repeatable: the same seed gives the same random rolls.
	public string seed = "1";
	public string hostMap = "api.example=127.0.0.1:9";

	// PlayerPrefs saved before the start, as "key=number" or "key=text"; the training is done
	// (level 1 opens after it) unless an entry says otherwise.
	public GameRun Prefs(params string[] entries)
	{
		Directory.CreateDirectory(dataDir);
		entries = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Prepend(entries, "level_status_0=2"));
		File.WriteAllLines(Path.Combine(dataDir, "PlayerPrefs.txt"), System.Array.ConvertAll(entries, e =>
		{
			string[] p = e.Split('=', 2);
			return p[0] + (int.TryParse(p[1], out _) ? "\ti\t" : "\ts\t") + p[1];
		}));
		return this;
	}

	// Holds the joystick towards (x, y) from its centre (150, 150) for that many seconds, then lets go.
	public static string Walk(int x, int y, double seconds)
	{
		string at = " Joystick " + (150 + x) + " " + (150 + y);
		return "press" + at + "\ndrag" + at + "\nwait " + ((float)seconds).ToString(System.Globalization.CultureInfo.InvariantCulture) + "\nrelease" + at;
	}

	// Commands and lists of commands, in one list.
	public static string[] Commands(params object[] parts)
	{
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p is string s ? new[] { s } : (string[])p));
	}

	public string Run(params string[] commands)
	{
		if (!File.Exists(Path.Combine(dataDir, "PlayerPrefs.txt"))) Prefs();
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		start.Environment["GAME_DATA_DIR"] = dataDir;
		start.Environment["LANG"] = lang;
		start.Environment.Remove("LC_ALL");
		start.Environment["WWW_HOST_MAP"] = hostMap;
		if (platform != null) start.Environment["GAME_PLATFORM"] = platform;
		start.Environment["GAME_RANDOM_SEED"] = seed;
		using (Process p = Process.Start(start))
		{
			var err = p.StandardError.ReadToEndAsync();
			p.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.DoesNotContain("error in ", err.Result);
			return output;
		}
	}
}
