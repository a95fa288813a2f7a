/*
 * Pins down the single rules that the run tests build on. Each fact opens a fresh scene through
 * Play: Start with a scores URL and seeded preferences, Quiet for a running demo, or Menu for the
 * menu. It then reads components directly, reaching private methods through Play.Call. Swipe
 * drives the mouse through Engine steps so the touch-input statics can be read back as a gesture.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests
{
    [Fact]
    public void WCRUtils_keeps_coins_meters_per_country_extras_and_the_default_team()
    {
        // The key=value strings seed stored preferences: the selected team, and SPIKY_HAIR at 2,
        // which the next assertion shows does not count as unlocked.
        Play.Start("http://127.0.0.1:1/", "country_selected=uruguay", "SPIKY_HAIR_extras=2");
        Assert.Equal(Country.URUGUAY, WCRUtils.GetDefaultTeamSelected());
        Assert.False(WCRUtils.IsExtraUnlocked(Extra_Heads.SPIKY_HAIR));
        WCRUtils.UnlockExtra(Extra_Heads.SPIKY_HAIR);
        Assert.True(WCRUtils.IsExtraUnlocked(Extra_Heads.SPIKY_HAIR));
        // The sum fits each call returning the new total, 10 and then -3, with no floor at zero.
        Assert.Equal(7, WCRUtils.AddCoins(10) + WCRUtils.AddCoins(-13));
        // Meters accumulate per country: the first store gives 10, the second 20.
        Assert.Equal(30, WCRUtils.StoreMetersForCountry(Country.IRAN, 10) + WCRUtils.StoreMetersForCountry(Country.IRAN, 10));
        Assert.Equal(0, WCRUtils.GetMetersForCountry(Country.ITALY));
        // ALL is not kept as a team, and the getter falls back to ALGERIA. The restart below, with
        // no seeded preferences, keeps that choice.
        WCRUtils.SetDefaultTeamSelected(Country.ALL);
        Assert.Equal(Country.ALGERIA, WCRUtils.GetDefaultTeamSelected());
        Play.Start();
        Assert.Equal(Country.ALGERIA, WCRUtils.GetDefaultTeamSelected());
    }

    [Fact]
    public void Wheel_prize_is_the_slot_centred_under_the_pointer()
    {
        Play.Quiet();
        SecondChanceWheel wheel = Play.Find<InGameGUI>().secondChancePanel.transform.Cast<Transform>().First().GetComponent<SecondChanceWheel>();
        // With five slots of 72 degrees, each centred on its multiple of 72, 35 stays in slot 0
        // and 37 crosses into slot 1. 300 is nearest 288, slot 4, and 350 is nearest 360, which
        // wraps back to slot 0.
        int[] prizes = new[] { 0f, 35f, 37f, 300f, 350f }.Select(angle =>
        {
            wheel.transform.localEulerAngles = new Vector3(0, 0, angle);
            return (int)Play.Call(wheel, "GetPrizeFromAngle");
        }).ToArray();
        Assert.Equal(new[] { 0, 0, 1, 4, 0 }, prizes);
    }

    [Fact]
    public void Moving_objects_rescale_their_own_speed_with_the_game_speed()
    {
        Play.Quiet();
        GameManager manager = Play.Find<GameManager>();
        // The speed is set before the enemy exists and changed afterwards, so both its starting
        // speed and the live rescale are checked: 5 per unit of GameSpeed, and 0 at 0.
        manager.GameSpeed = 2;
        Enemy enemy = ((GameObject)Object.Instantiate(Play.Generator.lowEnemies[0], new Vector3(30, 0, 0), Quaternion.identity)).GetComponent<Enemy>();
        Assert.Equal(10f, enemy.speed);
        manager.GameSpeed = 3;
        Assert.Equal(15f, enemy.speed);
        manager.GameSpeed = 0;
        Assert.Equal(0f, enemy.speed);
    }

    [Fact]
    public void Player_health_clamps_lives_and_ignores_hits_while_invincible()
    {
        Host host = Play.Quiet();
        Player_health health = Play.Find<Player_health>();
        // Negative damage still leaves 2 lives and still starts invincibility, so the next hit
        // changes nothing.
        health.ApplyDamage(-3);
        Assert.Equal(2, health.GetHealth());
        Assert.True(health.IsInvincible());
        health.ApplyDamage(1);
        Assert.Equal(2, health.GetHealth());
        // Waiting 2.1 seconds outlasts invincibility, and damage beyond the lives left stops at 0.
        host.Do("wait 2.1");
        Assert.False(health.IsInvincible());
        health.ApplyDamage(5);
        Assert.Equal(0, health.GetHealth());
    }

    /// <summary>
    /// Presses, steps 0.02 seconds, reads GetSwipeVector and discards the result, releases at the
    /// offset and steps again. It returns the two axis gestures read after the release.
    /// </summary>
    static Vector2 Swipe(float dx, float dy)
    {
        Engine.SetMouse(true, new Vector3(100, 100, 0));
        Engine.Step(0.02f);
        CustomTouchInput.GetSwipeVector();
        Engine.SetMouse(false, new Vector3(100 + dx, 100 + dy, 0));
        Engine.Step(0.02f);
        return new Vector2(CustomTouchInput.HorizontalSwipeGesture(), CustomTouchInput.VerticalSwipeGesture());
    }

    [Fact]
    public void A_short_move_is_a_tap_and_a_swipe_counts_only_its_stronger_axis()
    {
        Play.Start();
        // 12 by 15 is a tap with zero on both axes. With -40 by 30 and 3 by 25, only the larger
        // axis is reported.
        Assert.Equal(Vector2.zero, Swipe(12, 15));
        Assert.Equal(new Vector2(-40, 0), Swipe(-40, 30));
        Assert.Equal(new Vector2(0, 25), Swipe(3, 25));
    }

    [Fact]
    public void Letter_coins_spell_the_country_ten_apart_skipping_underscores()
    {
        Play.Quiet();
        // Each coin sits at x = 9 + 10 × its index in COSTA_RICA. The underscore at index 5 makes
        // no coin, so a40 is followed by r60. The join expects FindObjectsOfType to return the
        // coins in that order.
        Play.Call(Play.Generator, "GenerateCoinsFromCountry", Country.COSTA_RICA);
        Coin[] coins = Object.FindObjectsOfType<Coin>();
        Assert.Equal("c0 o10 s20 t30 a40 r60 i70 c80 a90", string.Join(" ", coins.Select(c => c.gameObject.name[0] + (c.transform.position.x - 9).ToString("0"))));
    }

    [Fact]
    public void Extras_items_choose_free_and_bought_ones_and_fall_back_to_the_default_for_unowned_ones()
    {
        Host host = Play.Menu("Player_coins=500", "GOLDEN_SHOE_extras=1").Do("click GOLDEN_SHOE");
        Assert.Equal(Extra_Shoes.GOLDEN_SHOE, Play.Find<PlayerData>().ExtraShoes);
        host.Do("click SHOES");
        Assert.Equal(Extra_Shoes.SHOES, Play.Find<PlayerData>().ExtraShoes);
        // GOLDEN_SHOE is chosen again, then the unowned SOCCER_SHOE is clicked. The choice ends on
        // the default SHOES, and only that toggle stays on.
        host.Do("click GOLDEN_SHOE", "click SOCCER_SHOE");
        Assert.Equal(Extra_Shoes.SHOES, Play.Find<PlayerData>().ExtraShoes);
        Assert.Equal(new[] { "SHOES" }, Object.FindObjectsOfType<ExtraShoesItem>().Where(i => i.GetComponent<UIToggle>().value).Select(i => i.gameObject.name));
    }
}
