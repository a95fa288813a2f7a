using UnityEngine;
using System.Collections;

/// <summary>
/// Persists across scenes and holds the chosen country and extras, then saves results when a game
/// ends.
/// </summary>
public class PlayerData : MonoBehaviour {
	
	/// <summary>
	/// Spain is used until a country is selected.
	/// </summary>
	private Country _playerCountry = Country.SPAIN;
	public Country PlayerCountry
	{
		get { return _playerCountry; }
	}
	
	private Extra_Captain _captainExtra;
	public Extra_Captain ExtraCaptain
	{
		get { return _captainExtra; }
	}
	
	private Extra_Hands _handsExtra;
	public Extra_Hands ExtraHands
	{
		get { return _handsExtra; }
	}
	
	private Extra_Heads _headsExtra;
	public Extra_Heads ExtraHeads
	{
		get { return _headsExtra; }
	}
	
	private Extra_Shoes _shoesExtra;
	public Extra_Shoes ExtraShoes
	{
		get { return _shoesExtra; }
	}
	
	void Start () {
		// Because this survives scene loads, the handlers below stay subscribed until it is
		// destroyed.
		DontDestroyOnLoad (gameObject);
		ChooseCountryController.SelectCountryChanged += onSelectCountryChanged;
		ExtraHandsItem.ExtraHandChanged += onExtraHandsChanged;
		ExtraShoesItem.ExtraShoesChanged += onExtraShoesChanged;
		ExtraHeadsItem.ExtraHeadChanged += onExtraHeadsChanged;
		ExtraCaptainItem.ExtraCaptainChanged += onExtraCaptainChanged;
		
		InGameGUI.GameFinished += onGameFinished;
	}
	
	void OnDestroy ()
	{
		ChooseCountryController.SelectCountryChanged -= onSelectCountryChanged;
		ExtraHandsItem.ExtraHandChanged -= onExtraHandsChanged;
		ExtraShoesItem.ExtraShoesChanged -= onExtraShoesChanged;
		ExtraHeadsItem.ExtraHeadChanged -= onExtraHeadsChanged;
		ExtraCaptainItem.ExtraCaptainChanged -= onExtraCaptainChanged;
		
		InGameGUI.GameFinished -= onGameFinished;
	}
	
	public void onSelectCountryChanged (Country country)
	{
		_playerCountry = country;
	}
	
	public void onExtraHandsChanged (Extra_Hands hand)
	{
		_handsExtra = hand;
	}
	
	public void onExtraShoesChanged (Extra_Shoes shoe)
	{
		_shoesExtra = shoe;
	}
	
	public void onExtraHeadsChanged (Extra_Heads head)
	{
		_headsExtra = head;
	}
	
	public void onExtraCaptainChanged (Extra_Captain captain)
	{
		_captainExtra = captain;
	}
	
	/// <summary>
	/// Meters are added to the country's running total, coins to the saved balance, and the single
	/// run is posted online.
	/// </summary>
	public void onGameFinished (int coins, int meters)
	{
		//Save LOCAL player data
		int metersForCountry = WCRUtils.StoreMetersForCountry (_playerCountry, meters);
		int totalCoins = WCRUtils.AddCoins (coins);
		Debug.Log ("Total coins: " + totalCoins + ", meters: " + metersForCountry + ", for country: " + _playerCountry);
		
		//Save ONLINE player data
		StartCoroutine (UploadCountryRuns(_playerCountry, meters));
		//Set the previous run to the last gameplay
		WCRUtils.SetPreviousRuns (meters);
	}
	
	/// <summary>
	/// Sends only this run's meters, not the local total, under the lowercase country name.
	/// </summary>
	public static IEnumerator UploadCountryRuns (Country country, int meters)
	{
		Debug.Log (country + " " + meters);
		WWWForm form = new WWWForm (); //here you create a new form connection
		form.AddField ("country", country.ToString ().ToLower ());
		form.AddField ("runs", meters);

		WWW www = new WWW(GameConstants.PHP_URL + "UpdateCountryRuns.php", form); //here we create a var called 'www' and we sync with our URL and the form 
		// Waits for the request without blocking the frame; failures are only logged and never
		// retried.
		yield return www; //we wait for the form to check the PHP file, so our game dont just hang
		if(www.error != null){ //if there is a error/null.. 
			Debug.Log ("Error! " + www.error);
		}else{
			Debug.Log(www.text); //if we dont get any error, log the server response
		}
	}
}
