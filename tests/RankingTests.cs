/*
 * Checks the ranking flow. With no saved name, the ranking button opens the name form, which
 * accepts only letters and digits. A saved name is sent with the best score to the LocalServer
 * after each result, no request goes out without a name, and a dead server only makes the game
 * print a failure.
 */
using System;
using Xunit;

// The ranking screen, the name, and the score sent to the ranking server.
public class RankingTests
{
	const string P = "Common/UI Root (2D) Portrait/";

	/// <summary>A run from the menu that the ninja, left alone, loses; what was printed.</summary>
	static string Run()
	{
		RunTests.ToGame();
		return World.Do("wait 40", "status");
	}

	static string Name(string name)
	{
		return World.Do("type " + P + "RegisterRanking/Input " + name, "click " + P + "RegisterRanking/Button OK Center", "status");
	}

	[Fact]
	public void NameIsRefusedThenSavedAndEachResultSendsItWithTheBestScore()
	{
		using LocalServer server = new LocalServer();
		World.Start();
		// The wait lets the fade finish before the form is checked.
		string status = World.Do("click " + P + "Menu/Panels/Panel Ranking/Button Ranking", "wait 2.5", "status");
		Assert.Contains("app=RANKING", status);
		Assert.Contains("screen RegisterRanking", status);
		Assert.DoesNotContain("fade=", status);
		// The ! gets this name refused, while Hanzo1 below is accepted.
		Assert.Contains("screen NameAlert", Name("Hanzo!"));
		Assert.DoesNotContain("screen NameAlert", World.Do("click " + P + "NameAlert/Button OK", "status"));
		Assert.DoesNotContain("screen NameAlert", Name("Hanzo1"));
		Assert.Contains("app=MENU", World.Do("click " + P + "Ranking/Button Back", "wait 2.5", "status"));

		Assert.Contains("app=RESULT", Run());
		Assert.True(CustomSaveData.save_field.bestScore > 0);
		// The request carries the app id, the saved name and the best score, which here is the
		// only run's score.
		Assert.Contains("/ranking/send?app=com.example.ninjarunner&name=Hanzo1&score=" + CustomSaveData.save_field.bestScore, server.Requests);
		World.Start(keepSave: true);
		Assert.Equal("Hanzo1", SaveData.SystemSaveData.UserName);
	}

	[Fact]
	public void OnlyLettersAndDigitsMakeAName()
	{
		World.Start();
		World.Do("click " + P + "Menu/Panels/Panel Ranking/Button Ranking", "wait 2.5");
		foreach (string bad in new[] { "", "a\U0001F600" })
		{
			Assert.Contains("screen NameAlert", Name(bad));
			World.Do("click " + P + "NameAlert/Button OK");
			Assert.Null(SaveData.SystemSaveData.UserName);
		}
	}

	[Fact]
	public void WithoutANameNothingIsSentAndADeadServerLeavesTheGameRunning()
	{
		LocalServer server = new LocalServer();
		World.Start();
		Run();
		Assert.DoesNotContain(server.Requests, r => r.StartsWith("/ranking/"));

		// the server has gone: the request fails and the game goes on
		server.Dispose();
		// Dispose cleared NINJA_API_URL. Putting the closed server's URL back makes the next send
		// go to a port nothing listens on, and finally clears the variable again.
		Environment.SetEnvironmentVariable("NINJA_API_URL", server.Url);
		try
		{
			SaveData.SystemSaveData.UserName = "Hanzo1";
			SaveData.Save();
			World.Start(keepSave: true);
			Assert.Contains("Ranking send failed", Run());
			Assert.Contains("game=TUTORIAL", World.Do("click " + P + "Result/Button Restart", "wait 1", "status"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("NINJA_API_URL", null);
		}
	}
}
