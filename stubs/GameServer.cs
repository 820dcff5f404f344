// Stand-in for the game's duel server: prints each message it is handed.
using System;

public static class GameServer
{
	public static void Send(string kind, params object[] values)
	{
		Console.WriteLine("server <- " + kind + " " + string.Join(" ", values));
	}
}
