/*
 * Runs the built program as a child process through dotnet, pipes a command script into it and
 * checks the printed screen lines. Output index 0 is the screen after the menu loads, and each
 * accepted command adds one more line. Lines printed during a frame, such as OpenURL or the ad
 * request, come before that command's screen. Saved progress is seeded by writing the prefs file
 * into the test's folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each test runs the program as the README starts it, in a fresh folder, so with a clean prefs file.
public class GameTests
{
	/// <summary>
	/// Opens the game, taps to start, then waits 35 frames so the bar is moving before the script
	/// goes on.
	/// </summary>
	const string Started = "play\ntap\nwait 0.35\n";
	string folder = Directory.CreateTempSubdirectory().FullName;

	string[] Run(string commands, int level = 0)
	{
		if (level > 0)
			File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), "Level=" + level);
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(GameManager).Assembly.Location + "\"");
		start.WorkingDirectory = folder;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		Process game = Process.Start(start);
		// Closing input makes ReadLine return null, which ends the loop in Main, so ReadToEnd can
		// return.
		game.StandardInput.Write(commands);
		game.StandardInput.Close();
		string output = game.StandardOutput.ReadToEnd();
		game.WaitForExit();
		return output.Split('\n', StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void MenuShowsTheSavedLevel()
	{
		Assert.Contains("\"Current Level: 1\"", Run("")[0]);
		Assert.Contains("\"Current Level: 4\"", Run("", 4)[0]);
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		Assert.Contains("OpenURL market://details?id=com.fenvovex.poppinglocking", Run("rate\n"));
	}

	[Fact]
	public void MenuDropsLocksAtWhenThenEveryHowOften()
	{
		// After each wait the clock reads about 1.91, 2.11, 4.91 and 5.11 seconds, bracketing
		// drops at 2 and 5 seconds, so the Lock(Clone) counts after the first screen are 0, 1, 1,
		// 2.
		string[] lines = Run("wait 1.9\nwait 0.2\nwait 2.8\nwait 0.2\n");
		Assert.Equal(new[] { 0, 1, 1, 2 }, lines.Skip(1).Select(line => line.Split("Lock(Clone)").Length - 1));
	}

	// Level N needs N hits; the bar's speed comes from the level's band (level 1 falls in the 1-4 band).
	[Theory]
	[InlineData(1, "1")]
	[InlineData(5, "1.2")]
	[InlineData(11, "1.5")]
	[InlineData(19, "1.8")]
	[InlineData(25, "2")]
	[InlineData(36, "2.5")]
	[InlineData(41, "3")]
	[InlineData(51, "0.8")]
	public void PlayOpensTheLevelWithOneDotAndTheBarHeld(int level, string speed)
	{
		string screen = Run("play\n", level)[1];
		Assert.Contains("LevelNumber \"Level: " + level + "\" | HitsLeft \"" + level + "\"", screen);
		Assert.Contains("Bar speed 0 Speedy " + speed + " |", screen);
		Assert.Single(screen.Split(" | "), thing => thing.StartsWith("Dot"));
	}

	[Fact]
	public void TapStartsTheBarAfterAFewTenthsOfASecond()
	{
		string[] lines = Run("play\ntap\nwait 0.2\nwait 0.15\n", 5);
		Assert.DoesNotContain("TapToStart", lines[2]);
		Assert.Contains("Bar speed 0 Speedy 1.2", lines[3]);
		Assert.Contains("Bar speed 1 Speedy 1.2", lines[4]);
	}

	[Fact]
	public void AHitCountsTurnsTheBarAndShowsANewDot()
	{
		// Indices: 4 enter, 5 the tap on the dot, 6 after 0.05 seconds, 7 second enter, 8 after
		// 0.3 seconds, 9 the tap making level 2's second and last hit.
		string[] lines = Run(Started + "enter\ntap\nwait 0.05\nenter\nwait 0.3\ntap\n", 2);
		Assert.Contains("GameManager played 1", lines[5]);
		Assert.Contains("Bar speed 1 Speedy -1 |", lines[5]);
		Assert.DoesNotContain("Dot", lines[5]);
		Assert.Contains("HitsLeft \"1\"", lines[6]);
		Assert.Contains("Dot", lines[6]);
		Assert.DoesNotContain("Success", lines[6]);
		Assert.Contains("Success", lines[9]);
	}

	[Fact]
	public void TheLastHitWinsAndSavesTheNextLevel()
	{
		string[] lines = Run(Started + "enter\ntap\nwait 1.5\ntap\n");
		Assert.Contains("Screen4 RGBA(0, 1, 0, 1)", lines[5]);
		Assert.Contains("TapToStart \"Success\" | PassedSound", lines[5]);
		Assert.Contains("\"Tap to Continue\"", lines[6]);
		Assert.Contains("\"Level: 2\"", lines[7]);
		Assert.Contains("\"Current Level: 2\"", Run("")[0]);
	}

	[Fact]
	public void ATapOffTheDotFailsAndReplaysTheLevelUnsaved()
	{
		string[] lines = Run(Started + "tap\nwait 1.5\ntap\n");
		Assert.Contains("Screen4 RGBA(1, 0, 0, 1)", lines[4]);
		Assert.Contains("TapToStart \"Failed\" | FailedSound", lines[4]);
		Assert.Contains("\"Tap to Retry\"", lines[5]);
		Assert.Contains("\"Level: 1\" | HitsLeft \"1\"", lines[6]);
		Assert.Contains("\"Current Level: 1\"", Run("")[0]);
	}

	[Fact]
	public void LeavingTheDotFailsInPlayButNotRightAfterAHit()
	{
		// The exit right after the hit (6) and the re-entry (8) show no failure, but the exit at 9
		// does; the second run fails by its closing tap at 10.
		string[] lines = Run(Started + "enter\ntap\nexit\nwait 0.3\nenter\nexit\n", 2);
		Assert.DoesNotContain("Failed", lines[6]);
		Assert.DoesNotContain("Failed", lines[8]);
		Assert.Contains("TapToStart \"Failed\"", lines[9]);
		Assert.Contains("TapToStart \"Failed\"", Run(Started + "enter\ntap\nwait 0.05\nenter\nexit\nwait 0.3\ntap\n", 2)[10]);
	}

	[Fact]
	public void EveryThirdResultWonOrFailedRequestsAnAd()
	{
		// Each retry fails by tapping off the dot, then taps to retry and starts again, so the
		// final hit is the third result.
		string retry = "tap\nwait 1.5\ntap\ntap\nwait 0.35\n";
		string[] lines = Run(Started + retry + retry + "enter\ntap\n");
		int ad = Array.IndexOf(lines, "Ad: interstitial requested");
		Assert.Equal(ad, Array.LastIndexOf(lines, "Ad: interstitial requested"));
		Assert.Contains("Success", lines[ad + 1]);
	}
}
