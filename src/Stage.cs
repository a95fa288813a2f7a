/*
 * Tournament stages in order, from three first-round stages to the final, then WON.
 */
using UnityEngine;

public enum Stage
{
	FIRST_ROUND_1,
	FIRST_ROUND_2,
	FIRST_ROUND_3,
	
	BEST_16,
	BEST_8,
	
	SEMI_FINALS,
	FINAL,
	
	WON
}
