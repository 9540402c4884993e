/*
 * Each test builds scenes through Scenes, plays frames and taps, and checks what the scripts did
 * through GameManager's statics, Time.timeScale and the objects that GameObject.Find still sees.
 * The constructor resets the engine and GameManager before every test, because both keep their
 * state in static fields. TapWithTheClockStopped opens level 1, stops the clock and taps one of
 * its buttons. Wheels returns the car's wheel colliders.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Unity stand-in's state is static: one test at a time, each from a reset.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test opens the scenes as the example builds them and plays them through the stand-in.
public class GameTests
{
    public GameTests()
    {
        Engine.Reset();
        // posfin writes into this array, so a fresh array keeps one test's unlock from carrying
        // into the next; Engine.Reset leaves GameManager alone.
        GameManager.level = new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
        GameManager.levelToLoad = null;
        GameManager.chart = GameManager.admob = false;
        GameManager.money = 0;
    }

    [Fact]
    public void LevelGridShowsTheUnlockedLevels()
    {
        GameManager.level = new[] { 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
        Scenes.Open("HOME");
        // Open's frame only builds the scene. Start runs on this next frame.
        Scenes.Play(1);
        Assert.Equal(new Vector3(-16, 1, 0), GameObject.Find("7").transform.position);
        Assert.Equal(new Vector3(26, 1, 0), GameObject.Find("10").transform.position);
        for (int n = 1; n <= 10; n++)
        {
            var shown = GameObject.Find(n.ToString()).GetComponentsInChildren<TextMesh>();
            // GetComponentsInChildren descends only into active children. So locked levels show no
            // number text, and unlocked ones show their own number.
            Assert.Equal(n <= 3 ? new[] { n.ToString() } : new string[0], shown.Select(t => t.text));
            Assert.Equal(n > 3, GameObject.Find(n + "/Locked") != null);
            Assert.NotNull(GameObject.Find(n + "/" + n));
        }
    }

    [Fact]
    public void SceneButtonGoesThroughLoadingToItsLevel()
    {
        Scenes.Open("HOME");
        var play = Scenes.Find<LoadSceneBT>("Play");
        Scenes.Tap(play.gameObject);
        Assert.Equal(0.1f, play.guiTexture.color.a);
        Assert.True(play.ClickSound.isPlaying);
        Assert.True(GameManager.chart);
        Scenes.Tap(play.gameObject);
        // Dimmed to 0.1 by the first touch, the button ignores the second one.
        Assert.Equal(1, play.guiTexture.color.a); // a second touch does nothing
        Scenes.Play(1);
        Assert.Equal("1", GameManager.levelToLoad);
        Assert.Equal("loading", Application.loadedLevelName);
        // Frame takes its list of coroutines before Start runs, so the routine started on the
        // first of these frames is not counted down then. That gives 11 × 0.25 = 2.75 s here, and
        // the 13th frame brings it to 3 s and loads the level.
        Scenes.Play(12);
        Assert.Equal("loading", Application.loadedLevelName);
        Scenes.Play(1);
        Assert.Equal("1", Application.loadedLevelName);
    }

    [Fact]
    public void LoadingScreenNeverLoadsWhileTheClockIsStopped()
    {
        GameManager.levelToLoad = "1";
        Scenes.Open("loading");
        // The wait shrinks by dt × timeScale each frame, so at 0 it never ends.
        Time.timeScale = 0;
        Scenes.Play(40);
        Assert.Equal("loading", Application.loadedLevelName);
    }

    [Fact]
    public void HomeButtonGoesHome()
    {
        TapWithTheClockStopped("Home");
        // Home's SceneToLoad is the level number, "1" here.
        Assert.Equal("1", GameManager.levelToLoad);
        Assert.Equal("HOME", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Play"));
    }

    [Fact]
    public void RestartReopensTheStoredLevelThroughLoading()
    {
        GameManager.levelToLoad = "1";
        TapWithTheClockStopped("Restart");
        Assert.Equal("loading", Application.loadedLevelName);
        Scenes.Play(13);
        Assert.Equal("1", Application.loadedLevelName);
    }

    [Fact]
    public void ClosingThePauseHidesThePanel()
    {
        var close = TapWithTheClockStopped("Close").GetComponent<ClosePause>();
        // Find skips inactive objects, so null means the panel is hidden.
        Assert.Null(GameObject.Find("PausePanel"));
        Assert.False(close.clicked);
    }

    [Fact]
    public void CameraSwitchShowsOneCameraAtATime()
    {
        Scenes.Open("1");
        var cameras = Scenes.Find<PauseBT>("CameraSwitch");
        // The cameras are set up by Start, which runs on this frame.
        Scenes.Play(1);
        Assert.Equal(new[] { true, false }, cameras.GameCamera.Select(c => c.active));
        Assert.Equal(60, cameras.GameCamera[0].fieldOfView);
        Scenes.Tap(cameras.gameObject);
        Scenes.Play(1);
        Assert.Equal(new[] { false, true }, cameras.GameCamera.Select(c => c.active));
        Assert.Equal(40, cameras.GameCamera[1].fieldOfView);
    }

    [Fact]
    public void CameraSwitchIgnoresPressesForAWhileThenWrapsToTheFirst()
    {
        Scenes.Open("1");
        var cameras = Scenes.Find<PauseBT>("CameraSwitch");
        Scenes.Tap(cameras.gameObject, mouse: true);
        // The second press comes on the very next frame and is ignored.
        Scenes.Tap(cameras.gameObject, mouse: true);
        Assert.Equal(1, cameras.count);
        Scenes.Play(3);
        // After 0.75 s a press counts again. With two cameras, count wraps from 1 to 0.
        Scenes.Tap(cameras.gameObject, mouse: true);
        Assert.Equal(0, cameras.count);
        Assert.True(cameras.GameCamera[0].active);
    }

    [Fact]
    public void ParkedCarIsPaidThenTheLevelIsWon()
    {
        Scenes.Open("1");
        var zone = Scenes.Find<EndZone>("ZoneFin");
        foreach (var wheel in Wheels())
            zone.OnTriggerEnter(wheel);
        // One unit of money is paid each frame, and the win comes only on the 100th frame.
        Scenes.Play(99);
        Assert.Null(GameObject.Find("WinPanel"));
        Scenes.Play(1);
        Assert.Equal(100, GameManager.money);
        Assert.Null(GameObject.Find("ZoneFin"));
        Assert.NotNull(GameObject.Find("WinPanel"));
        Assert.Equal(new[] { 1, 1, 0 }, GameManager.level.Take(3));
        Assert.Equal(0, Time.timeScale);
        Time.timeScale = 1;
        // end stops the clock even after the win.
        zone.end();
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void EndZonePaysOnlyWhileFourWheelsAreInAndTheCarIsSlow()
    {
        Scenes.Open("1");
        var zone = Scenes.Find<EndZone>("ZoneFin");
        var wheels = Wheels();
        // Three wheels plus the Wall, which is not tagged Finish, are too few to pay.
        foreach (var wheel in wheels.Skip(1))
            zone.OnTriggerEnter(wheel);
        zone.OnTriggerEnter(GameObject.Find("Wall").GetComponent<Collider>());
        Scenes.Play(2);
        zone.OnTriggerEnter(wheels[0]);
        var car = GameObject.Find("Kooper").rigidbody;
        car.velocity = new Vector3(0, 0, 2);
        // At speed 2 nothing is paid, and at 1.9 each of the two frames pays one unit. Once a
        // wheel leaves, payment stops, leaving 2.
        Scenes.Play(2);
        Assert.Equal(0, GameManager.money);
        car.velocity = new Vector3(0, 0, 1.9f);
        Scenes.Play(2);
        zone.OnTriggerExit(wheels[0]);
        Scenes.Play(2);
        Assert.Equal(2, GameManager.money);
    }

    [Fact]
    public void OnlyTheDecorCrashesTheCar()
    {
        Scenes.Open("1");
        var car = Scenes.Find<CrashDetector>("Kooper");
        // ZoneFin keeps the default tag and does not crash the car. Wall is tagged Decor.
        car.OnCollisionEnter(new Collision { transform = GameObject.Find("ZoneFin").transform });
        Assert.Null(GameObject.Find("CrashPanel"));
        Assert.Equal(1, Time.timeScale);
        car.OnCollisionEnter(new Collision { transform = GameObject.Find("Wall").transform });
        Assert.NotNull(GameObject.Find("CrashPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WinningTheLastLevelUnlocksNothingMore()
    {
        Scenes.Open("10");
        // levelNumber 10 equals the array's length, so the guard skips the write and nothing is
        // unlocked.
        Scenes.Find<LevelManager>("Game").posfin();
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, GameManager.level);
        Assert.NotNull(GameObject.Find("WinPanel"));
    }

    [Fact]
    public void ArrowFacesTheZoneAndKeepsItsHeadingOnceItIsGone()
    {
        Scenes.Open("1");
        var arrow = GameObject.Find("Arrow").transform;
        // With the zone at (30, 0, 30), LookAt from (60, 0, 30) gives (-30, 0, 0), which
        // normalizes to (-1, 0, 0).
        arrow.position = new Vector3(60, 0, 30);
        Scenes.Play(1);
        Assert.Equal(new Vector3(-1, 0, 0), arrow.forward);
        // Without a zone to find, the arrow keeps its last heading.
        Object.Destroy(GameObject.Find("ZoneFin"));
        arrow.position = new Vector3(0, 0, 0);
        Scenes.Play(1);
        Assert.Equal(new Vector3(-1, 0, 0), arrow.forward);
    }

    [Fact]
    public void AdFlagIsSetOnlyOnAndroidAfterASceneButton()
    {
        foreach (var (android, chart) in new[] { (false, true), (true, false), (true, true) })
        {
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
            GameManager.chart = chart;
            Scenes.Open("loading");
            // The extra frame runs chartboostINIT's Start.
            Scenes.Play(1);
            Assert.Equal(android && chart, GameManager.admob);
        }
    }

    [Fact]
    public void DoorButtonDimsOnATouchOrAPressAndIsClicked()
    {
        Scenes.Open("HOME");
        var door = Scenes.Find<opendorrara>("Door");
        Scenes.Tap(door.gameObject);
        // A touch dims the button to 0.2 and a mouse press dims it to 0.1.
        Assert.Equal(0.2f, door.guiTexture.color.a);
        Assert.True(door.hasClicked);
        door.hasClicked = false;
        Scenes.Tap(door.gameObject, mouse: true);
        Assert.Equal(0.1f, door.guiTexture.color.a);
        Assert.True(door.hasClicked);
    }

    // Opens level 1, stops the clock and taps the button: it plays its click and restarts the clock.
    static GameObject TapWithTheClockStopped(string button)
    {
        Scenes.Open("1");
        var pressed = GameObject.Find(button);
        Time.timeScale = 0;
        // At timeScale 0 only coroutine waits are frozen. Update still runs, so the tap is seen.
        Scenes.Tap(pressed);
        Assert.True(pressed.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, Time.timeScale);
        return pressed;
    }

    /// <summary>
    /// Kooper has no Collider of its own, so these are its four wheels.
    /// </summary>
    static Collider[] Wheels() => GameObject.Find("Kooper").GetComponentsInChildren<Collider>();
}
