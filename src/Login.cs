/*
 * Splash screen: keeps the device awake, plays the splash alpha tween after two seconds and then
 * loads MainMenu, unless a Facebook or guest login loads it first. A Facebook login finishes
 * through FacebookLogic's static event, whose handler stores the player name before loading.
 */
using UnityEngine;
using System.Collections;

public class Login : MonoBehaviour {
	public TweenAlpha splashSprite;
	private string _playerName;
	
	public string PlayerName
	{
		get { return _playerName; }
	}
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep ;
		FacebookLogic.onFacebookLoggedIn += onFacebookLoggedIn;
		
		StartCoroutine (FadeAndLoad());
	}
	
	void OnDestroy ()
	{
		FacebookLogic.onFacebookLoggedIn -= onFacebookLoggedIn;
	}
	
	IEnumerator FadeAndLoad()
	{
		yield return new WaitForSeconds (2f);
		splashSprite.PlayForward ();
		yield return new WaitForSeconds (splashSprite.duration);
		Application.LoadLevel ("MainMenu");
	}
	
	public void onFacebookLoggedIn (bool isLoggedIn)
	{
		if (isLoggedIn) {
			LoadLevel (FacebookLogic.getInstance ().PlayerName);
		}
	}
	
	void LoadLevel (string pName)
	{
		_playerName = pName;
		Application.LoadLevel ("MainMenu");
	}
	
	public void OnFacebookLoginClicked ()
	{
		FacebookLogic.getInstance ().FBLogin ();
	}
	
	public void OnGuestLoginClicked ()
	{
		// Guest names end in a number from 1 to 99, as the int Range excludes 100.
		LoadLevel ("guest"+Random.Range(1, 100));
	}

	public void OnQuitClicked ()
	{
		Application.Quit ();
	}
}
