using System;

// Starts the main menu and plays the commands typed on standard input, one a line (see README.md).
public static class Program
{
	public static void Main()
	{
		Engine engine = new Engine();
		engine.Print();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				engine.Run(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
