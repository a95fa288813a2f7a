/*
 * Runs the match as a coroutine loop over stages. Each pass clears enemies, fades in the stage
 * screen, raises game speed for a fixed stage time, then stops play, advances the stage and picks
 * a new rival country, until the stage reaches WON and the main menu loads. Speed and stage live
 * in static fields that other classes read, and speed changes are broadcast by event. The player's
 * last life stops the loop, and a second chance starts it again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
    public static float _gameSpeed = 1f;

    public delegate void OnGameSpeedChanged(float speedMultiplier);
    public static event OnGameSpeedChanged GameSpeedChanged;

    public delegate void OnStageChanged(Stage stage, Country country);
    public static event OnStageChanged StageChanged;

    /// <summary>
    /// Player states read this static directly to pick the running clip for the stage.
    /// </summary>
    public static Stage _currentStage;
    public FadeScreenController fadeController;

    private Country currentCountry;

    List<Country> countriesPlayed = new List<Country>();

    public float GameSpeed
    {
        get { return _gameSpeed; }
        set 
        { 
            _gameSpeed = value;

            if(GameSpeedChanged != null)
                GameSpeedChanged(_gameSpeed);
        }
    }

    public Stage CurrentStage
    {
        get { return _currentStage; }
        set
        { 
            _currentStage = value;
        }
    }

	void Start() 
    {
        GameSpeed = 1f;
        CurrentStage = Stage.FIRST_ROUND_1;

        Player_health.PlayerLivesChanged += onPlayerLivesChanged;
        SecondChanceWheel.SecondChanceGiven += onSecondChanceGiven;

        // The player's own country is recorded first, so it is never drawn as a rival.
        PlayerData data = FindObjectOfType<PlayerData>();
        if(data != null)
        {
            countriesPlayed.Add(data.PlayerCountry);
        }

        // Draws the first rival after a 0.1 s delay, which also fires StageChanged for the first
        // stage.
        Invoke("SetCurrentRivalCountry", 0.1f);

        StartCoroutine("StadiumControl");
    }

    void OnDestroy()
    {
        Player_health.PlayerLivesChanged -= onPlayerLivesChanged;
        SecondChanceWheel.SecondChanceGiven -= onSecondChanceGiven;
    }

    IEnumerator StadiumControl()
    {
        do
        {
            DestroyAllEnemies();

            fadeController.PlayFadeIn(CurrentStage);
            yield return new WaitForSeconds(1.5f);

            fadeController.PlayFadeOut();

            // Speed grows by a third per stage index: index 0 gives 1, and index 3 gives 2.
            GameSpeed = 1f + ((int)CurrentStage / 3f);

            yield return new WaitForSeconds(GameConstants.STAGE_TIME);

            GameSpeed = 0;

            // Moves to the next enum value, and the loop ends once that value equals WON.
            CurrentStage = CurrentStage + 1;
            SetCurrentRivalCountry();
        }
        while(CurrentStage != Stage.WON);

        fadeController.PlayFadeIn(Stage.WON);

        GameSpeed = 0;
        DestroyAllEnemies();

        yield return new WaitForSeconds(5f);

        Application.LoadLevel("MainMenu");
    }

    void DestroyAllEnemies()
    {
        //destroy all current enemies
        Enemy[] enemiesFound = FindObjectsOfType<Enemy>();
        for (int i = 0; i < enemiesFound.Length; i++)
        {
            Destroy(enemiesFound[i].gameObject);
        }
    }

    void SetCurrentRivalCountry()
    {
        // Redraws from the values below Country.ALL until it gets one not yet used, then records
        // it so later stages skip it too.
        do
        {
            currentCountry = (Country)Random.Range(0, (int)Country.ALL);
        }
        while(countriesPlayed.Contains(currentCountry));

        countriesPlayed.Add(currentCountry);

        if(StageChanged != null)
            StageChanged(_currentStage, currentCountry);
    }

    public void onPlayerLivesChanged(int lives)
    {
        if(lives > 0)
            return;

        GameSpeed = 0;

        // Stopping by name matches the name used to start it, so onSecondChanceGiven can restart
        // the loop.
        StopCoroutine("StadiumControl");
    }

    public void onSecondChanceGiven()
    {
        // The restart begins a fresh pass at the current stage, clearing enemies and fading in
        // again.
        StartCoroutine("StadiumControl");
    }
}
