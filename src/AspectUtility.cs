using UnityEngine;

/// <summary>
/// Where the main camera's viewport begins on the screen.
/// </summary>
public class AspectUtility
{
    /// <summary>
    /// Screen x in pixels where the main camera's viewport begins; 0 when it fills the screen.
    /// </summary>
    public static float xOffset
    {
        get { return Camera.main.rect.x * Screen.width; }
    }
}
