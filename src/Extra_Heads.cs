/*
 * Head extra a player can select; PlayerData keeps the current choice.
 */
using UnityEngine;

public enum Extra_Heads
{
	NOTHING,
	BEARD,
	AWESOME_CAP,
	SPIKY_HAIR,
	BLUE_CAP,
	DEFAULT_HAIR,
	FOOTBALL_HELMET,
	GOGGLES,
	GREEN_SPIKE,
	HEADPHONES,
	HELMET,
	MUSTACHE,
	NORMAL_HAIR,
	RED_HAIR,
	ALL
}
