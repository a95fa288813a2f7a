/*
 * Runs the main menu. On start it builds one chooser entry per country, shows the saved coins and
 * the previous run distance, fetches a banner message from the score server and listens for
 * Facebook login. The scores screen downloads per-country totals, lists them with the player's own
 * meters and fills the podium with the highest totals. Buying an extra takes two steps:
 * BuyExtraItem remembers the item and its cost, and ConfirmPurchase unlocks the item and deducts
 * the coins.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuGUI : MonoBehaviour
{

    public GameObject chooseTeamPrefab;
    public GameObject teamRunsPrefab;
    public UIGrid chooseCountryGrid;
    public UIGrid teamRunsGrid;
    public UILabel coinsLabel;
    public UILabel previousRunsLabel;
    public TeamRunsController[] runsPodiumControllers;
    public TweenPosition buyExtraPanel;
    public UISprite menuMessageFLag;
    public UILabel menuMessageLabel;
    public TweenPosition quitPanel;
    public TweenPosition postedToFBPanel;

    /// <summary>
    /// Holds the name and cost of the extra awaiting confirmation; it is null until BuyExtraItem
    /// first runs.
    /// </summary>
    private Tuple<string, int> currentExtra;

    void Start()
    {
        PopulateCountrySelectionList();
        LoadCoins();
        previousRunsLabel.text = WCRUtils.GetPreviousRuns().ToString() + "m";
        StartCoroutine(LoadMenuMessage());
        FacebookLogic.onFacebookLoggedIn += onFacebookLoggedIn;
    }

    void OnDestroy() {
        FacebookLogic.onFacebookLoggedIn -= onFacebookLoggedIn;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
            quitPanel.PlayForward();
    }

    private void LoadCoins()
    {
        coinsLabel.text = WCRUtils.GetCoins().ToString();
    }

    private IEnumerator LoadMenuMessage()
    {
        WWW www = new WWW(GameConstants.PHP_URL + "GetMenuMessage.php");
        yield return www;
        if (www.error != null)
            Debug.Log("Error! " + www.error);
        else
        {
            // The reply is split on '|'. The first part names a jersey sprite and the second is
            // the message, so "x|Hi" shows "Hi" with the sprite "x_Jersey".
            string[] message = www.text.Split('|');
            menuMessageLabel.text = message[1];
            menuMessageFLag.spriteName = message[0] + "_Jersey";
        }
    }

    private IEnumerator LoadRunsFromServer()
    {
        WWW www = new WWW(GameConstants.PHP_URL + "RetrieveCountryRuns.php");
        yield return www;
        if (www.error != null)
            Debug.Log("Error! " + www.error);
        else
           PopulateCountryRunsList(www.text.Split(';'));
    }

    private void PopulateCountryRunsList(string[] countryRuns)
    {
        List<Tuple<Country, int>> runsList = new List<Tuple<Country, int>>();
        // Country.ALL serves as the count of countries, so the reply needs at least that many
        // ';'-separated values.
        for (int i = 0; i < (int)Country.ALL; i++)
        {
            int textAsInt = 0;
            // An unparsable value leaves textAsInt at zero, because TryParse sets its output to
            // zero on failure.
            int.TryParse(countryRuns[i], out textAsInt);
            runsList.Add(new Tuple<Country, int>((Country)i, textAsInt));

            TeamRunsController runsController = NGUITools.AddChild(teamRunsGrid.gameObject, teamRunsPrefab).GetComponent<TeamRunsController>();
            runsController.SetTeamRuns((Country)i, textAsInt, WCRUtils.GetMetersForCountry((Country)i));
        }

        // Sorts in descending order of total: totals 5, 12 and 8 become 12, 8 and 5, so the first
        // podium slot gets the country with 12.
        runsList.Sort(delegate(Tuple<Country, int> x, Tuple<Country, int> y)
        {
            return y.Second.CompareTo(x.Second);
        });

        for (int i = 0; i < runsPodiumControllers.Length; i++)
            runsPodiumControllers[i].SetTeamRuns(runsList[i].First, runsList[i].Second, 0);

        teamRunsGrid.Reposition();
    }

    private void PopulateCountrySelectionList()
    {
        for (int i = 0; i < (int)Country.ALL; i++)
        {
            ChooseCountryController countryController = NGUITools.AddChild(chooseCountryGrid.gameObject, chooseTeamPrefab).GetComponent<ChooseCountryController>();
            countryController.InitCountryController((Country)i);
        }
        chooseCountryGrid.Reposition();
    }

    public void BuyExtraItem<T>(T extra, int cost)
    {
        buyExtraPanel.PlayForward();
        currentExtra = new Tuple<string, int>(extra.ToString(), cost);
    }

    public void ConfirmPurchase()
    {
        Debug.Log("purchased " + currentExtra.First + " " + currentExtra.Second);
        // The extra is unlocked by its ToString name, and the cost is removed by adding it as a
        // negative amount.
        WCRUtils.UnlockExtra<string>(currentExtra.First);
        WCRUtils.AddCoins(-currentExtra.Second);
        LoadCoins();
    }

    private IEnumerator PostToFacebook()
    {
        yield return StartCoroutine(FacebookLogic.getInstance().ShareScreenshot());
        postedToFBPanel.PlayForward();
    }

    public void OnPlayClicked()
    {
        Application.LoadLevel("demo");
    }

    public void OnScoresClicked()
    {
        // The old rows are destroyed first so that each visit does not stack a second list on the
        // grid.
        foreach (Transform child in teamRunsGrid.transform)
            Destroy(child.gameObject);
        StartCoroutine(LoadRunsFromServer());
    }

    public void OnFacebookClicked()
    {
        Application.OpenURL(GameConstants.FACEBOOK_PAGE);
    }

    public void OnTwitterClicked()
    {
        Application.OpenURL(GameConstants.TWITTER_PAGE);
    }

    public void OnWebsiteClicked()
    {
        Application.OpenURL(GameConstants.WEBSITE);
    }

    public void OnFacebookShareClicked()
    {
        StartCoroutine(PostToFacebook());
    }

    public void OnQuitClicked()
    {
        Application.Quit();
    }

    public void onFacebookLoggedIn(bool state)
    {
        if (state)
        {
            // After a successful login the screenshot is shared, without the confirmation panel
            // that PostToFacebook shows.
            StartCoroutine(FacebookLogic.getInstance().ShareScreenshot());
        }
    }
}
