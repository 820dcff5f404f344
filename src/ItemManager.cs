/// <summary>
/// Fixed numbers for the items and for Fiery Souls: each EffectValue pairs an effect amount with a
/// cooldown in seconds, kept in static fields. CharecterBaseScript reads the Spartan Souls amount
/// to heal.
/// </summary>
public class EffectValue
{
	public float attackValue;
	/// <summary>
	/// The cooldown in seconds.
	/// </summary>
	public float lengTime;
}

public static class ItemManager
{
	public static EffectValue iBoulder = new EffectValue { attackValue = 100f, lengTime = 5f };
	public static EffectValue iMysteryWater = new EffectValue { attackValue = 30f, lengTime = 3f };
	public static EffectValue iFlurry = new EffectValue { attackValue = 50f, lengTime = 5f };
	/// <summary>
	/// A heal of 40 capped at AllHP: 50 becomes 90, and 90 becomes 100.
	/// </summary>
	public static EffectValue iSpartanSouls = new EffectValue { attackValue = 40f, lengTime = 5f };
	public static EffectValue iStandby = new EffectValue { attackValue = 0f, lengTime = 10f };
}

public static class MagicManager
{
	public static EffectValue FierySouls = new EffectValue { attackValue = 100f };
}
