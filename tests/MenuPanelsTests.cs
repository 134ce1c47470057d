/*
 * Drives the menu's side panels through World.Do command scripts and searches what they print: the
 * how-to pages, the share buttons and their Native posts, the web views and ad icons served by a
 * LocalServer, the network alert when offline, and the achievements sign-in. Each test begins with
 * World.Start, and the restarts with keepSave: true read back what was saved before them.
 */
using System;
using Xunit;

// How to play, sharing, recommended apps and ads, achievements.
public class MenuPanelsTests
{
	const string P = "Common/UI Root (2D) Portrait/";
	const string M = P + "Menu/Panels/";
	const string Close = "click " + P + "HowTo/Pages/HowToPanel(Clone)/Button Close";

	/// <summary>
	/// Starts a run and opens the pause menu, because after two seconds of play the tap at (600,
	/// 1100) falls on the pause button.
	/// </summary>
	static void RunAndPause()
	{
		RunTests.ToGame();
		World.Do("wait 2", "tap 600 1100", "wait 1");
	}

	[Fact]
	public void HowToPagesMoveWithTheirMarksAndCloseBackToTheMenuOrThePause()
	{
		World.Start();
		World.Do("click " + M + "Panel Help/Button HowTo");
		// Next from the first page moves the current-page mark from the first to the second of the
		// four marks.
		Assert.Contains("help01 icon_page icon_nowpage icon_page icon_page", World.Do("click " + P + "HowTo/Button Next", "status"));
		// previous from the first page goes round to the last
		Assert.Contains("help03 icon_page icon_page icon_page icon_nowpage", World.Do("click " + P + "HowTo/Button Prev", "click " + P + "HowTo/Button Prev", "status"));
		// Closing when opened from the menu goes straight back to the menu, with no fade left
		// running.
		string status = World.Do(Close, "status");
		Assert.Contains("screen Menu", status);
		Assert.DoesNotContain("screen HowTo", status);
		Assert.DoesNotContain("fade=", status);

		RunAndPause();
		Assert.Contains("screen HowTo", World.Do("click " + P + "PauseMenu/Panel Button/HowTo", "status"));
		status = World.Do(Close, "status");
		Assert.Contains("screen PauseMenu", status);
		Assert.DoesNotContain("screen HowTo", status);
	}

	[Fact]
	public void ShareBuildsTheMessagesWithTheBestScorePostsThemAndSavesTheDate()
	{
		World.Start();
		CustomSaveData.save_field.bestScore = 42;
		CustomSaveData.Save();
		World.Start(keepSave: true);
		World.Do("click " + M + "Panel Share/Button SNS");
		// nothing installed: LINE and WhatsApp are hidden
		Assert.Contains("error: inactive", World.Do("click " + P + "SNS/Buttons/Button Line"));
		// This restart keeps the best score of 42 and lists the two packages as installed, so the
		// LINE and WhatsApp buttons are shown.
		World.Start(true, false, null, "jp.naver.line.android", "com.whatsapp");
		World.Do("click " + M + "Panel Share/Button SNS");
		Assert.Contains("Native.postTwitter(忍者ランナーのベストスコアは42点", World.Do("click " + P + "SNS/Buttons/Button Twitter"));
		Assert.Matches(@"Native.postFacebook\(market://\S+, 忍者ランナー, 忍者ランナーのベストスコアは42点", World.Do("click " + P + "SNS/Buttons/Button Facebook"));
		Assert.Contains("Native.postLine(忍者ランナーのベストスコアは42点", World.Do("click " + P + "SNS/Buttons/Button Line"));
		Assert.Contains("Native.postWhatsApp(忍者ランナーのベストスコアは42点", World.Do("click " + P + "SNS/Buttons/Button WhatsApp"));
		// Google+ signs in, then its panel opens; sign out closes it and the next tap signs in again
		Assert.Contains("screen GooglePlus", World.Do("click " + P + "SNS/Buttons/Button GooglePlus", "wait 0.1", "status"));
		Assert.Contains("Native.postGooglePlus(忍者ランナーのベストスコアは42点", World.Do("click " + P + "GooglePlus/Button Share"));
		Assert.DoesNotContain("screen GooglePlus", World.Do("click " + P + "GooglePlus/Button SignOut", "wait 0.1", "status"));
		Assert.Contains("Native.signInGooglePlus()", World.Do("click " + P + "SNS/Buttons/Button GooglePlus"));
		World.Start(keepSave: true);
		// Posting stored today's date in the system save, and the restart reads it back.
		Assert.Equal(DateTime.Today, SaveData.SystemSaveData.SNSPostDate.Date);
	}

