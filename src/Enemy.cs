/*
 * Hazard that deals its damage once to a Player-tagged object it touches, then destroys itself or,
 * if not destroyable, turns its collider off; it plays any audio on becoming visible.
 */
using UnityEngine;

public class Enemy : MoveableObject
{
	public int damage;
	public bool destroyable = true;
	
	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.gameObject.tag == "Player") {
			
			col.gameObject.GetComponent<Player>().ApplyDamage(damage);
				
			if(destroyable)
				Destroy (gameObject);
			collider2D.enabled = false;
		}
	}
	
	void OnBecameVisible ()
	{
		if(audio != null)
			audio.Play ();
	}
}
