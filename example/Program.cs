/*
 * The start: builds the game scene with the inspector toggles from the options (--debug,
 * --installation, --skip-splash) and plays it from commands read one a line from standard input.
 */
using System;
using System.Linq;

public static class Program
{
	public static void Main(string[] args)
	{
		GameScene.debug = args.Contains("--debug");
		GameScene.installation = args.Contains("--installation");
		GameScene.skipSplash = args.Contains("--skip-splash");
		Host host = new Host(Console.Out);
		host.Run("wait 0");
		string line;
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
	}
}
