using Xunit;

// The start and the title menu.
public class StartTests
{
	const string Menu = "Common/UI Root (2D) Portrait/Menu/";

	[Fact]
	public void MenuOpensWithTitleAndMusicAndMovesByArrowsSwipeAndQuitsOnBack()
	{
		World.Start();
		string status = World.Do("status");
		Assert.Contains("app=MENU", status);
		Assert.Contains("Title_Ninja", status);
		Assert.Contains("sound MENU", status);
		Assert.DoesNotContain("icon_unlockable", status);

		// the arrows move through the five panels and the carousel wraps back to the title
		Assert.Contains("menu_share", World.Do("click " + Menu + "Button Right", "wait 1", "status"));
		// Three more steps. The fifth step wraps to the title, which shows there are five panels.
		World.Do("click " + Menu + "Button Right", "wait 1", "click " + Menu + "Button Right", "wait 1", "click " + Menu + "Button Right", "wait 1");
		Assert.Contains("Title_Ninja", World.Do("click " + Menu + "Button Right", "wait 1", "status"));

		// a swipe to the right shows the panel on the left
		Assert.Contains("menu_ranking", World.Do("touch 300 600", "touch 400 600", "touch 500 600", "release", "wait 1", "status"));
		// Escape on the menu calls the quit, which is printed.
		Assert.Contains("Native.applicationQuit()", World.Do("key Escape"));
	}

	[Fact]
	public void UnlockMarkShowsWhenItemsCanUnlockANinja()
	{
		// Thirty items are enough to unlock a ninja.
		ChangeNinjaTests.StartWithItems(30);
		Assert.Contains("icon_unlockable", World.Do("status"));
	}
}
