/*
 * Player state while running: it plays the run animation and sets a running background clip picked
 * by stage. A tap starts a jump, damage goes to health, and a pickup enters the pickup state.
 */
using UnityEngine;

public class PlayerState_walk : IPlayerState 
{
    public PlayerState_walk(Player player)
    {
        player.PlayAnimation(player.runAnim);
        // The stage's enum value indexes runClip, so the array needs a clip for each stage
        // reached.
        player.SetBackgroundSound(player.runClip[(int)GameManager._currentStage]);
    }

    public void checkInput(Player player)
    {
        if(CustomTouchInput.Tap())
            player.SetState(new PlayerState_jump(player));
    }

    public void update(Player player)
    {
       
    }

    public void ApplyDamage(Player player, IDamageable pHealth, int damage)
    {
        pHealth.ApplyDamage(damage);
    }

    public void PickUpStart(Player player)
    {
        player.SetState(new PlayerState_pickup(player));
    }

    public void PickUpEnd(Player player, Extra_Gears gear){ }
    public AudioClip GetBackgroundSound(Player player) { return player.runClip[(int)GameManager._currentStage]; }
}
