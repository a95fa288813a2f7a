/*
 * Player state while flying a spaceship. Every frame the tap is held adds 250 upward force, with
 * no release lock. Height is capped at maxY with velocity halved. Damage removes the gear and
 * falls back to the jump state without costing a life.
 */
using UnityEngine;

public class PlayerState_spaceship : IPlayerState 
{
    public PlayerState_spaceship(Player player)
    {
        player.SetBackgroundSound(player.spaceshipClip);
    }

    public void checkInput(Player player)
    {
        if(CustomTouchInput.Tap())
            player.rigidbody2D.AddForce(Vector2.up * 250);
    }

    public void update(Player player)
    {
        if(player.transform.localPosition.y > player.maxY)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.maxY, 0);
            player.rigidbody2D.velocity /= 2f;
        }
    }

    public void ApplyDamage(Player player, IDamageable pHealth, int damage)
    {
        player.SetState(new PlayerState_jump(player));
        player.SetGear(Extra_Gears.NO_GEAR);
    }

    public void PickUpStart(Player player)
    {
        player.SetState(new PlayerState_pickup(player));
    }

    public void PickUpEnd(Player player, Extra_Gears gear) { }
    public AudioClip GetBackgroundSound(Player player) { return player.spaceshipClip; }
}
