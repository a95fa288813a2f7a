using UnityEngine;
using System.Collections;
using Facebook;

/// <summary>
/// Facebook login and screenshot sharing; one instance that survives scene loads.
/// </summary>
public class FacebookLogic : MonoBehaviour
{
    public delegate void OnFacebookLoggedIn(bool isLoggedIn);
    public static event OnFacebookLoggedIn onFacebookLoggedIn;

    private static FacebookLogic instance;

    private string _playerName;
    public string PlayerName
    {
        get { return _playerName; }
    }

    public static FacebookLogic getInstance()
    {
        if (instance == null)
        {
            GameObject go = new GameObject("FacebookLogic");
            instance = go.AddComponent<FacebookLogic>();
            DontDestroyOnLoad(go);
        }
        return instance;
    }

    public void FBLogin()
    {
        FB.Login(onLoginAnswered);
    }

    void onLoginAnswered(string error)
    {
        if (error == null)
            _playerName = FB.UserName;
        else
            Debug.Log("Facebook login failed: " + error);

        if (onFacebookLoggedIn != null)
            onFacebookLoggedIn(error == null);
    }

    /// <summary>
    /// Logs in first when needed and ends; listeners of onFacebookLoggedIn share after the login.
    /// </summary>
    public IEnumerator ShareScreenshot()
    {
        if (!FB.IsLoggedIn)
        {
            FBLogin();
            yield break;
        }

        // The frame has to be drawn before the screen is read.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = new Texture2D(Screen.width, Screen.height);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        bool answered = false;
        FB.PostPhoto(screenshot.EncodeToPNG(), delegate(string error)
        {
            if (error != null)
                Debug.Log("Facebook post failed: " + error);
            answered = true;
        });

        while (!answered)
            yield return null;
    }
}
