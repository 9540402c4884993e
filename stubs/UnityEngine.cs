// Stand-in for the Unity engine, the host, which is not rebuilt: only the members that src/ calls,
// plus Engine, the smallest surface for a host (example/, tests/) to play frames. It keeps a scene
// of objects, calls Start and Update, runs coroutines in scaled time and loads levels; it draws
// nothing, and input is set by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

// The host's side: the scene, one frame, and a reset between runs.
public static class Engine
{
    public static readonly List<GameObject> scene = new();
    static readonly HashSet<MonoBehaviour> started = new();
    internal static readonly List<Coroutine> coroutines = new();
    internal static bool loading;

    // Plays one frame of dt seconds. True when it ended in a level load: the host then builds
    // the scene that Application.loadedLevelName names.
    public static bool Frame(float dt)
    {
        var waiting = coroutines.ToArray();
        foreach (var behaviour in Behaviours().ToArray())
            if (started.Add(behaviour) && Call(behaviour, "Start") is IEnumerator routine)
                behaviour.StartCoroutine(routine);
        foreach (var behaviour in Behaviours().Where(started.Contains))
            Call(behaviour, "Update");
        foreach (var coroutine in waiting)
            if (coroutines.Contains(coroutine) && (coroutine.wait -= dt * Time.timeScale) <= 0 && !coroutine.Step())
                coroutines.Remove(coroutine);
        if (!loading)
            return false;
        loading = false;
        scene.Clear();
        coroutines.Clear();
        return true;
    }

    public static void Reset()
    {
        scene.Clear();
        started.Clear();
        coroutines.Clear();
        loading = false;
        Time.timeScale = 1;
        Input.mousePosition = default;
        Input.leftButton = false;
        Input.touches = new Touch[0];
        Application.platform = default;
        Application.loadedLevelName = Application.openedURL = null;
    }

    static IEnumerable<MonoBehaviour> Behaviours() =>
        scene.ToArray().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>());

    static object Call(MonoBehaviour behaviour, string method) =>
        behaviour.GetType().GetMethod(method)?.Invoke(behaviour, null);
}

public class Coroutine
{
    internal IEnumerator routine;
    internal float wait;

    // Runs to the next yield. False when the routine is over, or threw: that is logged and
    // stops it, as in Unity.
    internal bool Step()
    {
        try
        {
            if (!routine.MoveNext())
                return false;
        }
        catch (Exception e)
        {
            Debug.Log(e);
            return false;
        }
        wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Object
{
    // Adds to the scene a copy of the object with its children, at that position.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var copy = ((GameObject)original).Copy(null);
        copy.transform.position = position;
        return copy;
    }

    public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    // Makes an active object, which joins the scene.
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.scene.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public bool activeInHierarchy =>
        activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject gameObject => this;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public void SetActive(bool value) => activeSelf = value;

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

    // This object's components of type T and those of its active children, and so on down.
    public T[] GetComponentsInChildren<T>() =>
        components.OfType<T>().Concat(transform.children.Where(c => c.gameObject.activeSelf)
            .SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

    // The first active object of that name, or at the end of a "parent/child" path.
    public static GameObject Find(string name)
    {
        var path = name.Split('/');
        return Engine.scene.Find(o => o.activeInHierarchy && o.IsAt(path, path.Length - 1));
    }

    internal GameObject Copy(Transform parent)
    {
        var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        copy.transform.position = transform.position;
        if (parent != null)
            copy.transform.SetParent(parent);
        foreach (var component in components.Where(c => !(c is Transform)))
            component.CopyTo(copy);
        foreach (var child in transform.children)
            child.gameObject.Copy(copy.transform);
        return copy;
    }

    bool IsAt(string[] path, int i) =>
        name == path[i] && (i == 0 || transform.parent != null && transform.parent.gameObject.IsAt(path, i - 1));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    // Its object's active state, as in Unity 4.
    public bool active
    {
        get => gameObject.activeSelf;
        set => gameObject.SetActive(value);
    }

    public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
    public Camera camera => gameObject.GetComponent<Camera>();

    // A copy of this component, fields and all, on that object.
    internal void CopyTo(GameObject owner)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        owner.components.Add(copy);
    }
}

public class MonoBehaviour : Component
{
    // Runs the routine to its first yield now; the frames resume it after that.
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine };
        if (coroutine.Step())
            Engine.coroutines.Add(coroutine);
        return coroutine;
    }
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 forward = new Vector3(0, 0, 1);
    internal readonly List<Transform> children = new();
    public Transform parent { get; private set; }

    public void SetParent(Transform parent)
    {
        this.parent = parent;
        parent.children.Add(this);
    }

    public void LookAt(Transform target) => forward = (target.position - position).normalized;
}

public class Camera : Component
{
    public float fieldOfView = 60;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collider : Component
{
}

// A physics contact, which the host hands to OnCollisionEnter: the other body.
public class Collision
{
    public Transform transform;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class TextMesh : Component
{
    public string text;
}

public class Texture
{
    public byte[] bytes;
}

public class GUITexture : Component
{
    public Color color = new Color(1, 1, 1, 1);
    public Texture texture;
    // Where it stands on screen, in pixels.
    public Rect pixelInset;
    public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
}

public static class Input
{
    public static Vector3 mousePosition;
    // Set by the host while the left button is held.
    public static bool leftButton;
    public static Touch[] touches = new Touch[0];
    public static bool GetMouseButton(int button) => button == 0 && leftButton;
}

public struct Touch
{
    public Vector2 position;
    public TouchPhase phase;
}

public enum TouchPhase { Began, Ended }

public static class Application
{
    public static RuntimePlatform platform;
    public static string loadedLevelName;
    public static string openedURL;

    // Records the name; the current scene's objects go at the end of the frame.
    public static void LoadLevel(string name)
    {
        loadedLevelName = name;
        Engine.loading = true;
    }

    public static void OpenURL(string url) => openedURL = url;
}

public enum RuntimePlatform { LinuxPlayer, Android }

public static class Time
{
    public static float timeScale = 1;
}

public static class Resources
{
    // Reads Resources/<path>.txt beside the program: a line for each child of the object, its name
    // and then its components. The object is not in the scene.
    public static Object Load(string path)
    {
        var inScene = Engine.scene.Count;
        var loaded = new GameObject(path);
        foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")))
        {
            var words = line.Split(' ');
            var child = new GameObject(words[0]);
            child.transform.SetParent(loaded.transform);
            foreach (var component in words.Skip(1))
                child.AddComponent(Type.GetType("UnityEngine." + component));
        }
        Engine.scene.RemoveRange(inScene, Engine.scene.Count - inScene);
        return loaded;
    }
}

// A real HTTP GET, done when it is made: text is the body; error is null on success and a message
// on any failure. It never throws.
public class WWW
{
    static readonly HttpClient client = new();
    public readonly string text, error;
    readonly byte[] bytes;

    public WWW(string url)
    {
        try
        {
            using var reply = client.GetAsync(url).Result;
            bytes = reply.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result;
            text = Encoding.UTF8.GetString(bytes);
        }
        catch (Exception e)
        {
            error = e.GetBaseException().Message;
        }
    }

    // The downloaded bytes; nothing is decoded.
    public Texture texture => new Texture { bytes = bytes };
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Mathf
{
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public record struct Rect(float x, float y, float width, float height)
{
    public bool Contains(Vector3 point) =>
        point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

public record struct Vector2(float x, float y)
{
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public record struct Vector3(float x, float y, float z)
{
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => new Vector3(x / magnitude, y / magnitude, z / magnitude);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public record struct Color(float r, float g, float b, float a);
