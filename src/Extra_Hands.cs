/*
 * Hand extra a player can select; PlayerData keeps the current choice.
 */
using UnityEngine;

public enum Extra_Hands
{
	HAND,
	GLOVES,
	
	ALL
}
