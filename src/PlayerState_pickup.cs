/*
 * Holds the player still during a pickup: gravity is off, velocity is zeroed and audio is stopped,
 * while damage still reaches health. When the pickup ends, the gear picks the next state, which is
 * scooter, spaceship, or jump for anything else, and gravity is restored.
 */
using UnityEngine;

public class PlayerState_pickup : IPlayerState 
{
    public PlayerState_pickup(Player player)
    {
        player.rigidbody2D.gravityScale = 0;
        player.rigidbody2D.velocity = Vector2.zero;
        player.audio.Stop();
    }

    public void checkInput(Player player)
    { }

    public void update(Player player)
    { }

    public void ApplyDamage(Player player, IDamageable pHealth, int damage)
    {
        pHealth.ApplyDamage(damage);
    }

    public void PickUpStart(Player player)
    { }

    public void PickUpEnd(Player player, Extra_Gears gear)
    {
        switch(gear)
        {
            case Extra_Gears.SCOOTER:
                player.SetState(new PlayerState_scooter(player));
                break;
            case Extra_Gears.SPACESHIP:
                player.SetState(new PlayerState_spaceship(player));
                break;
            default:
                player.SetState(new PlayerState_jump(player));
                break;
        }
        // Gravity is set after the new state is entered, so every branch ends with normal gravity.
        player.rigidbody2D.gravityScale = GameConstants.PLAYER_GRAVITY;
    }
    public AudioClip GetBackgroundSound(Player player) { return null; }
}
