/*
 * Static helpers over PlayerPrefs for saved progress: unlocked extras, total coins, meters per
 * country, the last run and the default team. The Add and Store methods read the saved value, add
 * to it, write it back and return the new total.
 */
using UnityEngine;
using System;
using System.Text;

public class WCRUtils
{
	public static bool IsExtraUnlocked<T> (T extra){
		// The key is the member name plus EXTRAS_SUFFIX; a missing key reads 0, so every extra
		// starts locked.
		return PlayerPrefs.GetInt (extra.ToString () + GameConstants.EXTRAS_SUFFIX, 0) == 1;
	}
	
	public static void UnlockExtra<T> (T extra)
	{
		PlayerPrefs.SetInt (extra.ToString () + GameConstants.EXTRAS_SUFFIX, 1);
	}
	
	public static int GetCoins()
	{
		return PlayerPrefs.GetInt (GameConstants.COINS_PREF, 0);
	}
	
	public static int AddCoins (int c)
	{
		int coins = WCRUtils.GetCoins () + c;
		PlayerPrefs.SetInt (GameConstants.COINS_PREF, coins);
		return coins;
	}
	
	public static int GetMetersForCountry (Country c)
	{
		// A Country joined to a string gives its member name, e.g. SPAIN followed by RUNS_SUFFIX.
		return PlayerPrefs.GetInt (c + GameConstants.RUNS_SUFFIX, 0);
	}
	
	public static int StoreMetersForCountry (Country c, int m)
	{
		int meters = WCRUtils.GetMetersForCountry (c) + m;
		PlayerPrefs.SetInt (c + GameConstants.RUNS_SUFFIX, meters);
		return meters;
	}
	
	public static int GetPreviousRuns ()
	{
		// With no saved key this returns 0.
		return PlayerPrefs.GetInt (GameConstants.PREVIOUS_RUN);
	}
	
	public static void SetPreviousRuns(int meters)
	{
		PlayerPrefs.SetInt (GameConstants.PREVIOUS_RUN, meters);
	}
	
	public static Country GetDefaultTeamSelected ()
	{
		return FromStringToCountry(PlayerPrefs.GetString (GameConstants.DEFAULT_TEAM_PREF, string.Empty));
	}
	
	public static void SetDefaultTeamSelected(Country country)
	{
		PlayerPrefs.SetString (GameConstants.DEFAULT_TEAM_PREF, country.ToString ());
	}
	
	/// <summary>
	/// Case-insensitive match over the real countries; any name that matches none of them falls
	/// back to ALGERIA, which is therefore the default team when nothing is saved.
	/// </summary>
	private static Country FromStringToCountry(string country)
	{
		for(int i=0;i<(int)Country.ALL;i++)
		{
			Country c = (Country)i;
			if(country.ToLower().Equals(c.ToString().ToLower()))
				return c;
		}
		return Country.ALGERIA;
	}
}
