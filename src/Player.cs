using UnityEngine;

/// <summary>
/// Runs the current IPlayerState every frame and counts the meters run at the current game speed.
/// </summary>
public class Player : MonoBehaviour
{
    public string runAnim = "run";
    public string jumpAnim = "jump";
    public string midairAnim = "midair";
    public AudioClip jumpClip;
    /// <summary>
    /// One run loop per Stage value.
    /// </summary>
    public AudioClip[] runClip;
    public AudioClip scooterClip;
    public AudioClip spaceshipClip;
    public float maxY = 3f;
    /// <summary>
    /// Just under the feet; the player is grounded while the line down to it crosses the ground.
    /// </summary>
    public Transform groundCheck;

    // Meters run in a second at game speed 1.
    const float METERS_PER_SECOND = 10f;

    private IPlayerState state;
    private IDamageable health;
    private IPlayerStats stats;
    private Animator anim;

    public int SecondChanceItems
    {
        get { return stats.GetSecondChance(); }
    }

    public bool Grounded
    {
        get { return Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground")); }
    }

    void Start()
    {
        health = (IDamageable)GetComponent(typeof(IDamageable));
        stats = (IPlayerStats)GetComponent(typeof(IPlayerStats));
        anim = GetComponent<Animator>();
        rigidbody2D.gravityScale = GameConstants.PLAYER_GRAVITY;

        // Static events, so every handler added here is removed in OnDestroy.
        Player_health.PlayerLivesChanged += onPlayerLivesChanged;
        SecondChanceWheel.SecondChanceGiven += onSecondChanceGiven;
        GameManager.StageChanged += onStageChanged;

        health.RestartLives();
        SetState(new PlayerState_walk(this));
    }

    void OnDestroy()
    {
        Player_health.PlayerLivesChanged -= onPlayerLivesChanged;
        SecondChanceWheel.SecondChanceGiven -= onSecondChanceGiven;
        GameManager.StageChanged -= onStageChanged;
    }

    void Update()
    {
        state.checkInput(this);
        state.update(this);

        stats.Run(GameManager._gameSpeed * Time.deltaTime * METERS_PER_SECOND);
    }

    public void SetState(IPlayerState newState)
    {
        state = newState;
    }

    public void SetGear(Extra_Gears gear)
    {
        GetComponent<PlayerExtrasManager>().SetExtra(gear, (int)gear);
    }

    public void PlayAnimation(string animName)
    {
        anim.Play(animName);
    }

    public void PlaySound(AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, transform.position);
    }

    public void SetBackgroundSound(AudioClip clip)
    {
        audio.clip = clip;
        audio.loop = true;
        audio.Play();
    }

    /// <summary>
    /// The state decides: on foot a life is lost, on a vehicle the vehicle.
    /// </summary>
    public void ApplyDamage(int damage)
    {
        state.ApplyDamage(this, health, damage);
    }

    public void PickUpStart()
    {
        state.PickUpStart(this);
    }

    public void PickUpEnd(Extra_Gears gear)
    {
        state.PickUpEnd(this, gear);
        SetGear(gear);
    }

    public void onPlayerLivesChanged(int lives)
    {
        if (lives <= 0)
            SetState(new PlayerState_dead());
    }

    public void onSecondChanceGiven()
    {
        health.RestartLives();
        SetState(new PlayerState_walk(this));
    }

    public void onStageChanged(Stage stage, Country country)
    {
        SetBackgroundSound(state.GetBackgroundSound(this));
    }
}
