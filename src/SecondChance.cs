/*
 * Pickup that grants a second chance to the Player-tagged collider that touches it, plays a clip
 * at the world origin and starts its destroy animation.
 */
using UnityEngine;
 

public class SecondChance : MoveableObject
{

    public AudioClip secondChanceClip;
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Matches by tag, where Coin matches by layer.
        if (col.tag == "Player")
        {
            ((IPlayerStats)col.GetComponent(typeof(IPlayerStats))).AddSecondChance();
            AudioSource.PlayClipAtPoint(secondChanceClip, Vector3.zero);
            anim.SetBool("Destroy", true);
            collider2D.enabled = false;
        }
    }
}
