using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's levels on the engine stand-in and plays them by touches.
static class Game
{
    public static void Start(string level, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        Engine.Seed(1);
        World.Register();
        foreach (var (k, v) in prefs) PlayerPrefs.SetInt(k, v);
        Engine.LoadLevel(level);
    }

    public static void Run(float seconds) => Engine.Run(seconds);

    public static void Hold(float x, float y, float seconds, TouchPhase phase = TouchPhase.Began)
    {
        Engine.SetTouches(new Touch(x, y, phase));
        Run(seconds);
    }

    // A finger put down on a spot and slid by (dx, dy), then held.
    public static void Drag(float x, float y, float dx, float dy, float seconds)
    {
        Hold(x, y, 0.02f);
        for (int k = 1; k <= 10; k++) Hold(x + dx * k / 10, y + dy * k / 10, 0.02f, TouchPhase.Moved);
        Hold(x + dx, y + dy, seconds, TouchPhase.Moved);
    }

    // A finger down on a spot and lifted again, as the scripts see it.
    public static void Tap(float x, float y, float seconds = 0.15f)
    {
        Hold(x, y, seconds);
        Engine.SetTouches(new Touch(x, y, TouchPhase.Ended));
        Run(0.02f);
        Engine.SetTouches();
        Run(0.1f);
    }

    public static void Until(System.Func<bool> done, float seconds)
    {
        for (int n = (int)(seconds / Time.deltaTime); n > 0 && !done(); n--) Engine.Frame();
    }

    // The player is carried to the giant's nape and strikes, as a swing on the wire would bring it.
    public static void Strike(GameObject giant)
    {
        var week = giant.transform.FindChild("Week");
        var player = Player.transform;
        Engine.SetTouches(new Touch(4, -1, TouchPhase.Began));
        for (int n = 0; n < 60 && !((ConTitanWeek)week.GetComponent(typeof(ConTitanWeek))).hitWeekFlg; n++)
        {
            player.position = week.position;
            Engine.Frame();
            if (n == 30) Engine.SetTouches(new Touch(4, -1, TouchPhase.Ended));
            if (n == 31) Engine.SetTouches();
        }
        Engine.SetTouches();
    }

    public static T Get<T>(string name) where T : Component => (T)GameObject.Find(name)?.GetComponent(typeof(T));
    public static ConChara2 Player => Get<ConChara2>("Player(Clone)");
    public static string Level => Application.loadedLevelName;
    public static GameObject[] Giants => GameObject.FindGameObjectsWithTag("Enemy");
    public static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));
}
