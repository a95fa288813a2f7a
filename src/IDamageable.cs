/*
 * Health contract covering lives, taking damage and timed invincibility.
 */
using UnityEngine;

public interface IDamageable
{
	void RestartLives ();
	void ApplyDamage(int damage);
	int GetHealth ();
	void SetInvincible (float seconds);
	bool IsInvincible ();
}
