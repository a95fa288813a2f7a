/*
 * Per-state player behaviour: each method receives the Player so one state object can drive input,
 * per-frame update, damage, item pickup and background music.
 */
using UnityEngine;

public interface IPlayerState {

	//PLAYER INPUT
	void checkInput (Player player);
	
	void update (Player player);
	void ApplyDamage (Player player, IDamageable pHealth, int damage);
	
	//PICK UP ITEMS
	void PickUpStart (Player player);
	void PickUpEnd(Player player, Extra_Gears gear);
	
	//EXTRA
	AudioClip GetBackgroundSound(Player player);
}
