/*
 * Drives the in-game HUD. It listens to static player, coin, distance and second-chance events to
 * update the labels and card icons. When lives reach zero it reports the run's coins and meters
 * through GameFinished and opens the second-chance panel two seconds later. Pause and resume work
 * by setting Time.timeScale.
 */
using UnityEngine;

public class InGameGUI : MonoBehaviour
{

    public delegate void onGameFinished(int coins, int meters);
    public static event onGameFinished GameFinished;
    public GameObject secondChancePanel;
    public TweenPosition pausePanel;
    public UILabel coinsLabel;
    public UILabel runLabel;
    public UISprite redCardLive;
    public UISprite yellowCardLive;

	
    void Start()
    {
        // Static events outlive this object, so every handler added here is removed in OnDestroy.
        // A newly built delegate for the same method compares equal to the one added, so it
        // removes it.
        Player_health.PlayerLivesChanged += new Player_health.OnLivesChanged(onPlayerLivesChanged);
        Player_stats.CoinsAdded += new Player_stats.onCoinsAdded(onCoinsAdded);
        Player_stats.DistanceChanged += new Player_stats.onDistanceChanged(onDistanceChanged);
        SecondChanceWheel.SecondChanceGiven += new SecondChanceWheel.OnSecondChanceGiven(onSecondChanceGiven);
    }

    void OnDestroy()
    {
        Player_health.PlayerLivesChanged -= new Player_health.OnLivesChanged(onPlayerLivesChanged);
        Player_stats.CoinsAdded -= new Player_stats.onCoinsAdded(onCoinsAdded);
        Player_stats.DistanceChanged -= new Player_stats.onDistanceChanged(onDistanceChanged);
        SecondChanceWheel.SecondChanceGiven -= new SecondChanceWheel.OnSecondChanceGiven(onSecondChanceGiven);
    }

    void Update()
    {
        // GetKey is true on every frame the key is held, so the pause call repeats until the key
        // is released.
        if (Input.GetKey(KeyCode.Escape))
            ShowPauseMenu();
    }

    private void ActivateSecondChancePanel()
    {
        if (secondChancePanel != null)
            secondChancePanel.SetActive(true);
    }

    private void ShowPauseMenu()
    {
        OnPauseClicked();
        pausePanel.PlayForward();
    }

    public void onPlayerLivesChanged(int lives)
    {
        yellowCardLive.enabled = lives <= 1;
        redCardLive.enabled = lives == 0;
        if (lives == 0)
        {
            if (GameFinished != null)
                GameFinished(int.Parse(coinsLabel.text), int.Parse(runLabel.text.Replace('m',' ').Trim()));
            Invoke("ActivateSecondChancePanel", 2f);
        }
    }

    public void onDistanceChanged(int meters)
    {
        runLabel.text = meters + " m"; 
    }

    public void onCoinsAdded(int coins)
    {
        coinsLabel.text = coins.ToString();
    }

    public void onSecondChanceGiven()
    {
        secondChancePanel.SetActive(false);
    }

    public void OnContinueClicked()
    {
        Application.LoadLevel("MainMenu");
    }

    public void OnPauseClicked()
    {
        Time.timeScale = 0;
    }

    public void OnResumeClicked()
    {
        Time.timeScale = 1;
    }

    public void OnQuitClicked()
    {
        // Time scale persists across scene loads, so it is reset to 1 before leaving a paused
        // game.
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }

}
