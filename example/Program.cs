using System;

/// <summary>Runs the game from typed commands, one a line, until quit or the end of the input.</summary>
public static class Program
{
	public static void Main()
	{
		Commands.Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Commands.Run(line))
				return;
		Commands.Run("quit");
	}
}
