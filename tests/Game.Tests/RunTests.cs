/*
 * Drives whole runs in the host's demo scene by script. Play.Quiet, Menu or Start opens a scene,
 * and host.Do plays commands such as wait, tap, click, swipe and key. Play.Send is handed
 * generator prefabs, and Play.Get reads private fields such as the player's state by name. Apex,
 * Wheel and Spin build on these, and Spin expects the dead player that Wheel sets up. Two facts
 * run a ScoresServer on a free port and read its endpoints over HttpClient, stopping it before
 * their checks.
 */
using System;
using System.Linq;
using System.Net.Http;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The jobs of a run, from the host's demo scene.
/// </summary>
public class RunTests
{
    [Fact]
    public void World_scrolls_wraps_paralax_removes_at_the_end_spins_the_ball_and_sounds_enemies_in_view()
    {
        Host host = Play.Quiet();
        // A high enemy at x=20 moves 5 units a second at game speed 1. It is near x=15 and silent
        // after one second, sounding by about x=5 two seconds later, and destroyed 3.6 seconds
        // after that, near x=-13.
        GameObject ball = (GameObject)Object.Instantiate(Play.Generator.highEnemies[0], new Vector3(20, 3, 0), Quaternion.identity);
        host.Do("wait 1");
        Assert.Equal(15f, ball.transform.position.x, 1);
        Assert.NotEqual(0, ball.transform.localEulerAngles.z);
        Assert.False(ball.GetComponent<AudioSource>().isPlaying);
        ParalaxObject[] tiles = Object.FindObjectsOfType<ParalaxObject>();
        // Two parallax tiles lie past x=11 and none lies below -9.5, so the tiles have wrapped
        // rather than scrolled away.
        Assert.Equal(2, tiles.Count(t => t.transform.localPosition.x > 11));
        Assert.True(tiles.Min(t => t.transform.localPosition.x) >= -9.5f);
        host.Do("wait 2");
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);
        host.Do("wait 3.6");
        Assert.True(ball == null);
    }

    // The highest the player gets while a touch is held for hold seconds and for the rest of two seconds.
    static float Apex(Host host, float hold)
    {
        float top = -10;
        // 100 steps of 0.02 seconds cover two seconds. A step is a tap while its start time is
        // under hold, so hold 0.05 taps three steps and hold 3 taps every step.
        for (int i = 0; i < 100; i++)
        {
            host.Do(i * 0.02f < hold ? "tap 0.02" : "wait 0.02");
            top = Math.Max(top, Play.Find<Player>().transform.position.y);
        }
        return top;
    }

    [Fact]
    public void Player_runs_meters_and_a_tap_jumps_higher_while_held_up_to_max_y_then_runs_again()
    {
        Host host = Play.Quiet().Do("wait 1");
        Player player = Play.Find<Player>();
        Assert.True(Play.Find<Player_stats>().GetMetersRun() > 5);
        Assert.Equal(Play.Find<Player_stats>().GetMetersRun() + " m", Play.Label("Run"));
        host.Do("tap 0.3");
        Assert.IsType<PlayerState_jump>(Play.Get(player, "state"));
        host.Do("wait 2");
        Assert.IsType<PlayerState_walk>(Play.Get(player, "state"));
        // A 0.3-second hold must top a 0.05-second hold by over one unit, and holding for the
        // whole two seconds reaches maxY to three decimals. Each Apex call continues from where
        // the previous one stopped.
        Assert.True(Apex(host, 0.05f) + 1 < Apex(host, 0.3f));
        Assert.Equal(player.maxY, Apex(host, 3), 3);
    }

    [Fact]
    public void A_letter_coin_adds_a_coin_to_the_run_and_the_label()
    {
        Host host = Play.Quiet();
        // One letter coin adds one run coin, and the Coins label shows it.
        Play.Send(Play.Generator.letters[6]);
        host.Do("wait 0.1");
        Assert.Equal(1, Play.Find<Player_stats>().GetCoins());
        Assert.Equal("1", Play.Label("Coins"));
    }

    [Fact]
    public void Hits_cost_lives_and_at_none_the_run_is_saved_uploaded_and_over()
    {
        int port = Play.FreePort();
        ScoresServer server = new ScoresServer(port, "chile|Go");
        Host host = Play.Silence(Play.Start("http://127.0.0.1:" + port + "/", "country_selected=CHILE", "Player_coins=5").Do("click Guest", "click Play", "wait 0.5"));
        Player_health health = Play.Find<Player_health>();
        Play.Send(Play.Generator.lowEnemies[0]);
        host.Do("wait 0.1");
        // The first hit leaves 1 of 2 lives, shows the yellow card and moves the camera off the
        // origin.
        Assert.Equal(1, health.GetHealth());
        Assert.True(Play.Named("YellowCard").GetComponent<UISprite>().enabled);
        Assert.NotEqual(Vector3.zero, Camera.main.transform.position);
        // This hit falls inside the invincibility that followed the first, so health stays at 1.
        // The third hit, after the wait, kills.
        Play.Send(Play.Generator.lowEnemies[0]);
        host.Do("wait 2");
        Assert.Equal(1, health.GetHealth());
        Play.Send(Play.Generator.lowEnemies[0]);
        host.Do("wait 0.1");
        int meters = Play.Find<Player_stats>().GetMetersRun();
        Assert.True(Play.Named("RedCard").GetComponent<UISprite>().enabled);
        Assert.IsType<PlayerState_dead>(Play.Get(Play.Find<Player>(), "state"));
        // Death stops the world and stores the run. CHILE's meters and the previous runs both
        // equal this run's meters, and coins stay at 5 since no coin was picked up.
        Assert.Equal(0f, GameManager._gameSpeed);
        Assert.Equal(new[] { meters, meters, 5 }, new[] { WCRUtils.GetMetersForCountry(Country.CHILE), WCRUtils.GetPreviousRuns(), WCRUtils.GetCoins() });
        string totals = new HttpClient().GetStringAsync("http://127.0.0.1:" + port + "/RetrieveCountryRuns.php").Result;
        // The server stops before the total is checked, so a failing assertion cannot leave it
        // holding the port.
        server.Stop();
        Assert.Equal(meters.ToString(), totals.Split(';')[(int)Country.CHILE]);
        host.Do("wait 2");
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void A_trophy_pauses_the_world_then_gives_a_vehicle_that_a_hit_costs_instead_of_a_life()
    {
        Host host = Play.Quiet();
        Player player = Play.Find<Player>();
        // While the trophy is being picked up, both game speed and the player's gravity are 0.
        Play.Send(Play.Generator.specialItems[0]);
        host.Do("wait 0.1");
        Assert.IsType<PlayerState_pickup>(Play.Get(player, "state"));
        Assert.Equal(0f, GameManager._gameSpeed);
        Assert.Equal(0f, player.rigidbody2D.gravityScale);
        host.Do("wait 2");
        object state = Play.Get(player, "state");
        // The vehicle is read from the state, and only that gear's object must be active.
        Extra_Gears gear = state is PlayerState_scooter ? Extra_Gears.SCOOTER : Extra_Gears.SPACESHIP;
        Assert.True(state is PlayerState_scooter || state is PlayerState_spaceship);
        Assert.Equal(new[] { gear.ToString() }, Play.Find<PlayerExtrasManager>().extraGears.Where(g => g.activeSelf).Select(g => g.name));
        Assert.Equal(1f, GameManager._gameSpeed);
        // A hit while riding keeps both lives, throws the player into a jump and makes
        // extraGears[0] active.
        Play.Send(Play.Generator.lowEnemies[0]);
        host.Do("wait 0.1");
        Assert.Equal(2, Play.Find<Player_health>().GetHealth());
        Assert.IsType<PlayerState_jump>(Play.Get(player, "state"));
        Assert.True(Play.Find<PlayerExtrasManager>().extraGears[0].activeSelf);
    }

    [Fact]
    public void A_second_chance_item_adds_one_second_chance()
    {
        Host host = Play.Quiet();
        Play.Send(Play.Generator.specialItems[1]);
        host.Do("wait 0.1");
        Assert.Equal(1, Play.Find<Player>().SecondChanceItems);
    }

    // A dead player with one second chance and one coin of the run, in front of the wheel.
    static SecondChanceWheel Wheel(Host host)
    {
        // One second-chance item and one letter coin are collected, then 2 damage empties the
        // lives. 2.1 seconds later the wheel is on screen.
        Play.Send(Play.Generator.specialItems[1]);
        Play.Send(Play.Generator.letters[0]);
        host.Do("wait 0.1");
        Play.Find<Player_health>().ApplyDamage(2);
        host.Do("wait 2.1");
        return Play.Find<SecondChanceWheel>();
    }

    static Prizes Spin(Host host, SecondChanceWheel wheel)
    {
        // A 200-pixel horizontal swipe starts the spin and uses up the second chance, so the
        // counter reads x0.
        host.Do("swipe 200 0", "wait 1");
        Assert.Equal("x0", Play.Label("SecondChances"));
        while ((bool)Play.Get(wheel, "isSpinning"))
            host.Do("wait 0.1");
        // The goal angle divided by 72 degrees per slot and rounded gives the slot index, so z=144
        // gives prizes[2].
        return wheel.prizes[(int)Math.Round(((Vector3)Play.Get(wheel, "goalWheelPos")).z / 72)];
    }

    [Fact]
    public void A_swipe_spins_the_wheel_and_pays_the_prize_under_the_pointer()
    {
        Host host = Play.Quiet();
        SecondChanceWheel wheel = Wheel(host);
        // Continue waits while a second chance is left to spin.
        host.Do("click Continue");
        Assert.Equal("demo", Engine.sceneName);
        Prizes prize = Spin(host, wheel);
        // Indexed by the prize's enum value, this is the stored coin total expected after that
        // prize.
        int[] coins = { 0, 101, 501, 4, 2, 1 };
        Assert.Equal(coins[(int)prize], WCRUtils.GetCoins());
        // Unless the prize was an extra life, no second chance is left, and Continue now leaves
        // for MainMenu.
        if (prize != Prizes.EXTRA_LIFE)
        {
            host.Do("click Continue");
            Assert.Equal("MainMenu", Engine.sceneName);
        }
        host = Play.Quiet();
        wheel = Wheel(host);
        // Filling all five slots with EXTRA_LIFE makes the prize certain: 2 lives, walking, the
        // panel hidden, the stage label shown, and enemies back within 1.6 seconds.
        wheel.prizes = Enumerable.Repeat(Prizes.EXTRA_LIFE, 5).ToArray();
        Spin(host, wheel);
        Assert.Equal(2, Play.Find<Player_health>().GetHealth());
        Assert.IsType<PlayerState_walk>(Play.Get(Play.Find<Player>(), "state"));
        Assert.False(Play.Find<InGameGUI>().secondChancePanel.activeSelf);
        Assert.Equal(1f, Play.Named("StageLabel").GetComponent<UILabel>().alpha);
        host.Do("wait 1.6");
        Assert.NotEmpty(Object.FindObjectsOfType<Enemy>());
    }

    [Fact]
    public void Pause_freezes_time_and_slides_the_panel_in_resume_and_quit_to_the_menu()
    {
        // Each pause or resume waits 0.6 seconds for the panel to slide, to the origin when paused
        // and to y=-1000 when resumed. Escape pauses like the button does.
        Host host = Play.Quiet().Do("click Pause", "wait 0.6");
        Transform panel = Play.Named("PausePanel").transform;
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Vector3.zero, panel.localPosition);
        host.Do("click Resume", "wait 0.6");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, -1000f, 0), panel.localPosition);
        host.Do("key escape", "wait 0.6");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(Vector3.zero, panel.localPosition);
        // Quit restores time scale 1 on its way to MainMenu.
        host.Do("click Quit");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("MainMenu", Engine.sceneName);
    }

    [Fact]
    public void Scores_server_adds_runs_lists_totals_in_country_order_and_answers_the_message()
    {
        int port = Play.FreePort();
        ScoresServer server = new ScoresServer(port, "chile|Go");
        HttpClient http = new HttpClient { BaseAddress = new Uri("http://127.0.0.1:" + port + "/") };
        // The two Spain posts add up to 120. The unknown country is refused with a failure status.
        foreach (string run in new[] { "country=spain&runs=100", "country=usa&runs=7", "country=spain&runs=20" })
            Assert.True(http.PostAsync("UpdateCountryRuns.php", new StringContent(run, null, "application/x-www-form-urlencoded")).Result.IsSuccessStatusCode);
        Assert.False(http.PostAsync("UpdateCountryRuns.php", new StringContent("country=atlantis&runs=1", null, "application/x-www-form-urlencoded")).Result.IsSuccessStatusCode);
        string[] totals = http.GetStringAsync("RetrieveCountryRuns.php").Result.Split(';');
        string message = http.GetStringAsync("GetMenuMessage.php").Result;
        server.Stop();
        // There is one semicolon-separated total per Country value, 32 in all, with 0 for
        // countries never posted.
        Assert.Equal(32, totals.Length);
        Assert.Equal(new[] { "120", "7", "0" }, new[] { totals[(int)Country.SPAIN], totals[(int)Country.USA], totals[0] });
        // The menu message comes back exactly as it was given to the server.
        Assert.Equal("chile|Go", message);
    }

    [Fact]
    public void Viewport_fits_between_its_markers_and_sorting_reaches_the_renderers_below()
    {
        Play.Menu().Do("wait 0.1");
        Camera cam = Play.Named("ViewportCamera").GetComponent<Camera>();
        // The menu's viewport camera covers 0.4 of the screen on each axis, starting at 0.3, with
        // orthographic size 0.4, compared at three decimals.
        Assert.Equal(new[] { 0.3, 0.3, 0.4, 0.4, 0.4 }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height, cam.orthographicSize }.Select(v => Math.Round(v, 3)));
        Play.Quiet();
        // The trophy's pickup effect has two renderers, each on sorting layer Effects at order 10.
        GameObject effect = (GameObject)Object.Instantiate(Play.Generator.specialItems[0].GetComponent<Trophy>().pickupPrefab, Vector3.zero, Quaternion.identity);
        Renderer[] renderers = effect.GetComponentsInChildren<Renderer>();
        Assert.Equal(2, renderers.Length);
        Assert.All(renderers, r => Assert.Equal("Effects 10", r.sortingLayerName + " " + r.sortingOrder));
    }
}
