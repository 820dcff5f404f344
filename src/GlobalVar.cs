using UnityEngine;

public static class GlobalVar
{
	public static int NowMode = 1;
	public static string myZY = "S";
	public static int Itm_BoulderCount = 3;
	public static int Itm_BoulderLevel = 1;
	public static int Itm_MysteryWaterCount = 3;
	public static int Itm_MysteryWaterLevel = 1;
	public static int Itm_FlurryCount = 3;
	public static int Itm_FlurryLevel = 1;
	public static int Itm_SpartanSoulsCount = 3;
	public static int Itm_SpartanSoulsLevel = 1;
	public static int Itm_StandbyCount = 3;
	public static int Itm_StandbyLevel = 1;
	public static bool isable = true;
	public static bool iszhanting = false;
	public static bool ishitBtn = false;
	public static bool StandbyFlag = false;
	public static bool StandbyOFlag = false;
	public static float myMagicValue = 50f;
	public static float AllMagicValue = 100f;
	public static int JT_FSCount = 0;
	public static int JT_SBDCount = 0;

	/// <summary>
	/// Saves a screenshot of a new record: the most characters hit by one Fiery Souls and by one
	/// Spartan Souls.
	/// </summary>
	public static void doJT()
	{
		Application.CaptureScreenshot("JT_" + GlobalVar.JT_FSCount + "_" + GlobalVar.JT_SBDCount + ".png");
	}
}
