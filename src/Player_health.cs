/*
 * Tracks lives and a post-hit cooldown. Damage taken outside the cooldown lowers lives, never
 * below zero, and broadcasts the new count. If lives remain, it starts 2 s of invincibility and
 * raises PlayerHit, which drives the camera shake.
 */
using UnityEngine;

public class Player_health : MonoBehaviour, IDamageable
{
    private int Lives
    {
        get { return _lives; }
        set
        {
            _lives = value;

            if(PlayerLivesChanged != null)
                PlayerLivesChanged(_lives);
        }
    }

    private int _lives = 2;

    public delegate void OnLivesChanged(int lives);
    public static event OnLivesChanged PlayerLivesChanged;

    const float COOL_DOWN = 2;
    float startInvincibleTimer;
    float invincibleTime;

    public delegate void OnPlayerHit();
    public static event OnPlayerHit PlayerHit;

    public void ApplyDamage(int damage)
    {
        if(IsInvincible())
            return;

        // Clamps to between 0 and the current lives: 2 lives with 3 damage gives 0, and negative
        // damage cannot add lives.
        Lives = (int)Mathf.Clamp(_lives - damage, 0, _lives);

        // At zero no PlayerHit fires, and GameManager reacts to the lives event instead.
        if(_lives <= 0)
        { }
        else
        {
            SetInvincible(COOL_DOWN);

            if(PlayerHit != null)
                PlayerHit();
        }
    }

    public void RestartLives()
    {
        Lives = GameConstants.LIVES;
    }

    public int GetHealth()
    {
        return Lives;
    }

    public void SetInvincible(float seconds)
    {
        this.startInvincibleTimer = Time.time;
        this.invincibleTime = seconds;
    }

    public bool IsInvincible()
    {
        // Before any SetInvincible call both fields are 0, so this is false once game time has
        // started.
        return (startInvincibleTimer + invincibleTime > Time.time);
    }
}
