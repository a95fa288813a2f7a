/*
 * Builds the objects of the three scenes in code and registers each builder under the name that
 * Engine.LoadScene uses. Small helpers make the pieces each builder needs: named objects, NGUI
 * labels, sprites and buttons, panels that slide in, grid entries, shop toggles, moving pickups
 * and worn extras. Objects meant to be copied are placed under an inactive Prefabs root. Callbacks
 * are wired with EventDelegate, so that a click reaching a collider's object runs the matching
 * game method. Names matter, because Host.Click finds objects by their name or their label text.
 */
using System;
using UnityEngine;

/// <summary>
/// The three scenes as the editor saves them: the objects, components and inspector values that
/// the scripts read. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The scene names here must match the ones passed to Engine.LoadScene, such as "Login" in
    /// Host.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Login", BuildLogin);
        Engine.RegisterScene("MainMenu", BuildMainMenu);
        Engine.RegisterScene("demo", BuildDemo);
    }

    static void BuildLogin()
    {
        // The splash fades from 1 to 0 over one second. TweenAlpha writes to the UISprite that
        // Sprite made on the same object, and it stays still until PlayForward is called.
        TweenAlpha splash = Sprite("Splash", null, "splash").gameObject.AddComponent<TweenAlpha>();
        splash.from = 1f;
        splash.to = 0;
        splash.duration = 1f;

        Login login = Make("Login", null, 0, 0).AddComponent<Login>();
        login.splashSprite = splash;
        Make("PlayerData", null, 0, 0).AddComponent<PlayerData>();

        // The button's name is what "click Facebook" matches. Its collider and UIButton route the
        // click to the Login method.
        Button("Facebook", null, login.OnFacebookLoginClicked);
        Button("Guest", null, login.OnGuestLoginClicked);
        Button("Quit", null, login.OnQuitClicked);
    }

    static void BuildMainMenu()
    {
        Transform prefabs = Prefabs();
        MainCamera();
        // The two corners at (-3, 2) and (3, -2) mark a 6 by 4 region for UIViewport.
        UIViewport viewport = Make("ViewportCamera", null, 0, 0).AddComponent<Camera>().gameObject.AddComponent<UIViewport>();
        viewport.topLeft = Make("TopLeft", null, -3f, 2f).transform;
        viewport.bottomRight = Make("BottomRight", null, 3f, -2f).transform;

        MenuGUI menu = Make("MenuGUI", null, 0, 0).AddComponent<MenuGUI>();

        // The country entry is a prefab. Its collider and UIButton make copies clickable, and its
        // toggle keeps group 0, which in this NGUI never switches other toggles off.
        GameObject country = Make("Country", prefabs, 0, 0);
        ChooseCountryController chooser = country.AddComponent<ChooseCountryController>();
        country.AddComponent<BoxCollider>();
        country.AddComponent<UIButton>();
        UIToggle countryToggle = country.AddComponent<UIToggle>();
        chooser.countryLabel = Label("Label", country.transform, "");
        chooser.backgroundShirt = Sprite("Jersey", country.transform, "");
        // Set on the prefab, so it reaches each copy's own controller through UIToggle.current.
        EventDelegate.Add(countryToggle.onChange, delegate
        {
            // A captured chooser would be the prefab's own controller, so the copy that changed is
            // looked up through current instead.
            ChooseCountryController selected = UIToggle.current.GetComponent<ChooseCountryController>();
            // Only a switch to on reports, and it reports the copy's own Country.
            if (UIToggle.current.value)
                selected.OnSelectedCountryChanged(selected.Country);
        });
        menu.chooseTeamPrefab = country;
        // The grid entry prefab gets an own-runs label, while the three podium entries below do
        // not.
        menu.teamRunsPrefab = TeamRuns("TeamRuns", prefabs, true).gameObject;
        menu.chooseCountryGrid = Make("CountryGrid", null, 0, 0).AddComponent<UIGrid>();
        menu.teamRunsGrid = Make("RunsGrid", null, 0, 0).AddComponent<UIGrid>();
        menu.runsPodiumControllers = new[] { TeamRuns("First", null, false), TeamRuns("Second", null, false), TeamRuns("Third", null, false) };

        menu.coinsLabel = Label("Coins", null, "0");
        menu.previousRunsLabel = Label("PreviousRun", null, "0m");
        menu.menuMessageFLag = Sprite("MessageFlag", null, "");
        menu.menuMessageLabel = Label("MessageLabel", null, "");
        // Each panel starts 1000 units below the screen and slides to the origin when played.
        menu.buyExtraPanel = Panel("BuyExtraPanel");
        menu.quitPanel = Panel("QuitPanel");
        menu.postedToFBPanel = Panel("PostedPanel");

        Button("Play", null, menu.OnPlayClicked);
        Button("Scores", null, menu.OnScoresClicked);
        Button("Facebook", null, menu.OnFacebookClicked);
        Button("Twitter", null, menu.OnTwitterClicked);
        Button("Website", null, menu.OnWebsiteClicked);
        Button("Share", null, menu.OnFacebookShareClicked);
        // Quit and Buy sit inside their panels, so they move with them.
        Button("Quit", menu.quitPanel.transform, menu.OnQuitClicked);
        Button("Buy", menu.buyExtraPanel.transform, menu.ConfirmPurchase);

        // The extras shop: one toggle group a kind, the first item free and the default.
        Transform shop = Make("Extras", null, 0, 0).transform;
        UIToggle first = null;
        // The cast to int of ALL counts the values before it, giving items 0 to ALL-1. Costs run
        // 0, 100, 200 and so on, so the first item is free.
        for (int i = 0; i < (int)Extra_Heads.ALL; i++)
        {
            // Each kind has its own group number from 1 to 4, so switching an item on switches off
            // only the other items of that kind.
            ExtraHeadsItem item = ExtraItem<ExtraHeadsItem>(((Extra_Heads)i).ToString(), shop, 1, i, ref first);
            item.head = (Extra_Heads)i;
            item.cost = i * 100;
            item.defaultToggle = first;
            // item is declared inside the loop body, so each handler keeps its own item. The value
            // check skips the handlers that run when another item switches this one off.
            EventDelegate.Add(item.GetComponent<UIToggle>().onChange, delegate { if (UIToggle.current.value) item.OnExtraHeadChanged(item.head); });
        }
        // The reset gives each kind its own first item as its default toggle.
        first = null;
        for (int i = 0; i < (int)Extra_Hands.ALL; i++)
        {
            ExtraHandsItem item = ExtraItem<ExtraHandsItem>(((Extra_Hands)i).ToString(), shop, 2, i, ref first);
            item.hand = (Extra_Hands)i;
            item.cost = i * 100;
            item.defaultToggle = first;
            EventDelegate.Add(item.GetComponent<UIToggle>().onChange, delegate { if (UIToggle.current.value) item.OnExtraHandsChanged(item.hand); });
        }
        first = null;
        for (int i = 0; i < (int)Extra_Shoes.ALL; i++)
        {
            ExtraShoesItem item = ExtraItem<ExtraShoesItem>(((Extra_Shoes)i).ToString(), shop, 3, i, ref first);
            item.shoe = (Extra_Shoes)i;
            item.cost = i * 100;
            item.defaultToggle = first;
            EventDelegate.Add(item.GetComponent<UIToggle>().onChange, delegate { if (UIToggle.current.value) item.OnExtraShoesChanged(item.shoe); });
        }
        first = null;
        for (int i = 0; i < (int)Extra_Captain.ALL; i++)
        {
            ExtraCaptainItem item = ExtraItem<ExtraCaptainItem>(((Extra_Captain)i).ToString(), shop, 4, i, ref first);
            item.captain = (Extra_Captain)i;
            item.cost = i * 100;
            item.defaultToggle = first;
            EventDelegate.Add(item.GetComponent<UIToggle>().onChange, delegate { if (UIToggle.current.value) item.OnExtraCaptainChanged(item.captain); });
        }
    }

    static void BuildDemo()
    {
        Transform prefabs = Prefabs();
        MainCamera().gameObject.AddComponent<CameraShake>();

        // The fade clips are empty, named clips that the Animation component on the same object
        // can play.
        FadeScreenController fade = Make("Fade", null, 0, 0).AddComponent<FadeScreenController>();
        fade.gameObject.AddComponent<Animation>();
        fade.levelLabel = Label("StageLabel", fade.transform, "");
        fade.fadeIn = new AnimationClip { name = "fade_in" };
        fade.fadeOut = new AnimationClip { name = "fade_out" };
        Make("GameManager", null, 0, 0).AddComponent<GameManager>().fadeController = fade;

        // The view is x -7.5 to 7.5, y -5 to 5; the ground's top is at -3.5 and stops short of EndOfWorld.
        GameObject ground = Make("Ground", null, 14f, -4f);
        // This is the layer that Player.Grounded linecasts against.
        ground.layer = LayerMask.NameToLayer("Ground");
        ground.AddComponent<BoxCollider2D>().size = new Vector2(50f, 1f);
        // Centred at x -12 and 1 wide, the trigger spans x -12.5 to -11.5, left of the view and
        // 0.5 short of the ground's left edge. At 30 tall it covers y -15 to 15.
        GameObject endOfWorld = Make("EndOfWorld", null, -12f, 0);
        endOfWorld.AddComponent<EndOfWorld>();
        BoxCollider2D endCollider = endOfWorld.AddComponent<BoxCollider2D>();
        endCollider.isTrigger = true;
        endCollider.size = new Vector2(1f, 30f);

        // The pickup effect prefab carries a sorting layer, Effects at order 10, and mesh and
        // particle renderers as children.
        OldRendererSortingLayer effect = Make("PickupEffect", prefabs, 0, 0).AddComponent<OldRendererSortingLayer>();
        effect.sortingLayerName = "Effects";
        effect.sortingOrder = 10;
        Make("Mesh", effect.transform, 0, 0).AddComponent<MeshRenderer>();
        Make("Particles", effect.transform, 0, 0).AddComponent<ParticleSystemRenderer>();

        // At x 9 the generator stands right of the view's edge at 7.5.
        LevelGenerator generator = Make("LevelGenerator", null, 9f, -3f).AddComponent<LevelGenerator>();
        Enemy low = Moving<Enemy>("LowEnemy", prefabs, -3f);
        low.damage = 1;
        BallRotate_Enemy ball = Moving<BallRotate_Enemy>("Ball", prefabs, 1.5f);
        ball.damage = 1;
        generator.lowEnemies = new[] { low.gameObject };
        generator.highEnemies = new[] { ball.gameObject };
        generator.letters = new GameObject[26];
        // Index 0 gives the coin "a" and 25 gives "z", and each is drawn with art of the same
        // name.
        for (int i = 0; i < 26; i++)
            generator.letters[i] = Moving<Coin>(((char)('a' + i)).ToString(), prefabs, -3f).gameObject;
        Trophy trophy = Moving<Trophy>("Trophy", prefabs, 0);
        trophy.pickupPrefab = effect.gameObject;
        trophy.pickupClip = Clip("pickup");
        SecondChance secondChance = Moving<SecondChance>("SecondChance", prefabs, 0);
        secondChance.secondChanceClip = Clip("second_chance");
        generator.specialItems = new[] { trophy.gameObject, secondChance.gameObject };

        ParalaxBuilder paralax = Make("Paralax", null, 0, 2f).AddComponent<ParalaxBuilder>();
        paralax.baseSprite = Art("paralax");
        // There is one backdrop per Country value before ALL, each named from the lowercase value
        // name plus "_paralax".
        paralax.paralaxObjects = new Sprite[(int)Country.ALL];
        for (int i = 0; i < paralax.paralaxObjects.Length; i++)
            paralax.paralaxObjects[i] = Art(((Country)i).ToString().ToLower() + "_paralax");
        paralax.gap = 0.1f;
        paralax.speed = 1f;
        paralax.sortingLayer = "Background";

        BuildPlayer();
        BuildInGameGUI();
    }

    static void BuildPlayer()
    {
        // The player starts at (-4, -3). Its ground check at a local -0.6 sits at world y -3.6, so
        // the line down to it crosses the ground's top at -3.5.
        GameObject go = Make("Player", null, -4f, -3f);
        go.tag = "Player";
        go.layer = LayerMask.NameToLayer("Player");
        Player player = go.AddComponent<Player>();
        go.AddComponent<Player_health>();
        go.AddComponent<Player_stats>();
        PlayerExtrasManager extras = go.AddComponent<PlayerExtrasManager>();
        // Gravity is left alone here, because Player.Start sets it from GameConstants.
        go.AddComponent<Rigidbody2D>().mass = 4f;
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();

        player.groundCheck = Make("GroundCheck", go.transform, 0, -0.6f).transform;
        player.maxY = 3f;
        player.jumpClip = Clip("jump");
        player.scooterClip = Clip("scooter");
        player.spaceshipClip = Clip("spaceship");
        // The array has one entry per Stage value up to WON, each named "run_" plus the lowercase
        // stage name.
        player.runClip = new AudioClip[(int)Stage.WON + 1];
        for (int i = 0; i < player.runClip.Length; i++)
            player.runClip[i] = Clip("run_" + ((Stage)i).ToString().ToLower());

        extras.jerseyMaterial = new Material { name = "jersey" };
        extras.jerseys = new Texture[(int)Country.ALL];
        for (int i = 0; i < extras.jerseys.Length; i++)
            extras.jerseys[i] = new Texture { name = ((Country)i).ToString().ToLower() + "_Jersey" };
        // Hands and shoes have two slots each, right and left or front and back, filled from the
        // same kind.
        extras.extraHeads = Worn(go.transform, "head", typeof(Extra_Heads));
        extras.extraHandsR = Worn(go.transform, "hand_r", typeof(Extra_Hands));
        extras.extraHandsL = Worn(go.transform, "hand_l", typeof(Extra_Hands));
        extras.extraCaptain = Worn(go.transform, "captain", typeof(Extra_Captain));
        extras.extraShoesF = Worn(go.transform, "shoe_f", typeof(Extra_Shoes));
        extras.extraShoesB = Worn(go.transform, "shoe_b", typeof(Extra_Shoes));
        extras.extraGears = Worn(go.transform, "gear", typeof(Extra_Gears));
    }

    static void BuildInGameGUI()
    {
        InGameGUI gui = Make("InGameGUI", null, 0, 0).AddComponent<InGameGUI>();
        gui.coinsLabel = Label("Coins", null, "0");
        gui.runLabel = Label("Run", null, "0 m");
        gui.yellowCardLive = Sprite("YellowCard", null, "yellow_card");
        // Both cards start hidden.
        gui.yellowCardLive.enabled = false;
        gui.redCardLive = Sprite("RedCard", null, "red_card");
        gui.redCardLive.enabled = false;
        gui.pausePanel = Panel("PausePanel");
        // Pause and Resume also slide the pause panel in and out.
        EventDelegate.Add(Button("Pause", null, gui.OnPauseClicked).GetComponent<UIButton>().onClick, gui.pausePanel.PlayForward);
        EventDelegate.Add(Button("Resume", gui.pausePanel.transform, gui.OnResumeClicked).GetComponent<UIButton>().onClick, gui.pausePanel.PlayReverse);
        Button("Quit", gui.pausePanel.transform, gui.OnQuitClicked);

        GameObject panel = Make("SecondChancePanel", null, 0, 0);
        gui.secondChancePanel = panel;
        SecondChanceWheel wheel = Make("Wheel", panel.transform, 0, 0).AddComponent<SecondChanceWheel>();
        wheel.secondChanceLabel = Label("SecondChances", panel.transform, "x0");
        // The prizes are listed in the wheel's order.
        wheel.prizes = new[] { Prizes.COINS_100, Prizes.COINS_500, Prizes.COINS_4X, Prizes.COINS_2X, Prizes.EXTRA_LIFE };
        wheel.endSpinClip = Clip("end_spin");
        wheel.continueButton = Button("Continue", panel.transform, gui.OnContinueClicked).GetComponent<UIButton>();
        // No gravity, and a drag that lets a spin settle in a few seconds.
        Rigidbody2D body = wheel.gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = 0;
        body.mass = 0.1f;
        body.angularDrag = 1.5f;
        wheel.gameObject.AddComponent<AudioSource>();
        // The panel is deactivated only after everything is attached and wired, so its scripts
        // wake only once it is activated.
        panel.SetActive(false);
    }

    /// <summary>
    /// With a null parent the object is a root, and its local position is also its world position.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    // Prefabs live under an inactive root: they never wake, and their copies do.
    static Transform Prefabs()
    {
        GameObject root = new GameObject("Prefabs");
        root.SetActive(false);
        return root.transform;
    }

    static Camera MainCamera()
    {
        Camera cam = Make("Main Camera", null, 0, 0).AddComponent<Camera>();
        // The tag is what Camera.main looks for, which AspectUtility reads.
        cam.gameObject.tag = "MainCamera";
        return cam;
    }

    static UILabel Label(string name, Transform parent, string text)
    {
        UILabel label = Make(name, parent, 0, 0).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static UISprite Sprite(string name, Transform parent, string spriteName)
    {
        UISprite sprite = Make(name, parent, 0, 0).AddComponent<UISprite>();
        sprite.spriteName = spriteName;
        return sprite;
    }

    static GameObject Button(string name, Transform parent, EventDelegate.Callback onClick)
    {
        GameObject go = Make(name, parent, 0, 0);
        // Host.Click searches colliders, so without this box the button could not be clicked.
        go.AddComponent<BoxCollider>();
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, onClick);
        return go;
    }

    // Waits below the screen until it slides in.
    static TweenPosition Panel(string name)
    {
        // Both the start position and from are -1000, so at factor 0 nothing jumps. PlayForward
        // then reaches the origin in 0.5 s of unscaled time.
        TweenPosition tween = Make(name, null, 0, -1000f).AddComponent<TweenPosition>();
        tween.from = new Vector3(0, -1000f, 0);
        tween.to = Vector3.zero;
        tween.duration = 0.5f;
        return tween;
    }

    static TeamRunsController TeamRuns(string name, Transform parent, bool ownRuns)
    {
        TeamRunsController runs = Make(name, parent, 0, 0).AddComponent<TeamRunsController>();
        runs.teamLabel = Label("Team", runs.transform, "");
        runs.totalRunsLabel = Label("Total", runs.transform, "");
        if (ownRuns)
            runs.ownRunsLabel = Label("Own", runs.transform, "");
        runs.flagSprite = Sprite("Flag", runs.transform, "");
        return runs;
    }

    static T ExtraItem<T>(string name, Transform parent, int group, int index, ref UIToggle first) where T : MonoBehaviour, new()
    {
        GameObject go = Make(name, parent, 0, 0);
        go.AddComponent<BoxCollider>();
        UIToggle toggle = go.AddComponent<UIToggle>();
        // Toggles that share a non-zero group switch each other off.
        toggle.group = group;
        // first becomes the kind's first toggle and stays that way for the rest of the loop.
        if (first == null)
            first = toggle;
        // The label's text equals the item's cost, so "click 0" clicks the free item of whichever
        // kind's collider is found first.
        Label(name + " cost", go.transform, (index * 100).ToString());
        return go.AddComponent<T>();
    }

    // A prefab that the world moves: a trigger, a body without gravity so it can be shown, art and a sound.
    static T Moving<T>(string name, Transform parent, float y) where T : MoveableObject, new()
    {
        GameObject go = Make(name, parent, 0, y);
        // The art is the lowercase name, so "LowEnemy" gets "lowenemy".
        go.AddComponent<SpriteRenderer>().sprite = Art(name.ToLower());
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        // A trigger keeps it from blocking the player, and zero gravity keeps it at the given y.
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<AudioSource>();
        go.AddComponent<Animator>();
        T moving = go.AddComponent<T>();
        moving.speed = 5f;
        return moving;
    }

    // One object for each value of the kind but ALL, shown while active.
    static GameObject[] Worn(Transform player, string slot, Type kind)
    {
        // Length minus one leaves out the last value. Enum.GetName(kind, i) treats i as a value,
        // so the slots line up only with values numbered from 0 upward.
        GameObject[] worn = new GameObject[Enum.GetValues(kind).Length - 1];
        for (int i = 0; i < worn.Length; i++)
        {
            worn[i] = Make(Enum.GetName(kind, i), player, 0, 0);
            // Each piece's art is the slot plus the lowercase value name, for example "hand_r_"
            // followed by that name.
            worn[i].AddComponent<SpriteRenderer>().sprite = Art(slot + "_" + Enum.GetName(kind, i).ToLower());
        }
        return worn;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Sprite Art(string name)
    {
        // Every sprite gets the same 4 by 2 bounds, centred on its object.
        return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(4f, 2f, 0)) };
    }
}
