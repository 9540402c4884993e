/// <summary>
/// The state the scenes share, kept in static fields from one scene to the next.
/// </summary>
[System.Serializable]
public class GameManager
{
    // The scene the loading screen opens.
    public static string levelToLoad;
    // Set by a scene button, read by chartboostINIT.
    public static bool chart;
    public static bool admob;
    public static int money;
    public static int totalmoney;
    // One entry a level, indexed by level number minus one; positive means unlocked.
    public static int[] level = { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 };
}
