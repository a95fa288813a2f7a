/*
 * Player state after death: it ignores input, damage and pickups, supplies no background sound,
 * and stops any playing audio on each update.
 */
using UnityEngine;

public class PlayerState_dead : IPlayerState 
{
    public void checkInput(Player player)
    {
        
    }

    public void update(Player player)
    {
        if(player.audio.isPlaying)
            player.audio.Stop();
    }

    public void ApplyDamage(Player player, IDamageable pHealth, int damage)
    { }

    public void PickUpStart(Player player) { }
    public void PickUpEnd(Player player, Extra_Gears gear) { }
    public AudioClip GetBackgroundSound(Player player) { return null; }
}
