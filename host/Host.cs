/*
 * Reads text commands from standard input and turns each one into simulated frames and input for
 * the game, until input ends or the game asks to quit. The constructor prepares the engine and
 * loads Login, and Main then hands each line to Run. Run maps a command onto Engine's touch, mouse
 * and key state and advances time through Frame and Wait. Click and Show search the live objects
 * to send a click or to print what is on screen.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Does Unity's part: loads the scenes, runs the frames and feeds the typed input to the game.
/// </summary>
public class Host
{
    /// <summary>
    /// Seconds that each Engine.Step advances, so "wait 1" runs 50 frames.
    /// </summary>
    public const float FRAME_TIME = 0.02f;

    public Host()
    {
        // An unset or empty SCORES_URL leaves GameConstants.PHP_URL as it was.
        string scoresUrl = Environment.GetEnvironmentVariable("SCORES_URL");
        if (!string.IsNullOrEmpty(scoresUrl))
            GameConstants.PHP_URL = scoresUrl;

        // The scenes are registered before the first load, and Login is one of the names
        // registered.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Login");
    }

    public static void Main()
    {
        Host host = new Host();
        string line;
        // The loop ends at end of input, or after a command that led to a quit request.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
            host.Run(line);
    }

    /// <summary>
    /// One typed command; see the README.
    /// </summary>
    public void Run(string line)
    {
        // The line splits only at its first space, so "click Play now" gives the command "click"
        // and the argument "Play now".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Wait(Number(arg));
                break;
            case "tap":
                // The touch is held for the given seconds and released once they have run.
                Engine.touchHeld = true;
                Wait(Number(arg));
                Engine.touchHeld = false;
                break;
            case "swipe":
                // Fewer than two numbers throws here or in Number below.
                string[] d = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Integer division: a width of 1025 gives a centre x of 512.
                Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
                // Press at the centre for one frame, then release at the centre moved by (DX, DY)
                // for another.
                Engine.SetMouse(true, centre);
                Frame();
                Engine.SetMouse(false, centre + new Vector3(Number(d[0]), Number(d[1]), 0));
                Frame();
                break;
            case "key":
                // The argument is ignored, so any "key" command presses Escape for one frame and
                // then releases it.
                Engine.SetKey(KeyCode.Escape, true);
                Frame();
                Engine.SetKey(KeyCode.Escape, false);
                break;
            case "click":
                // NGUI reads the click during a frame, after the new objects have started.
                Frame();
                Click(arg);
                Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                break;
            case "":
                break;
            default:
                Console.WriteLine("Commands: wait SECONDS, tap SECONDS, swipe DX DY, key escape, click TEXT, show, quit");
                break;
        }
        // The message prints after the command that led to the quit request, and Main's loop then
        // stops.
        if (Engine.quitRequested)
            Console.WriteLine("Application quit");
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same way in every locale. Text that is not a
        // number throws FormatException.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    // After a scene load one more frame runs, so that what the user sees next has started.
    static void Frame()
    {
        // The scene name is compared before and after the step to detect a load within it.
        string scene = Engine.sceneName;
        Engine.Step(FRAME_TIME);
        if (Engine.sceneName != scene)
            Engine.Step(FRAME_TIME);
    }

    static void Wait(float seconds)
    {
        // The count rounds up, so 0.05 s gives 2.5 and then 3 frames, and 0 gives none. The loop
        // stops early once a quit is requested.
        for (int i = 0; i < Mathf.CeilToInt(seconds / FRAME_TIME) && !Engine.quitRequested; i++)
            Frame();
    }

    /// <summary>
    /// NGUI's camera part: OnClick to the active object named TEXT or labelled TEXT, if its collider is enabled.
    /// </summary>
    static void Click(string text)
    {
        // The first match found wins. If two objects share a name or a label text, the one reached
        // first gets the click.
        foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
        {
            UILabel label = c.GetComponentInChildren<UILabel>();
            if (c.enabled && (c.gameObject.name == text || (label != null && label.text == text)))
            {
                // SendMessage reaches every component on that object that has OnClick, such as
                // both UIButton and UIToggle.
                c.gameObject.SendMessage("OnClick");
                return;
            }
        }
        Console.WriteLine("Nothing to click: " + text);
    }

    static string Alpha(UIWidget widget)
    {
        // Only alpha below 1 is printed, to at most two decimals: 0.333 gives " (alpha 0.33)".
        return widget.alpha < 1 ? " (alpha " + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")" : "";
    }

    static void Show()
    {
        // The output lists labels, enabled sprites, toggles that are on, rigidbodies and tweens,
        // each group in the order FindObjectsOfType returns it.
        Console.WriteLine("scene " + Engine.sceneName + ", time scale " + Time.timeScale);
        foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
            Console.WriteLine("label " + label.gameObject.name + ": " + label.text + Alpha(label));
        foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
            if (sprite.enabled)
                Console.WriteLine("sprite " + sprite.gameObject.name + ": " + sprite.spriteName + Alpha(sprite));
        foreach (UIToggle toggle in UnityEngine.Object.FindObjectsOfType<UIToggle>())
            if (toggle.value)
                Console.WriteLine("toggle " + toggle.gameObject.name + " " + toggle.GetComponentInChildren<UILabel>().text + ": on");
        foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
            if (sprite.enabled && sprite.sprite != null)
                Console.WriteLine("sprite " + sprite.gameObject.name + ": " + sprite.sprite.name);
        foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
            Console.WriteLine("body " + body.gameObject.name + " at " + body.transform.position + ", angle " + body.transform.localEulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture));
        foreach (UITweener tween in UnityEngine.Object.FindObjectsOfType<UITweener>())
            Console.WriteLine("tween " + tween.gameObject.name + " at " + tween.transform.localPosition);
    }
}
