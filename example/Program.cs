// The host: registers the scenes, starts scene 0 (or the one named on the command line), then runs typed commands.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Commands.Pace = true;
		try {
			Commands.Start(args.Length > 0 ? string.Join(" ", args) : "0");
		}
		catch (ArgumentException e) {
			Console.WriteLine("error: " + e.Message);
			return 1;
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (!Commands.Run(line)) {
				return 0;
			}
		}
		Commands.Run("quit");
		return 0;
	}
}
