/// <summary>
/// Shoe extra a player can select; PlayerData keeps the current choice.
/// </summary>
public enum Extra_Shoes
{
	SHOES,
	GOLDEN_SHOE,
	ROLLER_BLADE,
	SOCCER_SHOE,
	
	ALL
}
