using System.Collections.Generic;

/// <summary>
/// The duel link: each send hands the game server one message, its kind and then its values.
/// </summary>
public static class PvP
{
	public static int PvPNoNow = 0;
	public static Dictionary<string, StandByPrefab> standbylist = new Dictionary<string, StandByPrefab>();
	public static float OFierySouls = 0f;

	public static void sendMItem(ItemEnum item)
	{
		GameServer.Send("MItem", item);
	}

	public static void sendMstandby(string id, string x)
	{
		GameServer.Send("Mstandby", id, x);
	}

	public static void sendMstanbycancel(string id)
	{
		GameServer.Send("Mstanbycancel", id);
	}

	/// <summary>
	/// The opponent's cancel message: the barrier registered under that id, if it still stands.
	/// </summary>
	public static void onMstanbycancel(string id)
	{
		StandByPrefab sty;
		if (PvP.standbylist.TryGetValue(id, out sty) && sty != null)
		{
			sty.cance();
		}
	}
}
