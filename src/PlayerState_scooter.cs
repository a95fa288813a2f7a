/*
 * Player state while riding a scooter. Holding the tap gives lift until it is released or maxY is
 * reached, and touching ground re-arms the lift, so the player can jump again on each landing.
 * Damage costs no life: it drops the gear and falls back to the jump state.
 */
using UnityEngine;

public class PlayerState_scooter : IPlayerState 
{
    bool canJump = true;
    /// <summary>
    /// The lift is weaker than the jump state's 300.
    /// </summary>
    float jumpForce = 275f;

    public PlayerState_scooter(Player player)
    {
        player.SetBackgroundSound(player.scooterClip);
    }

    public void checkInput(Player player)
    {
        if(canJump && CustomTouchInput.Tap())
            player.rigidbody2D.AddForce(Vector2.up * jumpForce);

        if(!CustomTouchInput.Tap())
            canJump = false;
    }

    public void update(Player player)
    {
        if(player.transform.localPosition.y > player.maxY)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.maxY, 0);
            player.rigidbody2D.velocity /= 2f;

            canJump = false;

        }

        // Landing re-arms the lift, which the plain jump state never does.
        if(player.Grounded)
            canJump = true;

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
    public AudioClip GetBackgroundSound(Player player) { return player.scooterClip; }
}
