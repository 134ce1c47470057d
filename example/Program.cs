// The example program: sets the host up, builds the scene, starts it and reads commands from standard input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string save = "ninja.prefs";
		int seed = 1;
		string resources = Path.Combine(AppContext.BaseDirectory, "Resources");
		bool online = false;
		string[] installed = new string[0];
		// Each option with a value takes the next argument. One given without its value, or an
		// unknown one, prints the usage and exits with 2. A seed that is not an integer throws
		// from int.Parse.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--save" when i + 1 < args.Length: save = args[++i]; break;
				case "--seed" when i + 1 < args.Length: seed = int.Parse(args[++i]); break;
				case "--resources" when i + 1 < args.Length: resources = args[++i]; break;
				case "--online": online = true; break;
				case "--installed" when i + 1 < args.Length: installed = args[++i].Split(','); break;
				default:
					Console.Error.WriteLine("usage: Example [--save FILE] [--seed N] [--resources DIR] [--online] [--installed PKG,PKG]");
					return 2;
			}
		}

		Start(save, seed, resources, online, installed);

		string line;
		// End of input ends the loop just as quit does.
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0)
			{
				continue;
			}
			// Each command is echoed with "> " so its output can be told apart.
			Console.WriteLine("> " + line);
			if (line == "quit")
			{
				break;
			}
			Commands.Run(line, Console.Out);
		}
		return 0;
	}

	/// <summary>The program's start: the host, the scene, and a few frames so that the scripts start and the menu opens.</summary>
	public static void Start(string save, int seed, string resources, bool online, string[] installed)
	{
		// The host is reset and configured before the scene is built.
		Host.Reset();
		Host.ResourcesFolder = resources;
		// A relative save path is resolved once, here, against the working directory.
		Host.PlayerPrefsFile = Path.GetFullPath(save);
		Host.Seed(seed);
		Native.NetworkConnected = online;
		Native.InstalledPackages = installed;
		Scene.Build();
		for (int i = 0; i < 5; i++)
		{
			Host.Step();
		}
	}
}
