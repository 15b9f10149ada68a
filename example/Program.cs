// The start: `dotnet run --project example` builds the main menu (scene 0), then reads one command a line
// from standard input until the input ends or the game quits.
using System;

public static class Program
{
	static void Main ()
	{
		Host.Load (0);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (Console.IsInputRedirected) {
				Console.WriteLine ("> " + line);
			}
			if (!Host.Run (line)) {
				break;
			}
		}
	}
}
