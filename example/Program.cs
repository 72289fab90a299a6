// The start: the host's part that Unity plays for the game. It builds the four scenes with the
// objects, names, tags, references and prefabs that the scripts look up, as Unity's scene files
// would, loads the logo scene, then runs frames from commands typed one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// All state lives in static fields here and in Engine, so one game runs per process; Start must
/// run before Do, and a second Start begins anew.
/// </summary>
public static class Program
{
    // Buttons stand apart, each at its own place, so that a tap at one hits only it.
    static float nextButtonX;

    /// <summary>
    /// Keeps preferences in a file beside the executable, so they survive between runs, then feeds
    /// standard input to Do line by line.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args, Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"));
        string line;
        // Stops at the end of input or as soon as Do reports that the game has quit.
        while ((line = Console.ReadLine()) != null && Do(line)) { }
    }

    // FIELD=VALUE arguments set the public fields of GlobalSettingsAndVariables, as Unity's inspector does.
    public static void Start(string[] args, string prefsPath)
    {
        // Reset comes first: it empties the scene, resource, object and timer tables and reopens
        // the preferences, so nothing from an earlier Start remains.
        Engine.Reset(prefsPath);
        // Button adds 2 before placing, so the first button after each start sits at x = 22, the
        // next at 24, and the count runs on across every scene built afterwards.
        nextButtonX = 20;
        // The lambda keeps args, so the FIELD=VALUE settings are applied again whenever the logo
        // scene is built.
        Engine.scenes["acc_logoScene"] = () => BuildLogoScene(args);
        Engine.scenes["acc_mainMenuScene"] = BuildMainMenuScene;
        Engine.scenes["acc_mainGameScene"] = BuildMainGameScene;
        Engine.scenes["acc_mainGameScene2Player"] = BuildMainGame2PlayerScene;
        // Obj puts a new object into the scene and Prefab takes it out again, so this template is
        // never woken or updated and serves only as a resource to copy.
        Engine.resources["Particles_PlayerDies"] = Engine.Prefab(Particles("Particles_PlayerDies"));
        // With playOnAwake set, each copy of this object plays its half-second clip when it wakes.
        var scoreSound = Obj("ScoreSoundPrefab");
        scoreSound.AddComponent(new AudioSource { clip = new AudioClip { length = 0.5f }, playOnAwake = true });
        scoreSound.AddComponent(new AudioDestroy());
        Engine.resources["ScoreSoundPrefab"] = Engine.Prefab(scoreSound);
        // LoadScene runs the builder and only then wakes the new root objects, so Awake already
        // sees the whole scene.
        Engine.LoadScene("acc_logoScene");
    }

    // Runs one command; false once the game has quit.
    public static bool Do(string command)
    {
        // RemoveEmptyEntries lets words be split by any number of spaces; a blank line leaves no
        // words, and the null case runs no frame.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null:
                    return true;
                // Seconds become frames by rounding seconds / Time.deltaTime: with a deltaTime of
                // 0.02, wait 1 runs 50 frames and wait 0.5 runs 25. The loop ends early once the
                // game quits, and the return skips the single frame below.
                case "wait":
                    for (int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime); frames > 0 && !Engine.quit; frames--)
                        Engine.Frame();
                    return !Engine.quit;
                case "tap":
                    // Without a name the pointer goes to (-1000, -1000), away from every button,
                    // so the tap lands on nothing; either way button 0 is down for the one frame
                    // that follows.
                    Input.mousePosition = words.Length > 1 ? Named(words[1]).transform.position : new Vector3(-1000, -1000, 0);
                    Input.buttonsDown.Add(0);
                    break;
                case "touch":
                    // Each named object becomes a touch beginning at its position; a name not
                    // found throws before any touch is added, and with no names places[0] throws
                    // ArgumentOutOfRangeException, an ArgumentException, so the command is
                    // reported as not done.
                    var places = words.Skip(1).Select(name => Named(name).transform.position).ToList();
                    Input.touches.AddRange(places.Select(p => new Touch { position = new Vector2(p.x, p.y), phase = TouchPhase.Began }));
                    // Unity simulates the mouse with the first touch.
                    Input.mousePosition = places[0];
                    Input.buttonsDown.Add(0);
                    break;
                case "key":
                    // Enum.Parse is case-sensitive: an unknown key name throws ArgumentException
                    // and a missing one IndexOutOfRangeException, both reported below.
                    Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "hit":
                    // Contact sends the enter messages straight away; the frame after the switch
                    // then runs as for any other input.
                    Engine.Contact(Named(words[1]), Named(words[2]));
                    break;
                case "show":
                    // Lists active objects in scene order, a TextMesh's text after its name with
                    // line breaks turned to spaces so each object takes one line; no frame passes.
                    foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
                        Console.WriteLine(g.name + (g.GetComponent<TextMesh>() is TextMesh text ? ": " + text.text.Replace('\n', ' ') : ""));
                    return true;
                default:
                    Console.WriteLine("unknown command: " + command);
                    return true;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            // Only these bad-input errors are reported and skipped, with no frame run; any other
            // exception leaves Do.
            Console.WriteLine("not done: " + command + ": " + e.Message);
            return true;
        }
        // Each command that breaks out of the switch runs exactly one frame, so the input it set
        // is seen by one Update and then cleared by Frame.
        Engine.Frame();
        return !Engine.quit;
    }

    static GameObject Named(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void BuildLogoScene(string[] args)
    {
        MainCamera();
        Obj("LogoScene").AddComponent(new LogoScene());
        var settings = Obj("GlobalSettingsAndVariables").AddComponent(new GlobalSettingsAndVariables());
        // Every string setting first gets a value built from its own field name, in link form for
        // the moreGamesPage and rateGameLink fields, so none is left null; arguments may then
        // override any field.
        foreach (var field in typeof(GlobalSettingsAndVariables).GetFields().Where(f => f.FieldType == typeof(string)))
            field.SetValue(settings, (field.Name.StartsWith("moreGamesPage") || field.Name.StartsWith("rateGameLink") ? "https://example.com/" : "example-") + field.Name);
        // Split with a count of 2 keeps any further '=' in the value. An argument without '=' or
        // naming no field throws; on the first build, which runs inside Start rather than Do, that
        // ends the program before any command.
        foreach (var pair in args.Select(arg => arg.Split('=', 2)))
        {
            var field = typeof(GlobalSettingsAndVariables).GetField(pair[0]) ?? throw new ArgumentException("no setting " + pair[0]);
            // Enums parse by member name, the rest through Convert with the invariant culture, so
            // a value such as 0.5 reads the same under every locale; a value that does not convert
            // throws.
            field.SetValue(settings, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, pair[1]) : Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }
        var admob = Obj("AdmobPersistentObject");
        // debugText is a child of the AdmobPersistentObject object, so it is kept with it when
        // that object survives scene loads.
        Persistent(admob, new AdmobPersistentObject { debugText = Text("debugText", admob) });
        Persistent(Obj("ChartboostPersistentObject"), new ChartboostPersistentObject());
        Persistent(Obj("IAPPersistentObject"), new IAPPersistentObject());
    }

    /// <summary>
    /// Popups start inactive, so Find and taps miss them until a script shows them; MainMenu is
    /// added last so its fields point at objects already built, and IAPPersistentObject finds this
    /// object by the name MainMenu.
    /// </summary>
    static void BuildMainMenuScene()
    {
        MainCamera();
        var exitGameButton = Button("exitGameButton");
        Button("1Player");
        Button("2Player");
        Button("removeAdsButton");
        Button("restorePurchasesButton");
        var inProgressPopup = Obj("inProgressPopup");
        inProgressPopup.SetActive(false);
        // Built as a button, so once shown the popup itself carries a collider and can be tapped.
        var purchaseSuccessfulPopup = Button("purchaseSuccessfulPopup");
        purchaseSuccessfulPopup.SetActive(false);
        Obj("MainMenu").AddComponent(new MainMenu { exitGameButton = exitGameButton, inProgressPopup = inProgressPopup, purchaseSuccessfulPopup = purchaseSuccessfulPopup });
    }

    /// <summary>
    /// The spanner with its score trigger and pipe, and the kill-points text, are built in the
    /// scene and then made prefabs, so only their spawned copies ever run.
    /// </summary>
    static void BuildMainGameScene()
    {
        MainCamera();
        var sounds = SoundsObject();
        var postGamePopUp = Obj("PostGamePopUp");
        var rateGameButton = PostGameButtons(postGamePopUp);
        Button("galaxyClash2Promo", postGamePopUp);
        Obj("MainGame", Obj("GeneralScripts")).AddComponent(new MainGame
        {
            scoreInGame3DText = Text("scoreInGame3DText"),
            PostGamePopUp = postGamePopUp,
            deaths3DText = Text("deaths3DText", postGamePopUp),
            bestScoreGUI3DText = Text("bestScoreGUI3DText", postGamePopUp),
            rateGameButton = rateGameButton,
        });
        // This dragon's collider is not a trigger, so a contact with Ground or Pipe sends
        // collision messages, while the trigger collider of ScoreTrigger still makes it a trigger
        // contact.
        Dragon("Dragon", -2, false).AddComponent(new DragonScript_single { sounds = sounds, force = 500 });
        Enemy("Ground", null);
        var spanner = Obj("Spanner");
        // AddComponent returns the collider, so .gameObject leads back to ScoreTrigger for its
        // script.
        Obj("ScoreTrigger", spanner).AddComponent(new Collider2D { isTrigger = true }).gameObject.AddComponent(new ScoreScript());
        Enemy("Pipe", spanner);
        // Prefab is called after Pipe and ScoreTrigger are attached, so all three leave the scene
        // together.
        Obj("ReadyPopup").AddComponent(new ReadyPopupScript { spannerGameObject = Engine.Prefab(spanner) });
        Clouds();
        var killPoints = Obj("text_dangerObjectKillPoints");
        killPoints.AddComponent(new TextMesh { text = "+1" });
        // DangerObject is built as a button so it carries a 3D collider like the other tappable
        // objects.
        Button("DangerObject").AddComponent(new DangerObject
        {
            Particles_dangerObjectDie = Engine.Prefab(Particles("Particles_dangerObjectDie")),
            text_dangerObjectKillPoints = Engine.Prefab(killPoints),
        });
        Button("Sword");
    }

    /// <summary>
    /// The two tap boxes are 3D colliders sized 10 by 20 and placed 10 apart at x = -5 and x = 5,
    /// one per side of the field.
    /// </summary>
    static void BuildMainGame2PlayerScene()
    {
        MainCamera();
        var sounds = SoundsObject();
        var tapDetectionBoxes = Obj("TapDetectionBoxes");
        Obj("player1TapDetectionBox", tapDetectionBoxes, -5).AddComponent(new Collider { size = new Vector3(10, 20, 1) });
        Obj("player2TapDetectionBox", tapDetectionBoxes, 5).AddComponent(new Collider { size = new Vector3(10, 20, 1) });
        var postGamePopUp = Obj("PostGamePopUp");
        var rateGameButton = PostGameButtons(postGamePopUp);
        var spanner = Obj("Spanner");
        Enemy("Pipe", spanner);
        var preGamePopUp = Obj("PreGamePopUp");
        // In this scene PreGamePopUp carries the ReadyPopupScript that holds the spanner prefab.
        preGamePopUp.AddComponent(new ReadyPopupScript { spannerGameObject = Engine.Prefab(spanner) });
        Obj("MainGame2Player").AddComponent(new MainGame2Player
        {
            Player1Wins3DText = Text("Player1Wins3DText"),
            Player2Wins3DText = Text("Player2Wins3DText"),
            Player1winsPopup = Obj("Player1winsPopup"),
            Player2winsPopup = Obj("Player2winsPopup"),
            PreGamePopUp = preGamePopUp,
            PostGamePopUp = postGamePopUp,
            sounds = sounds,
            rateGameButton = rateGameButton,
        });
        // Both dragons get trigger colliders, so any contact with them sends OnTriggerEnter2D and
        // never collision messages.
        Dragon("Dragon1", -5, true).AddComponent(new DragonScript_double_01 { sounds = sounds, force = 500 });
        Dragon("Dragon2", 5, true).AddComponent(new DragonScript_double_02 { sounds = sounds, force = 500 });
        Enemy("Ground", null);
        Clouds();
    }

    /// <summary>
    /// A new GameObject joins the scene in its constructor; the position set here is a world
    /// position, and the parent only links the hierarchy for activity, lookups and removal.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    static GameObject Button(string name, GameObject parent = null)
    {
        // The shared counter moves every button 2 further right, all at y = 20, so no two buttons
        // share a place.
        var g = Obj(name, parent, nextButtonX += 2, 20);
        g.AddComponent(new Collider());
        return g;
    }

    static TextMesh Text(string name, GameObject parent = null) => Obj(name, parent).AddComponent(new TextMesh { text = "" });

    static void MainCamera()
    {
        // Tagged MainCamera and placed at z = -10, in front of the z = 0 plane where Obj puts
        // everything else.
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent(new Camera());
    }

    /// <summary>
    /// Each persistent object gets its script plus DontDestoryObjectBetweenLevels; they are built
    /// only in the logo scene.
    /// </summary>
    static void Persistent(GameObject g, MonoBehaviour script)
    {
        g.AddComponent(script);
        g.AddComponent(new DontDestoryObjectBetweenLevels());
    }

    static GameObject Particles(string name)
    {
        // The script goes on the template, so every instantiated copy carries it.
        var g = Obj(name);
        g.AddComponent(new ParicleDestroyScript());
        return g;
    }

    static Sounds SoundsObject()
    {
        // Four child audio sources, each with a half-second clip and not playing on wake; the
        // returned Sounds holds them for the scripts it is handed to.
        var g = Obj("Sounds");
        AudioSource Source(string name) => Obj(name, g).AddComponent(new AudioSource { clip = new AudioClip { length = 0.5f } });
        return g.AddComponent(new Sounds { flyUpSound = Source("flyUpSound"), deadSound = Source("deadSound"), scoreSound = Source("scoreSound"), dangerObjectDieSound = Source("dangerObjectDieSound") });
    }

    // The post-game popup's buttons; returns the rate button, which the scripts show or hide.
    static GameObject PostGameButtons(GameObject popup)
    {
        Button("playAgainButton", popup);
        Button("moreGamesButton", popup);
        Button("leaderboardsButton", popup);
        var rateGameButton = Button("rateGameButton", popup);
        Button("mainMenuButton", popup);
        return rateGameButton;
    }

    // A dragon with the blank frames of its character image; triggerCollider where its script takes trigger contacts.
    static GameObject Dragon(string name, float x, bool triggerCollider)
    {
        // Rigidbody2D makes the engine apply gravity to this object every frame; the tag Player is
        // what tag checks on contact see.
        var g = Obj(name, null, x);
        g.tag = "Player";
        g.AddComponent(new Rigidbody2D());
        g.AddComponent(new Collider2D { isTrigger = triggerCollider });
        g.AddComponent(new Renderer());
        g.AddComponent(new CharacterImage { characterImage_frame1 = new Texture(), characterImage_frame2 = new Texture() });
        return g;
    }

    static void Enemy(string name, GameObject parent)
    {
        // Enemies sit at y = -5 with the tag Enemy and a non-trigger collider.
        var g = Obj(name, parent, 0, -5);
        g.tag = "Enemy";
        g.AddComponent(new Collider2D());
    }

    static void Clouds()
    {
        // The cloud template becomes a prefab held only by the cloud spanner, which stands at x =
        // 6.
        var cloud = Obj("Cloud");
        cloud.AddComponent(new CloudScript());
        Obj("CloudSpanner", null, 6).AddComponent(new CloudSpannerScript { clouds = new[] { Engine.Prefab(cloud) }, minY = -3, maxY = 4.5f });
    }
}
