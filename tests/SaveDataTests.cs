using System;
using System.IO;
using UnityEngine;
using Xunit;

// What is saved is there after a restart; a save of another version is not read.
public class SaveDataTests
{
	[Fact]
	public void SavedValuesSurviveARestartAndAnotherVersionIsNotRead()
	{
		// Per-process name, so parallel test processes do not share one file.
		string file = Path.Combine(Path.GetTempPath(), "ninja-save-test-" + Environment.ProcessId + ".prefs");
		// File.Delete does not throw when the file is missing; the first load starts from
		// defaults.
		File.Delete(file);
		Host.Reset();
		Host.PlayerPrefsFile = file;
		CustomSaveData.Load();
		CustomSaveData.save_field.bestScore = 42;
		CustomSaveData.save_field.ItemCount = 7;
		CustomSaveData.save_field.unlockStatus = "1,1,0,0,0,0";
		CustomSaveData.save_field.tutorialFlag = true;
		SaveData.SystemSaveData.UserName = "Ninja1";
		SaveData.SystemSaveData.BGEnabled = false;
		CustomSaveData.Save();

		// a restart: new memory, the same file
		Host.Reset();
		// New static objects, so every value checked below can only come from the file.
		SaveData.SystemSaveData = new SaveData.SystemSaveField();
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		Host.PlayerPrefsFile = file;
		CustomSaveData.Load();
		Assert.Equal(42, CustomSaveData.save_field.bestScore);
		Assert.Equal(7, CustomSaveData.save_field.ItemCount);
		Assert.Equal("1,1,0,0,0,0", CustomSaveData.save_field.unlockStatus);
		Assert.True(CustomSaveData.save_field.tutorialFlag);
		Assert.Equal("Ninja1", SaveData.SystemSaveData.UserName);
		Assert.False(SaveData.SystemSaveData.BGEnabled);

		// the system save names another version of the game's save: it is not read
		SaveData.SystemSaveData.CustomSaveDataVersion = "SaveData_0";
		// Rewrites only the system save, now naming another version.
		SerializeHelper.Serialize(SaveData.CreateSystemSaveDataKey(), SaveData.SystemSaveData);
		Host.PlayerPrefsFile = file;
		CustomSaveData.Load();
		// The game's save is not read, so the defaults are back: score 0 and only the first
		// unlock.
		Assert.Equal(0, CustomSaveData.save_field.bestScore);
		Assert.Equal("1,0,0,0,0,0", CustomSaveData.save_field.unlockStatus);
		File.Delete(file);
	}
}
