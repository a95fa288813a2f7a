/*
 * Per-run statistics: coins collected, meters run and second-chance items held.
 */
using UnityEngine;

public interface IPlayerStats
{
	//COINS
	void AddCoins (int coins);
	int GetCoins ();
	
	//METERS
	void Run (float m);
	int GetMetersRun ();
	
	//SECOND CHANCE
	void AddSecondChance ();
	int GetSecondChance ();
}
