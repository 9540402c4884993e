// The start: plays the game's scenes through the Unity stand-in, as Unity would, and prints what
// the scripts did, read from their state.
using System;
using System.Linq;
using UnityEngine;

using var promo = new PromoServer("market://details?id=car.parking", new byte[64]);
Scenes.promoURL = promo.Url + "/autopromo";
// The tests expect the admob flag only on Android.
Application.platform = RuntimePlatform.Android;

Scenes.Open("HOME");
// Open's frame only builds HOME. Start runs on the first of these frames.
Scenes.Play(3);
Grid();
var banner = Scenes.Find<getAutoPromo>("Promo");
Console.WriteLine($"promo banner shown: {banner.banniere.gameObject.activeSelf}, picture of {banner.banniere.texture.bytes.Length} bytes");
Scenes.Tap(banner.gameObject);
Console.WriteLine($"promo banner tapped: opened {Application.openedURL}");
var door = Scenes.Find<opendorrara>("Door");
Scenes.Tap(door.gameObject);
Console.WriteLine($"door button tapped: hasClicked {door.hasClicked}");
Console.WriteLine($"heyzapScore present: {Scenes.Find<heyzapScore>("Score") != null}");

Scenes.Tap(GameObject.Find("Play"));
Scenes.Play(2);
Console.WriteLine($"level 1 button tapped: in {Application.loadedLevelName}, level to load {GameManager.levelToLoad}");
Scenes.Play(1);
Console.WriteLine($"chart {GameManager.chart}, admob {GameManager.admob}");
// Twelve frames of 0.25 s make 3 s of scaled time.
Scenes.Play(12);
Console.WriteLine($"3 s later: in level {Application.loadedLevelName}");

Scenes.Play(1);
Console.WriteLine($"arrow points {GameObject.Find("Arrow").transform.forward}");
var cameras = Scenes.Find<PauseBT>("CameraSwitch");
Camera();
Scenes.Tap(cameras.gameObject);
Scenes.Play(1);
Camera();
var close = Scenes.Find<ClosePause>("Close");
Scenes.Tap(close.gameObject);
Console.WriteLine($"pause panel closed: shown {close.pausePanel.activeSelf}");

var game = Scenes.Find<LevelManager>("Game");
// No physics runs, so the contact is handed to the script directly. Wall is tagged Decor.
Scenes.Find<CrashDetector>("Kooper").OnCollisionEnter(new Collision { transform = GameObject.Find("Wall").transform });
Console.WriteLine($"car hit the wall: crash panel shown {game.crashPanel.activeSelf}, timeScale {Time.timeScale}");
Scenes.Tap(GameObject.Find("Restart"));
// Restart goes through the loading scene and sets timeScale back to 1.
Scenes.Play(13);
Console.WriteLine($"restart tapped: back in level {Application.loadedLevelName}, timeScale {Time.timeScale}");

game = Scenes.Find<LevelManager>("Game");
var zone = Scenes.Find<EndZone>("ZoneFin");
// The car's four wheel colliders, each tagged Finish, enter the zone one by one.
foreach (var wheel in GameObject.Find("Kooper").GetComponentsInChildren<Collider>())
    zone.OnTriggerEnter(wheel);
// The tests expect one unit of money each frame while the car is parked, and the win only after
// 100 frames.
Scenes.Play(50);
Console.WriteLine($"four wheels in ZoneFin, car stopped: money {GameManager.money}");
Scenes.Play(50);
Console.WriteLine($"money {GameManager.money}, win panel shown {game.winPanel.activeSelf}, level 2 entry {GameManager.level[1]}");
Scenes.Tap(GameObject.Find("Home"));
Scenes.Play(1);
Console.WriteLine($"home tapped: in {Application.loadedLevelName}");
Grid();

// A level counts as locked while its button has an active child named Locked, since Find skips
// inactive objects.
static void Grid() => Console.WriteLine("level grid: " + string.Join(", ", Enumerable.Range(1, 10)
    .Select(n => n + (GameObject.Find(n + "/Locked") == null ? " open" : " locked"))));

// Reads cameras, so it may be called only once that variable is set.
void Camera() => Console.WriteLine($"camera {cameras.count} active ({cameras.GameCamera.Count(c => c.active)} on), field of view {cameras.GameCamera[cameras.count].fieldOfView}");
