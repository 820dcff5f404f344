/// <summary>
/// The five items; each value's number is its button's index in Battle.
/// </summary>
public enum ItemEnum
{
	iBoulder,
	iMysteryWater,
	iFlurry,
	iSpartanSouls,
	iStandby
}
