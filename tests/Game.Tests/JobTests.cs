/*
 * Each fact drives the game the way a user would, through the Play helpers. It starts a fresh host
 * with its own prefs and feeds it text commands such as "click Name", "key escape" and "wait
 * seconds". It then checks one behaviour by reading scene names, labels, component fields, console
 * output and stored prefs. Facts that need scores or messages run a ScoresServer on a free
 * loopback port and stop it before asserting. Static events are subscribed and removed inside one
 * fact, and FACEBOOK_USER is set or cleared to choose how a Facebook login ends.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;
using Facebook;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of the design, each run from the host as a user would.
/// </summary>
public class JobTests
{
    [Fact]
    public void Splash_fades_after_two_seconds_then_loads_the_menu()
    {
        // At 1.9 s the splash is still opaque. The next 0.3 s crosses two seconds, so it has begun
        // to fade while Login is the scene, and one second later the menu is loaded.
        Host host = Play.Start().Do("wait 1.9");
        Assert.Equal(1f, Play.Named("Splash").GetComponent<UISprite>().alpha);
        host.Do("wait 0.3");
        Assert.True(Play.Named("Splash").GetComponent<UISprite>().alpha < 1);
        Assert.Equal("Login", Engine.sceneName);
        host.Do("wait 1");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void Guest_login_loads_the_menu_at_once()
    {
        Play.Start().Do("click Guest");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void Facebook_login_loads_the_menu_only_when_the_user_is_known()
    {
        // Collects, in order, the result passed with each login event.
        List<bool> answers = new List<bool>();
        FacebookLogic.onFacebookLoggedIn += answers.Add;
        // With no user set, the first login must fail, keeping Login and recording false. A second
        // fresh start with the user set records true.
        Environment.SetEnvironmentVariable("FACEBOOK_USER", null);
        Play.Start().Do("click Facebook");
        Assert.Equal("Login", Engine.sceneName);
        Environment.SetEnvironmentVariable("FACEBOOK_USER", "Ana");
        Play.Start().Do("click Facebook");
        // Removed before the asserts so that a failing assert cannot leave this handler on the
        // static event for later facts.
        FacebookLogic.onFacebookLoggedIn -= answers.Add;
        Assert.Equal(new[] { false, true }, answers);
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.Equal("Ana", FacebookLogic.getInstance().PlayerName);
    }

    [Fact]
    public void Quit_buttons_end_the_program_and_escape_slides_the_quit_panel_in()
    {
        Play.Start().Do("click Quit");
        Assert.True(Engine.quitRequested);
        // The first Quit click is on the login screen. The second is on the panel that escape
        // slides to the local origin within the 0.6 s wait.
        Host host = Play.Menu().Do("key escape", "wait 0.6");
        Assert.Equal(Vector3.zero, Play.Named("QuitPanel").transform.localPosition);
        host.Do("click Quit");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void Menu_shows_countries_coins_previous_run_and_the_server_message()
    {
        int port = Play.FreePort();
        // The server answers "country|message", so the menu is expected to show the Welcome text
        // beside a brazil_Jersey flag.
        ScoresServer server = new ScoresServer(port, "brazil|Welcome");
        string url = "http://127.0.0.1:" + port + "/";
        // Seeded prefs: 40 coins, a previous run of 123 (shown as "123m") and SPAIN as the chosen
        // country, which must be the only toggle that is on.
        Play.Start(url, "Player_coins=40", "previous_run=123", "country_selected=SPAIN").Do("click Guest", "wait 0.1");
        server.Stop();
        ChooseCountryController[] countries = Object.FindObjectsOfType<ChooseCountryController>();
        Assert.Equal(32, countries.Length);
        Assert.Equal("usa_Jersey", countries[31].backgroundShirt.spriteName);
        Assert.Equal(new[] { Country.SPAIN }, countries.Where(c => c.GetComponent<UIToggle>().value).Select(c => c.Country));
        Assert.Equal("40", Play.Label("Coins"));
        Assert.Equal("123m", Play.Label("PreviousRun"));
        Assert.Equal("Welcome", Play.Label("MessageLabel"));
        Assert.Equal("brazil_Jersey", Play.Named("MessageFlag").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void A_failed_menu_message_is_logged_and_the_menu_stays_usable()
    {
        // Without a server the message request goes to closed port 1. The error is logged and the
        // label stays empty, yet clicking a country still reaches player data.
        Play.Menu().Do("wait 0.1", "click BRAZIL");
        Assert.Contains("Error! ", Play.Output.ToString());
        Assert.Equal("", Play.Label("MessageLabel"));
        Assert.Equal(Country.BRAZIL, Play.Find<PlayerData>().PlayerCountry);
    }

    [Fact]
    public void Choosing_a_country_reaches_player_data_and_is_saved_as_default()
    {
        Play.Menu().Do("click GHANA");
        Assert.Equal(Country.GHANA, Play.Find<PlayerData>().PlayerCountry);
        // The choice is stored as the default team as well as in the running PlayerData.
        Assert.Equal(Country.GHANA, WCRUtils.GetDefaultTeamSelected());
    }

    [Fact]
    public void Extras_shop_lets_only_affordable_items_open_the_buy_panel_and_chooses_bought_ones()
    {
        // With 150 coins the host finds nothing clickable named AWESOME_CAP, while BEARD opens the
        // buy panel without being worn. GLOVES_extras=1 marks gloves as bought, so clicking them
        // wears them at once.
        Host host = Play.Menu("Player_coins=150", "GLOVES_extras=1").Do("click AWESOME_CAP", "click BEARD", "wait 0.6");
        Assert.Contains("Nothing to click: AWESOME_CAP", Play.Output.ToString());
        Assert.Equal(Vector3.zero, Play.Named("BuyExtraPanel").transform.localPosition);
        Assert.Equal(Extra_Heads.NOTHING, Play.Find<PlayerData>().ExtraHeads);
        Assert.Equal(GameConstants.EXTRA_BOUGHT, Play.Named("GLOVES").GetComponentInChildren<UILabel>().text);
        host.Do("click GLOVES");
        Assert.Equal(Extra_Hands.GLOVES, Play.Find<PlayerData>().ExtraHands);
    }

    [Fact]
    public void Confirming_a_purchase_unlocks_the_extra_and_takes_its_cost()
    {
        // 150 coins less the 100 that BEARD costs here leaves 50, both stored and shown.
        Play.Menu("Player_coins=150").Do("click BEARD", "click Buy");
        Assert.True(WCRUtils.IsExtraUnlocked(Extra_Heads.BEARD));
        Assert.Equal(50, WCRUtils.GetCoins());
        Assert.Equal("50", Play.Label("Coins"));
    }

    [Fact]
    public void Scores_list_all_countries_with_own_meters_and_a_sorted_podium()
    {
        int port = Play.FreePort();
        ScoresServer server = new ScoresServer(port, "spain|Hi");
        HttpClient http = new HttpClient();
        // Seeds country totals: chile 5, japan 30, ghana 9, on a server fresh to this fact.
        foreach (string run in new[] { "country=chile&runs=5", "country=japan&runs=30", "country=ghana&runs=9" })
            http.PostAsync("http://127.0.0.1:" + port + "/UpdateCountryRuns.php", new StringContent(run, null, "application/x-www-form-urlencoded")).Wait();
        // JAPAN_runs=77 is the player's own meters, shown beside the server total.
        Play.Start("http://127.0.0.1:" + port + "/", "JAPAN_runs=77").Do("click Guest", "click Scores", "wait 0.1");
        server.Stop();
        TeamRunsController[] rows = Play.Named("RunsGrid").GetComponentsInChildren<TeamRunsController>();
        Assert.Equal(32, rows.Length);
        // Row 21 is JAPAN, with the server total of 30 and the player's own 77.
        Assert.Equal(new[] { "JAPAN", "30", "77" }, new[] { rows[21].teamLabel.text, rows[21].totalRunsLabel.text, rows[21].ownRunsLabel.text });
        string[] podium = new[] { "First", "Second", "Third" }.Select(n => Play.Named(n).GetComponent<TeamRunsController>().teamLabel.text).ToArray();
        // Sorted by server totals, 30 > 9 > 5 puts JAPAN, GHANA and CHILE on the podium.
        Assert.Equal(new[] { "JAPAN", "GHANA", "CHILE" }, podium);
    }

    [Fact]
    public void Links_open_their_addresses()
    {
        Play.Menu().Do("click Facebook", "click Twitter", "click Website");
        foreach (string url in new[] { GameConstants.FACEBOOK_PAGE, GameConstants.TWITTER_PAGE, GameConstants.WEBSITE })
            Assert.Contains("OpenURL " + url, Play.Output.ToString());
    }

    [Fact]
    public void Share_logs_in_when_needed_posts_a_screenshot_and_slides_the_posted_panel_in()
    {
        // A login with no user fails, leaving FB logged out. Share must then log in on its own
        // once the user is set.
        Environment.SetEnvironmentVariable("FACEBOOK_USER", null);
        FB.Login(delegate { });
        Environment.SetEnvironmentVariable("FACEBOOK_USER", "Ana");
        Play.Menu().Do("click Share", "wait 0.6");
        Assert.True(FB.IsLoggedIn);
        Assert.Contains("Facebook: Ana posted a photo of", Play.Output.ToString());
        Assert.Equal(Vector3.zero, Play.Named("PostedPanel").transform.localPosition);
    }

    [Fact]
    public void Play_dresses_the_player_from_player_data()
    {
        // BEARD_extras=1 unlocks the beard so that clicking it wears it. No gear is chosen, so
        // only NO_GEAR should be active.
        Play.Menu("BEARD_extras=1").Do("click BRAZIL", "click BEARD", "click Play", "wait 0.1");
        PlayerExtrasManager extras = Play.Find<PlayerExtrasManager>();
        Assert.Equal("brazil_Jersey", extras.jerseyMaterial.mainTexture.name);
        Assert.Equal(new[] { "BEARD" }, extras.extraHeads.Where(h => h.activeSelf).Select(h => h.name));
        Assert.Equal(new[] { "NO_GEAR" }, extras.extraGears.Where(g => g.activeSelf).Select(g => g.name));
    }

    [Fact]
    public void Stages_speed_up_with_new_rivals_until_won_then_back_to_the_menu()
    {
        // Records the rival country of every stage change.
        List<Country> rivals = new List<Country>();
        GameManager.OnStageChanged onStage = (stage, country) => rivals.Add(country);
        GameManager.StageChanged += onStage;
        Host host = Play.Quiet("country_selected=ITALY");
        // Set after Quiet because Play.Start resets STAGE_TIME to 30. From here a stage lasts 2 s,
        // so round 2 shows by 3.5 s and speed has risen to about 1.33 by 5 s.
        GameConstants.STAGE_TIME = 2;
        Assert.Equal("FIRST ROUND 1", Play.Label("StageLabel"));
        host.Do("wait 1.5");
        Assert.Equal(1f, GameManager._gameSpeed);
        host.Do("wait 2");
        Assert.Equal("FIRST ROUND 2", Play.Label("StageLabel"));
        host.Do("wait 1.5");
        Assert.Equal(1.33f, GameManager._gameSpeed, 2);
        // The parallax background is expected to show the second rival's sprite.
        Assert.Equal(rivals[1].ToString().ToLower() + "_paralax", Play.Find<ParalaxObject>().GetComponent<SpriteRenderer>().sprite.name);
        host.Do("wait 20");
        Assert.Equal("WON", Play.Label("StageLabel"));
        host.Do("wait 5");
        GameManager.StageChanged -= onStage;
        Assert.Equal("MainMenu", Engine.sceneName);
        Assert.Equal(8, rivals.Count);
        // Eight rivals plus ITALY give nine distinct countries, so no rival repeats and none is
        // the player's own team.
        Assert.Equal(9, rivals.Append(Country.ITALY).Distinct().Count());
    }

    [Fact]
    public void Level_generator_spawns_pauses_at_speed_zero_and_stops_at_death()
    {
        Host host = Play.Menu().Do("click Play", "wait 1.6");
        Assert.NotEmpty(Object.FindObjectsOfType<BallRotate_Enemy>());
        Assert.True(Object.FindObjectsOfType<Enemy>().Length > 1);
        Assert.NotEmpty(Object.FindObjectsOfType<Coin>());
        GameManager manager = Play.Find<GameManager>();
        // At speed 0 nothing new may appear: Assert.Subset passes only if every object still
        // present after 10 s was already in the set taken before.
        manager.GameSpeed = 0;
        HashSet<MoveableObject> before = new HashSet<MoveableObject>(Object.FindObjectsOfType<MoveableObject>());
        host.Do("wait 10");
        Assert.Subset(before, new HashSet<MoveableObject>(Object.FindObjectsOfType<MoveableObject>()));
        manager.GameSpeed = 1;
        host.Do("wait 0.1");
        // Back at speed 1, at least one object absent from the earlier set must have spawned
        // within 0.1 s.
        Assert.False(before.IsSupersetOf(Object.FindObjectsOfType<MoveableObject>()));
        Play.Send(Play.Find<LevelGenerator>().specialItems[1]);
        host.Do("wait 0.1");
        // Two points of damage kill the player. Even with speed set back to 1, the next 6 s may
        // bring no new objects.
        Play.Find<Player_health>().ApplyDamage(2);
        manager.GameSpeed = 1;
        before = new HashSet<MoveableObject>(Object.FindObjectsOfType<MoveableObject>());
        host.Do("wait 6");
        Assert.Subset(before, new HashSet<MoveableObject>(Object.FindObjectsOfType<MoveableObject>()));
    }
}
