using UnityEngine;

public static class CustomTouchInput
{
    static Vector2 swipeStartPos;

    /// <summary>
    /// Returns the vertical distance only when it outweighs the horizontal one; otherwise returns
    /// 0.
    /// </summary>
    public static float VerticalSwipeGesture()
    {
        Vector2 swipeVector = GetSwipeVector();
        if (swipeVector == Vector2.zero)
            return 0;
        if (Mathf.Abs(swipeVector.y) > Mathf.Abs(swipeVector.x))
            return swipeVector.y;
        return 0;
    }

    public static float HorizontalSwipeGesture()
    {
        Vector2 swipeVector = GetSwipeVector();
        if (swipeVector == Vector2.zero)
            return 0;
        if (Mathf.Abs(swipeVector.x) > Mathf.Abs(swipeVector.y))
            return swipeVector.x;
        return 0;
    }

    /// <summary>
    /// Must be called every frame, because the start position is recorded only on the frame of the
    /// press.
    /// </summary>
    public static Vector2 GetSwipeVector()
    {
        if (Input.GetMouseButtonDown(0))
        {
            swipeStartPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }

        if (Input.GetMouseButtonUp(0))
        {
            float swipeDeltaY = Input.mousePosition.y - swipeStartPos.y;
            float swipeDeltaX = Input.mousePosition.x - swipeStartPos.x;
            // A release less than 20 pixels from the press counts as a tap, not a swipe.
            if (Vector2.Distance(Input.mousePosition, swipeStartPos) < 20)
                return Vector2.zero;
            else
                return new Vector2(swipeDeltaX, swipeDeltaY);
        }
        //nothing made the above condition true, therefore no swipe has occured
        return Vector2.zero;
    }

    //returns true if the player has tapped the input, use the method inside the update loop for continuous checks
    public static bool Tap()
    {
        // Counts touches only, so mouse clicks never register here.
        return Input.touches.Length >= 1;
    }
}
