/*
 * Shared static settings: external page and score-server addresses, key names and suffixes for
 * saved values, stage duration, player gravity, life count, the toggle group id shared by the
 * country choices, and the label shown on owned extras.
 */
using UnityEngine;

public class GameConstants {
    public static string FACEBOOK_PAGE = "https://www.facebook.com/pages/Example-Game/000000000000000";
	public static string TWITTER_PAGE = "https://twitter.com/examplegame";
	public static string WEBSITE = "http://www.game-site.example";
    public static string COINS_PREF = "Player_coins";
    public static string RUNS_SUFFIX = "_runs";
    public static string EXTRAS_SUFFIX = "_extras"; 
    public static string PREVIOUS_RUN = "previous_run";
    public static string DEFAULT_TEAM_PREF = "country_selected";
	public static string PHP_URL = "http://scores.example/FootballRunner/";
    public static float STAGE_TIME = 30;
	public static float PLAYER_GRAVITY = 3.5f;
	public static int LIVES = 2;
	public static int CHOOSE_COUNTRY_GROUP = 6;
	public static string EXTRA_BOUGHT = "GOT IT!";
}
