using UnityEngine;

/// <summary>
/// The host's part, which Unity plays: builds each scene's objects with the scripts and the
/// inspector values they need, plays frames and feeds taps. Scenes are engine assets, not written.
/// </summary>
public static class Scenes
{
    // One frame's length, in seconds.
    public const float frame = 0.25f;
    // The promo banner's autopromoURL, on the promo stand-in.
    public static string promoURL;

    /// <summary>
    /// Plays that many frames, building the scene that each level load names.
    /// </summary>
    public static void Play(int frames)
    {
        for (int i = 0; i < frames; i++)
            if (Engine.Frame(frame))
                Build(Application.loadedLevelName);
    }

    public static void Open(string level)
    {
        Application.LoadLevel(level);
        Play(1);
    }

    /// <summary>
    /// Presses a button for one frame, with a touch or with the mouse.
    /// </summary>
    public static void Tap(GameObject button, bool mouse = false)
    {
        var inset = button.GetComponent<GUITexture>().pixelInset;
        var at = new Vector2(inset.x + 1, inset.y + 1);
        if (mouse)
        {
            Input.mousePosition = at;
            Input.leftButton = true;
        }
        else
            Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Began } };
        Play(1);
        Input.leftButton = false;
        Input.touches = new Touch[0];
    }

    public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static void Build(string level)
    {
        if (level == "HOME")
            Home();
        else if (level == "loading")
            Loading();
        else
            Level(int.Parse(level));
    }

    static void Home()
    {
        new GameObject("Menu").AddComponent<MenuCreator>();
        var promo = Button<getAutoPromo>("Promo", 0);
        promo.autopromoURL = promoURL;
        var banner = new GameObject("Banniere");
        banner.transform.SetParent(promo.transform);
        banner.SetActive(false);
        promo.banniere = banner.AddComponent<GUITexture>();
        Button<opendorrara>("Door", 1);
        new GameObject("Score").AddComponent<heyzapScore>();
        Button<LoadSceneBT>("Play", 2).SceneToLoad = "1";
    }

    static void Loading()
    {
        new GameObject("Loader").AddComponent<DelayedLoad>();
        new GameObject("Ads").AddComponent<chartboostINIT>();
    }

    static void Level(int number)
    {
        var game = new GameObject("Game").AddComponent<LevelManager>();
        game.levelNumber = number;
        game.crashPanel = Hidden(new GameObject("CrashPanel"));
        game.winPanel = Hidden(new GameObject("WinPanel"));
        var car = new GameObject("Kooper");
        car.AddComponent<Rigidbody>();
        car.AddComponent<CrashDetector>().levelmanager = game;
        for (int i = 0; i < 4; i++)
            new GameObject("Wheel") { tag = "Finish" }.AddComponent<Collider>().transform.SetParent(car.transform);
        new GameObject("Wall") { tag = "Decor" }.AddComponent<Collider>();
        new GameObject("ZoneFin").AddComponent<EndZone>().transform.position = new Vector3(30, 0, 30);
        new GameObject("Arrow").AddComponent<flechelookat>();
        var cameras = Button<PauseBT>("CameraSwitch", 0);
        cameras.GameCamera = new[] { CameraAt("Camera0", -30), CameraAt("Camera1", -50) };
        cameras.target = car;
        var pausePanel = new GameObject("PausePanel");
        cameras.pausePanel = pausePanel;
        var close = Button<ClosePause>("Close", 1);
        close.pausePanel = pausePanel;
        close.transform.SetParent(pausePanel.transform);
        Button<Restartlevel>("Restart", 2);
        Button<BackHome>("Home", 3).SceneToLoad = number.ToString();
    }

    /// <summary>
    /// A button: a GUITexture at its own place on screen, a click sound and its script.
    /// </summary>
    static T Button<T>(string name, int place) where T : MonoBehaviour
    {
        var button = new GameObject(name);
        button.AddComponent<GUITexture>().pixelInset = new Rect(100 * place, 0, 90, 90);
        var script = button.AddComponent<T>();
        typeof(T).GetField("ClickSound")?.SetValue(script, button.AddComponent<AudioSource>());
        return script;
    }

    static Camera CameraAt(string name, float z)
    {
        var camera = new GameObject(name).AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, z);
        return camera;
    }

    static GameObject Hidden(GameObject panel)
    {
        panel.SetActive(false);
        return panel;
    }
}
