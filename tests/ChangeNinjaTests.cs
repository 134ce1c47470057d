using Xunit;

// Change ninja and unlock with items.
public class ChangeNinjaTests
{
	const string P = "Common/UI Root (2D) Portrait/";
	const string List = P + "ChangeNinja/Scroll View/List/";

	/// <summary>A start with that many items saved (a first start, the items, a restart).</summary>
	internal static void StartWithItems(int items)
	{
		World.Start();
		CustomSaveData.save_field.ItemCount = items;
		// Saved before the restart, so the new start reads these items from the save.
		CustomSaveData.Save();
		World.Start(keepSave: true);
	}

	[Fact]
	public void ItemsUnlockANinjaThatTheNextRunUses()
	{
		StartWithItems(130);
		string list = World.Do("click " + P + "Menu/Panels/Panel Title/Button ChangeNinja", "status");
		Assert.Contains("app=CHANGE_NINJA", list);
		Assert.Contains("labels[ItemCount=130 ScorePoint=30 ScorePoint=100 ScorePoint=500 ScorePoint=1000 ScorePoint=2000] "
			+ "sprites[Chara_Ninja icon_unlockable icon_lock icon_unlockable icon_lock icon_lock icon_lock icon_lock]", list);

		// a locked ninja cannot be chosen; its unlock spends the items, and the list is still while the clip plays
		Assert.Contains("app=CHANGE_NINJA", World.Do("click " + List + "StickNinja", "status"));
		// After the unlock button, the item's collider is off while the clip plays, so the second
		// click reports an error instead of choosing.
		string unlocked = World.Do("click " + List + "StickNinja/Button Unlock", "click " + List + "StickNinja", "wait 1", "status");
		Assert.Contains("error: collider off", unlocked);
		Assert.Contains("sprites[Chara_Ninja icon_unlockable icon_lock Chara_StickNinja icon_lock", unlocked);
		// 130 items less the unlock cost of 100 leave 30.
		Assert.Contains("ItemCount=30 ", unlocked);

		Assert.Contains("Title_StickNinja", World.Do("click " + List + "StickNinja", "status"));
		RunTests.ToGame();
		string run = World.Do("wait 1.5", "status");
		Assert.Contains("lives=2 ", run);
		Assert.Contains("ninja=STICK", run);
		Assert.Contains("v=7.3", run);
	}

	[Fact]
	public void UnlockNeedsEnoughItemsOnceForItemNinjasAndIsSaved()
	{
		StartWithItems(20);
		NinjaManager ninjas = NinjaManager.I;
		// too few items: the button changes nothing
		string few = World.Do("click " + P + "Menu/Panels/Panel Title/Button ChangeNinja", "click " + List + "FatNinja/Button Unlock",
			"wait 1", "status");
		// Still 20: below the cost, so the click spent nothing and unlocked nothing.
		Assert.Contains("ItemCount=20 ScorePoint=30 ", few);
		Assert.False(ninjas.NinjaInfoMap[NinjaType.FAT].IsUnlocked);
		// not an item unlock
		Assert.False(ninjas.UnlockNinja(NinjaType.NORMAL));

		GameController.I.ItemCount = 130;
		Assert.True(ninjas.UnlockNinja(NinjaType.FAT));
		// A second unlock of the same ninja is refused and spends nothing: 130 - 30 = 100.
		Assert.False(ninjas.UnlockNinja(NinjaType.FAT));
		Assert.Equal(100, GameController.I.ItemCount);

		// back to the menu; a restart keeps the unlock and the items left
		Assert.Contains("app=MENU", World.Do("click " + P + "ChangeNinja/Button Back", "status"));
		World.Start(keepSave: true);
		// FAT's unlock button and its 30 are hidden now, so the first cost shown is 100.
		Assert.Contains("ItemCount=100 ScorePoint=100 ", World.Do("click " + P + "Menu/Panels/Panel Title/Button ChangeNinja", "status"));
		// Two of six flags set; FAT's unlock outlived the restart.
		Assert.Equal("1,1,0,0,0,0", CustomSaveData.save_field.unlockStatus);
	}
}
