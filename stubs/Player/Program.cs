// The console program of the player host: dotnet run --project stubs/Player [-- --editor]
// [--time-url URL] [--data DIR]. It reads one command a line from standard input.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		bool editor = false;
		string timeUrl = Host.DefaultTimeUrl;
		string data = UnityEngine.Application.persistentDataPath;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--editor":
					editor = true;
					break;
				case "--time-url" when i + 1 < args.Length:
					timeUrl = args[++i];
					break;
				case "--data" when i + 1 < args.Length:
					data = args[++i];
					break;
				default:
					Console.Error.WriteLine("usage: Player [--editor] [--time-url URL] [--data DIR]");
					return 2;
			}
		}
		// The level editor saves the table that the game ships, run from the repository's root.
		string levelsFile = editor ? Path.GetFullPath(Path.Combine("src", "Resources", "Data", "Levels.bytes")) : null;
		Host host = Host.Start(Path.GetFullPath(data), timeUrl, editor, levelsFile);
		Console.WriteLine("commands: show, tap X, drag X Y ..., type X TEXT, pick X N, wait SECONDS, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Console.Write(host.Run(line));
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
		return 0;
	}
}
