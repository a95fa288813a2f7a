/// <summary>
/// Teams a player can pick; ALL is the exclusive upper bound used when looping over or randomly
/// choosing countries.
/// </summary>
public enum Country
{
	ALGERIA,
	ARGENTINA,
	AUSTRALIA,
	BELGIUM,
	BOSNIA,
	BRAZIL,
	CAMEROON,
	CHILE,
	COLOMBIA,
	COSTA_RICA,
	CROATIA,
	ECUADOR,
	ENGLAND,
	FRANCE,
	GERMANY,
	GHANA,
	GREECE,
	HONDURAS,
	IRAN,
	ITALY,
	IVORY_COAST,
	JAPAN,
	MEXICO,
	NETHERLANDS,
	NIGERIA,
	PORTUGAL,
	RUSSIA,
	SOUTH_KOREA,
	SPAIN,
	SWITZERLAND,
	URUGUAY,
	USA,
	
	ALL
}
