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

    // A finger down on a spot and lifted again, as the scripts see it.
    public static void Tap(float x, float y, float seconds = 0.15f)
    {
        Hold(x, y, seconds);
        Engine.SetTouches(new Touch(x, y, TouchPhase.Ended));
        Run(0.02f);
        Engine.SetTouches();
        Run(0.1f);
    }

    public static T Get<T>(string name) where T : Component => (T)GameObject.Find(name)?.GetComponent(typeof(T));
    public static ConChara2 Player => Get<ConChara2>("Player(Clone)");
    public static string Level => Application.loadedLevelName;
    public static GameObject[] Giants => GameObject.FindGameObjectsWithTag("Enemy");
    public static bool Logged(string text) => Engine.log.Any(l => l.Contains(text));
}
