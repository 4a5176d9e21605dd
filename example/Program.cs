using System;
using System.Globalization;
using System.IO;

/// <summary>
/// The console start: builds the scene, runs the frames and plays the commands read from standard input
/// or from the file named as the argument. "--free" builds the free edition's scene.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		// Parsing and printing use the invariant culture on this thread and on new ones, so
		// decimal points in commands and output do not depend on the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

		bool freeMode = false;
		string commandFile = null;
		foreach (string arg in args)
		{
			if (arg == "--free")
			{
				freeMode = true;
			}
			else
			{
				// Any other argument names the command file; when several are given, the last one
				// wins.
				commandFile = arg;
			}
		}

		GameDriver driver = GameDriver.Start(freeMode);

		using TextReader commands = commandFile == null ? Console.In : new StreamReader(commandFile);
		string line;
		while ((line = commands.ReadLine()) != null)
		{
			// Blank lines and lines whose first non-space character is # are skipped without being
			// echoed.
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
			{
				continue;
			}
			// Each command is echoed trimmed before its output, so a transcript shows which
			// command produced which lines.
			Console.WriteLine("> " + line.Trim());
			string output = driver.Run(line);
			// A command with no output prints nothing, not even a blank line.
			if (output.Length > 0)
			{
				Console.WriteLine(output);
			}
		}
		return 0;
	}
}
