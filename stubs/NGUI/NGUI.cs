// Replacement for the NGUI widgets that the game uses: labels, sprites, buttons, toggles, grid, AddChild and tweens.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;

    public EventDelegate(Callback callback) { this.callback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
            d.callback();
    }
}

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled)
            EventDelegate.Execute(onClick);
    }
}

public class UIToggle : MonoBehaviour
{
    // The toggle whose onChange handlers are running.
    public static UIToggle current;
    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool mValue;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
                return;
            // Switching one on switches off the others of its group.
            if (value && group != 0)
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                    if (other != this && other.group == group)
                        other.value = false;
            mValue = value;
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    void OnClick()
    {
        if (enabled)
            value = true;
    }
}

// Lays the active children out in one column.
public class UIGrid : MonoBehaviour
{
    /// <summary>
    /// This is fixed and private here, and the grid is always one column. NGUI's UIGrid exposes
    /// cellWidth and cellHeight and can arrange horizontally.
    /// </summary>
    private float cellHeight = 50f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf)
                child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        go.name = prefab.name;
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.layer = parent.layer;
        return go;
    }
}

// Plays from 'from' to 'to' over duration, on time that ignores timeScale.
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    private float factor;
    private float direction = 1f;
    private bool playing;

    public void PlayForward() { Play(1f); }

    // Runs from where the tween stands back to from.
    public void PlayReverse() { Play(-1f); }

    void Play(float direction) { this.direction = direction; playing = true; }

    void Update()
    {
        if (!playing)
            return;
        factor = Mathf.Clamp(factor + direction * Time.unscaledDeltaTime / duration, 0, 1);
        Sample(factor);
        playing = direction > 0 ? factor < 1 : factor > 0;
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void Sample(float f) { GetComponent<UIWidget>().alpha = from + (to - from) * f; }
}
