/*
 * Captain extra a player can select; PlayerData keeps the current choice.
 */
using UnityEngine;

public enum Extra_Captain
{
	NO_CAPTAIN,
	CAPTAIN,
	
	ALL
}
