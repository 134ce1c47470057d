using System;
using Xunit;

// Job 7: the ranking screen, the name, and the score sent to the ranking server.
public class RankingTests
{
	const string P = "Common/UI Root (2D) Portrait/";
	static readonly string[] Run = { "click " + P + "Menu/Panels/Panel Title/Button Start", "wait 2", "tap 320 100", "wait 2", "tap 320 600", "wait 40", "status" };

	static string Name(string name)
	{
		return World.Do("type " + P + "RegisterRanking/Input " + name, "click " + P + "RegisterRanking/Button OK Center", "status");
	}

	[Fact]
	public void NameIsRefusedThenSavedAndEachResultSendsItWithTheBestScore()
	{
		using LocalServer server = new LocalServer();
		World.Start();
		string status = World.Do("click " + P + "Menu/Panels/Panel Ranking/Button Ranking", "wait 2.5", "status");
		Assert.Contains("app=RANKING", status);
		Assert.Contains("screen RegisterRanking", status);
		Assert.DoesNotContain("fade=", status);
		Assert.Contains("screen NameAlert", Name("Hanzo!"));
		Assert.DoesNotContain("screen NameAlert", World.Do("click " + P + "NameAlert/Button OK", "status"));
		Assert.DoesNotContain("screen NameAlert", Name("Hanzo1"));
		Assert.Contains("app=MENU", World.Do("click " + P + "Ranking/Button Back", "wait 2.5", "status"));

		Assert.Contains("app=RESULT", World.Do(Run));
		Assert.True(CustomSaveData.save_field.bestScore > 0);
		Assert.Contains("/ranking/send?app=com.example.ninjarunner&name=Hanzo1&score=" + CustomSaveData.save_field.bestScore, server.Requests);
		World.Start(keepSave: true);
		Assert.Equal("Hanzo1", SaveData.SystemSaveData.UserName);
	}

	[Fact]
	public void OnlyLettersAndDigitsMakeAName()
	{
		World.Start();
		World.Do("click " + P + "Menu/Panels/Panel Ranking/Button Ranking", "wait 2.5");
		foreach (string bad in new[] { "", "ninja_1", "忍者", "a\U0001F600" })
		{
			Assert.Contains("screen NameAlert", Name(bad));
			World.Do("click " + P + "NameAlert/Button OK");
			Assert.Null(SaveData.SystemSaveData.UserName);
		}
		Assert.DoesNotContain("screen NameAlert", Name("Ninja42"));
		Assert.Equal("Ninja42", SaveData.SystemSaveData.UserName);
	}

	[Fact]
	public void WithoutANameNothingIsSentAndADeadServerLeavesTheGameRunning()
	{
		LocalServer server = new LocalServer();
		World.Start();
		World.Do(Run);
		Assert.DoesNotContain(server.Requests, r => r.StartsWith("/ranking/"));

		// the server has gone: the request fails and the game goes on
		server.Dispose();
		Environment.SetEnvironmentVariable("NINJA_API_URL", server.Url);
		SaveData.SystemSaveData.UserName = "Hanzo1";
		SaveData.Save();
		World.Start(keepSave: true);
		Assert.Contains("Ranking send failed", World.Do(Run));
		Assert.Contains("game=TUTORIAL", World.Do("click " + P + "Result/Button Restart", "wait 1", "status"));
		Environment.SetEnvironmentVariable("NINJA_API_URL", null);
	}
}
