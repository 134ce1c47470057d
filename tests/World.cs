using System;
using System.IO;

// Starts the example as a player would (a fresh process: the game's static save data anew) and runs its commands.
static class World
{
	/// <summary>
	/// Per-process name, so parallel test processes do not share a save.
	/// </summary>
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "ninja-tests-" + Environment.ProcessId + ".prefs");

	/// <summary>A new start; with keepSave the save file of the previous start is kept (a restart).</summary>
	public static void Start(bool keepSave = false, bool online = false, string resources = null, params string[] installed)
	{
		if (!keepSave)
		{
			File.Delete(PrefsFile);
		}
		// The static save fields are replaced; otherwise a start would keep the previous start's
		// values in memory.
		SaveData.SystemSaveData = new SaveData.SystemSaveField();
		CustomSaveData.save_field = new CustomSaveData.SaveField();
		Program.Start(PrefsFile, 1, resources ?? Path.Combine(AppContext.BaseDirectory, "Resources"), online, installed);
	}

	/// <summary>Runs the commands; returns all that was printed meanwhile (theirs and the game's).</summary>
	public static string Do(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// The game's Console output is captured along with the commands' own output.
		Console.SetOut(output);
		try
		{
			foreach (string command in commands)
			{
				Commands.Run(command, output);
			}
		}
		finally
		{
			// Restored even when a command throws.
			Console.SetOut(console);
		}
		return output.ToString();
	}
}
