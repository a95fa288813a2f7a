/// <summary>
/// Wheel prizes; NULL awards nothing in SecondChanceWheel.AwardPrize.
/// </summary>
public enum Prizes
{
	NULL,
	COINS_100,
	COINS_500,
	COINS_4X,
	COINS_2X,
	EXTRA_LIFE
}
