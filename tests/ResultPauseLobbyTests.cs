/*
 * Plays runs to their end and checks the result labels and the save, then the pause menu and the
 * lobby reached from it, each step through World.Do commands whose printed status the asserts
 * search. Labels builds the expected result label line from a score, a best score and the item
 * count the status reports. The restarts with keepSave read the saved history back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The result, the pause menu and the lobby.
public class ResultPauseLobbyTests
{
	const string P = "Common/UI Root (2D) Portrait/";
	const string Buttons = P + "PauseMenu/Panel Button/";

	/// <summary>
	/// Example: score 120, best 150 and items=7 in the status give labels[Score=120 HighScore=150
	/// ItemCount=7].
	/// </summary>
	static string Labels(int score, int best, string status)
	{
		return "labels[Score=" + score + " HighScore=" + best + " ItemCount=" + RunTests.Value(status, "items") + "]";
	}

	[Fact]
	public void ResultShowsAndSavesTheRunsAndRestartTitleAndBackKeyLeadOn()
	{
		ChangeNinjaTests.StartWithItems(30); // enough to unlock a ninja
		RunTests.ToGame();
		string result = RunTests.ToResult().Last();
		int first = RunTests.Value(result, "score");
		Assert.Contains(Labels(first, first, result), result);
		Assert.Contains("new_record", result);
		// With 30 items the FAT ninja can be unlocked, since its unlock takes 30: in
		// ChangeNinjaTests, 130 items fall to 100.
		Assert.Contains("icon_unlockable", result);
		Assert.Contains("sound RESULT", result);

		// Restart: the tutorial again, its guidance done
		Assert.Contains("app=GAME game=TUTORIAL", World.Do("click " + P + "Result/Button Restart", "wait 3", "status"));
		Assert.Contains("game=GAME", World.Do("tap 320 600", "wait 0.5", "status"));
		result = RunTests.ToResult().Last();
		int second = RunTests.Value(result, "score");
		Assert.Contains(Labels(second, System.Math.Max(first, second), result), result);
		// A new record needs a strictly higher score, so a second run equal to the first shows
		// none.
		Assert.Equal(second > first, result.Contains("new_record"));
		Assert.Contains("app=MENU game=WAIT", World.Do("click " + P + "Result/Button Title", "status"));

		// and the back key
		RunTests.ToGame(skip: false);
		result = RunTests.ToResult().Last();
		int third = RunTests.Value(result, "score");
		Assert.Contains("app=MENU game=WAIT", World.Do("key Escape", "status"));
		int items = GameController.I.ItemCount;

		// after a restart of the app: the score history, best, total, items and play count
		World.Start(keepSave: true);
		CustomSaveData.SaveField save = CustomSaveData.save_field;
		// The last three scores are kept newest first: the third run's score, then the second's,
		// then the first's.
		Assert.Equal(new[] { third, second, first }, new[] { save.score, save.OnceBeforeScore, save.TwiceBeforeScore });
		Assert.Equal(new[] { first, second, third }.Max(), save.bestScore);
		// The total adds up every run, so 100, 80 and 120 give 300, and the play count counts all
		// three runs.
		Assert.Equal(first + second + third, save.totalScore);
		Assert.Equal(items, save.ItemCount);
		Assert.Equal(3, SaveData.SystemSaveData.PlayCount);
	}

	[Fact]
	public void AnItemStillFlyingWhenTheRunEndsCountsOnTheResultAndInTheSave()
	{
		World.Start();
		RunTests.ToGame();
		GameController.I.IsUltimate = true;
		// With IsUltimate set, the caught item is still in flight when Lose ends the run. It still
		// counts, so the result and the save show one item more.
		RunTests.CatchAnItem();
		int items = GameController.I.ItemCount;
		Player.I.Lose();
		Assert.Contains("ItemCount=" + (items + 1), World.Do("wait 2", "status"));
		World.Start(keepSave: true);
		Assert.Equal(items + 1, CustomSaveData.save_field.ItemCount);
	}

	[Fact]
	public void PauseButtonAndBackKeyOpenThePauseMenuWhoseButtonsLeadOn()
	{
		World.Start();
		RunTests.ToGame();
		string status = World.Do("wait 1", "tap 600 1100", "status");
		Assert.Contains("game=PAUSE pause=True", status);
		Assert.Contains("screen PauseMenu: labels[ItemCount=" + RunTests.Value(status, "items") + "]", status);
		// the game stands still, and Close goes on from where it stood
		int y = RunTests.Value(status, "y");
		// While paused, two seconds pass without the y position changing.
		Assert.Equal(y, RunTests.Value(World.Do("wait 2", "status"), "y"));
		status = World.Do("click " + P + "PauseMenu/Panel Front/Button Close", "wait 0.5", "status");
		Assert.Contains("game=GAME pause=False", status);
		// Half a second after Close, the ninja has moved by 2 to 4 from where it stood.
		Assert.InRange(RunTests.Value(status, "y") - y, 2, 4);

		Assert.Contains("screen PauseMenu", World.Do("key Escape", "status"));
		Assert.Contains("game=TUTORIAL", World.Do("click " + Buttons + "Button Restart", "status"));

		// Retry: a fade, then a new run
		World.Do("wait 3", "tap 320 600", "wait 1", "key Escape");
		// Retry fades first. Half a second in, the game is still paused, and 0.6 s later the
		// tutorial has begun.
		Assert.Contains("game=PAUSE", World.Do("click " + Buttons + "Button Retry", "wait 0.5", "status"));
		Assert.Contains("game=TUTORIAL", World.Do("wait 0.6", "status"));

		World.Do("wait 3", "tap 320 600", "wait 1", "key Escape");
		// offline, the recommended apps give the network alert
		Assert.Contains("Native.ShowMessage(", World.Do("click " + Buttons + "RecommendApplication"));
		// Title; on the menu the pause button is off
		status = World.Do("click " + Buttons + "Button Title", "wait 1", "tap 600 1100", "status");
		Assert.Contains("app=MENU game=WAIT", status);
		Assert.DoesNotContain("sound OK", status);
	}

	[Fact]
	public void LobbyFromPauseOpensWithAFadeStartsARunAndGoesBackToTheMenu()
	{
		World.Start();
		RunTests.ToGame();
		World.Do("wait 1", "key Escape", "click " + Buttons + "Button Robby");
		// At 1.1 s the lobby is shown but its fade is still running, and one more second ends it.
		string status = World.Do("wait 1.1", "status");
		Assert.Contains("app=ROBBY game=WAIT", status);
		Assert.Contains("screen Robby", status);
		Assert.Contains("fade=", status);
		Assert.DoesNotContain("fade=", World.Do("wait 1", "status"));

		Assert.Contains("app=GAME game=TUTORIAL", World.Do("click " + P + "Robby/Button Start", "wait 1.1", "status"));
		World.Do("wait 2", "tap 320 600", "wait 1", "key Escape", "click " + Buttons + "Button Robby", "wait 2.5");
		Assert.Contains("app=MENU", World.Do("click " + P + "Robby/Button Back", "wait 1.1", "status"));
	}
}
