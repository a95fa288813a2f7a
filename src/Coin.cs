/*
 * Pickup worth one coin: when a Player-layer collider enters the trigger, the player gains a coin,
 * then the destroy animation and sound start.
 */
using UnityEngine;
 

[RequireComponent(typeof(Collider2D))]
public class Coin : MoveableObject
{
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            ((IPlayerStats)col.GetComponent(typeof(IPlayerStats))).AddCoins(1);
            anim.SetBool("Destroy", true);
            // Turning off the trigger stops repeat awards while the animation plays.
            collider2D.enabled = false;
            audio.Play();
        }
    }
}