	[Fact]
	public void RecommendPanelAndTheResultAndPauseAdsComeFromTheAdsServer()
	{
		using LocalServer server = new LocalServer();
		World.Start(online: true);
		// LocalServer set NINJA_API_URL to its own address, so the recommended apps' pick-up list
		// is loaded from it into the web view.
		Assert.Contains("webview " + server.Url + "ads/pickuplist?", World.Do("click " + M + "Panel Apps/Button Recommend", "status"));
		string status = World.Do("click " + P + "RecommendApp/Button Close", "status");
		Assert.DoesNotContain("pickuplist", status);
		// Closing the panel puts the web view back on the ads/create page.
		Assert.Contains("webview " + server.Url + "ads/create?", status);

		// the pause ad: next and previous go round the list, a tap opens the shown app's page
		RunAndPause();
		const string Ads = "click " + P + "PauseMenu/Ads/";
		// The server lists Jump, Slash and Puzzle in that order. Next from Jump shows Slash, and
		// two Prev steps go from Slash to Jump, then round to Puzzle.
		Assert.Contains("OpenURL market://details?id=ninjaslash", World.Do(Ads + "Button Next", "wait 0.5", Ads + "AdSprite"));
		Assert.Contains("OpenURL market://details?id=ninjapuzzle", World.Do(Ads + "Button Prev", Ads + "Button Prev", "wait 0.5", Ads + "AdSprite"));
		// Forty seconds left alone end the run on the result, whose first ad icon is the first app
		// in the list, Jump.
		World.Do("click " + P + "PauseMenu/Panel Front/Button Close", "wait 40");
		Assert.Contains("OpenURL market://details?id=ninjajump", World.Do("click " + P + "Result/Ads/AdsIcon_0"));
		// The icon URLs point at the server, so the icons were fetched from it.
		Assert.Contains(server.Requests, r => r == "/icon.png");
	}

	[Fact]
	public void HeaderWebViewShowsOnTheTitlePanelOnlyAndOfflineTheNetworkAlertShows()
	{
		World.Start(online: true);
		Assert.Contains("webview ", World.Do("status"));
		// Leaving the title panel hides the header web view.
		Assert.DoesNotContain("webview ", World.Do("click " + P + "Menu/Button Right", "status"));
		World.Start();
		Assert.DoesNotContain("webview ", World.Do("status"));
		Assert.Contains("Native.ShowMessage(通信エラー", World.Do("click " + M + "Panel Apps/Button Recommend"));
		Assert.Contains("Native.ShowMessage(通信エラー", World.Do("click " + M + "Panel Ranking/Button Achievement"));
		Assert.DoesNotContain("screen RecommendApp", World.Do("status"));
	}

	[Fact]
	public void AchievementsSignInOnceThenShowTheView()
	{
		World.Start(online: true);
		string output = World.Do("click " + M + "Panel Ranking/Button Achievement", "wait 2.5");
		Assert.Contains("Native.ShowMessage(実績", output);
		Assert.Contains("GooglePlusNative.login", output);
		Assert.Contains("achievements view is shown", output);
		// The sign-in is remembered in PlayerPrefs under the save version's prefix, so the second
		// tap skips the message and shows the view within a tenth of a second.
		Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt(Property.SaveVersion() + "GP_LOGINED", 0));
		output = World.Do("click " + M + "Panel Ranking/Button Achievement", "wait 0.1");
		Assert.DoesNotContain("Native.ShowMessage(実績", output);
		Assert.Contains("achievements view is shown", output);
	}
}
