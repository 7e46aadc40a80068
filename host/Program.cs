// The start: `dotnet run --project host -- [--save DIR] [--lang LANGUAGE] [--seed N]`, then one command a line on standard input.
using System;
using UnityEngine;

namespace Host
{
	static class Program
	{
		static int Main(string[] args)
		{
			// The GAME_SAVE_DIR environment variable sets the default save directory, and --save
			// overrides it.
			string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "./save";
			SystemLanguage language = SystemLanguage.English;
			int seed = 1;
			// Flags are read in pairs, in any order, and the last one wins. An unknown flag, a
			// missing value, or a language or seed that does not parse prints the usage and exits
			// with 2.
			for (int i = 0; i < args.Length; i += 2)
			{
				string value = i + 1 < args.Length ? args[i + 1] : null;
				if (args[i] == "--save" && value != null) save = value;
				else if (args[i] == "--lang" && Enum.TryParse(value, out language)) { }
				else if (args[i] != "--seed" || !int.TryParse(value, out seed))
				{
					Console.Error.WriteLine("usage: dotnet run --project host -- [--save DIR] [--lang English|Japanese|Korean|ChineseTraditional|ChineseSimplified] [--seed N]");
					return 2;
				}
			}
			GameHost host = GameHost.Start(save, language, seed);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				// Each input line is echoed before its output.
				Console.WriteLine("> " + line);
				host.Command(line);
				// quit is checked after Command runs; the end of input also ends the loop with
				// exit code 0.
				if (line.Trim() == "quit") break;
			}
			return 0;
		}
	}
}
