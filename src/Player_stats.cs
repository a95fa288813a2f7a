/*
 * Keeps running totals of coins, distance and second chances. Coin and distance changes are
 * broadcast through static events carrying the new total.
 */
using UnityEngine;

public class Player_stats : MonoBehaviour, IPlayerStats
{
    private float _metersRun;
    private int _coins;
    private int _secondChance;

    public delegate void onCoinsAdded(int coins);
    public static event onCoinsAdded CoinsAdded;

    public delegate void onDistanceChanged(int meters);
    public static event onDistanceChanged DistanceChanged;

    public void AddCoins(int coins)
    {
        _coins += coins;

        if(CoinsAdded != null)
            CoinsAdded(_coins);
    }

    public int GetCoins()
    {
        return _coins;
    }

    public void Run(float m)
    {
        // Distance builds up as a float so fractional steps add up, and listeners and GetMetersRun
        // get the truncated whole meters.
        _metersRun += m;

        if(DistanceChanged != null)
            DistanceChanged((int)_metersRun);
    }

    public int GetMetersRun()
    {
        return (int)_metersRun;
    }

    public void AddSecondChance()
    {
        _secondChance++;
    }

    public int GetSecondChance()
    {
        return _secondChance;
    }
}
