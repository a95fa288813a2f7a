/*
 * Player state while airborne after a jump. Entering plays the jump animation and sound. Holding
 * the tap adds upward force each frame until it is released or maxY is reached, and then the
 * midair animation plays. Damage goes to health, and a pickup switches to the pickup state.
 */
using UnityEngine;

public class PlayerState_jump : IPlayerState 
{
    private float jumpTime;
    private float jumpForce = 300f;

    private bool canJump = true;

    public PlayerState_jump(Player player)
    {
        Debug.Log("entered");
        this.jumpTime = 0f;

        player.PlayAnimation(player.jumpAnim);
        player.PlaySound(player.jumpClip);
        player.audio.Stop();
    }

    public void checkInput(Player player)
    {
        if(canJump && CustomTouchInput.Tap())
            player.rigidbody2D.AddForce(Vector2.up * jumpForce);

        // Once the tap is released, canJump stays false for the rest of this jump, so pressing
        // again gives no more lift.
        if(!CustomTouchInput.Tap())
        {
            canJump = false;

            player.PlayAnimation(player.midairAnim);
        }
    }

    public void update(Player player)
    {
        // Caps height at maxY, ends the lift and halves velocity so the player doesn't press
        // against the cap.
        if(player.transform.localPosition.y > player.maxY)
        {
            player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.maxY, 0);
            canJump = false;
            player.rigidbody2D.velocity /= 2f;

            player.PlayAnimation(player.midairAnim);
        }

        jumpTime += Time.deltaTime;

        // Grounded is ignored for the first 0.3 s, so a frame that still reads the player as
        // grounded just after takeoff doesn't end the jump.
        if(jumpTime > 0.3f && player.Grounded)
            player.SetState(new PlayerState_walk(player));
    }

    public void ApplyDamage(Player player, IDamageable pHealth, int damage)
    {
        pHealth.ApplyDamage(damage);
    }

    public void PickUpStart(Player player)
    {
        player.SetState(new PlayerState_pickup(player));
    }
    public void PickUpEnd(Player player, Extra_Gears gear) { }
    public AudioClip GetBackgroundSound(Player player) { return player.runClip[(int)GameManager._currentStage]; }
}
