// The start: plays the game on the engine stand-in as a user would, by touches alone, from the
// title through one battle to its saved result and back to stage select.
// Usage: dotnet run --project Example [stage]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
    static string level;
    static int loads;

    public static void Main(string[] args)
    {
        int stage = args.Length > 0 ? int.Parse(args[0]) : 2;
        Engine.Reset();
        Engine.Seed(7);
        Engine.echo = true;
        World.Register();
        PlayerPrefs.SetInt("clearStage", stage - 1);
        Engine.LoadLevel("title");
        Watch();
        Run(1);
        Tap(10, 12);                                     // Start
        Until(() => level == "selectLv", 5);
        Run(1.5f);
        Tap(World.StageX(stage), World.StageY(stage));   // the stage's button
        Until(() => level == "1", 5);
        Battle();
        if (level == "edit")
        {
            Run(1);
            int before = loads;
            Tap(16, 15);                                 // Bt_life: one upgrade
            Until(() => loads > before, 2);
            Run(1);
            Tap(16, 1);                                  // Bt_ok
            Until(() => level == "selectLv", 5);
        }
        Run(1);
        Console.WriteLine("saved: " + string.Join(", ", new[] { "nowStage", "clearStage", "point", "lvLife", "lvAtk", "lvSpeed", "lvJump", "lvWire" }
            .Select(k => k + " " + PlayerPrefs.GetInt(k, k.StartsWith("lv") ? 1 : 0))));
        Console.WriteLine(Engine.errors.Count == 0 ? "no script errors" : Engine.errors.Count + " script errors");
    }

    static void Frame()
    {
        Engine.Frame();
        Watch();
    }

    static void Watch()
    {
        if (Engine.loads == loads) return;
        loads = Engine.loads;
        level = Application.loadedLevelName;
        Console.WriteLine("level " + level);
    }

    static void Run(float seconds)
    {
        for (int n = (int)(seconds / Time.deltaTime); n > 0; n--) Frame();
    }

    static void Until(Func<bool> done, float seconds)
    {
        for (int n = (int)(seconds / Time.deltaTime); n > 0 && !done(); n--) Frame();
    }

    static void Tap(float x, float y)
    {
        Engine.SetTouches(new Touch(x, y, TouchPhase.Began));
        Run(0.15f);
        Engine.SetTouches();
        Frame();
    }

    // One battle: walk to the nearest giant, fire the wire at it, pull in and strike, then jump to
    // call the wire back; each second prints life, giants left and points.
    static void Battle()
    {
        var frames = Fight().GetEnumerator();
        for (int n = 1; level == "1" && n < 300 * 50; n++)
        {
            frames.MoveNext();
            Engine.SetTouches(frames.Current);
            Frame();
            var p = GameObject.FindGameObjectWithTag("Player");
            if (n % 50 == 0 && p != null)
            {
                var cc = (ConChara2)p.GetComponent(typeof(ConChara2));
                Console.WriteLine($"{n / 50,3}s life {cc.life} giants {cc.titanList} points {cc.point}");
            }
        }
        Engine.SetTouches();
    }

    static readonly Vector3 Pad = new Vector3(-10, -5, 0), Jump = new Vector3(4, 3, 0), Wire = new Vector3(8, 3, 0), Attack = new Vector3(4, -1, 0);

    static Touch[] At(Vector3 p, TouchPhase phase) => new[] { new Touch(p.x, p.y, phase) };

    static IEnumerable<Touch[]> Hold(Vector3 p, float seconds)
    {
        yield return At(p, TouchPhase.Began);
        for (int n = (int)(seconds / Time.deltaTime); n > 1; n--) yield return At(p, TouchPhase.Stationary);
        yield return At(p, TouchPhase.Ended);
    }

    static IEnumerable<Touch[]> Wait(float seconds)
    {
        for (int n = (int)(seconds / Time.deltaTime); n > 0; n--) yield return new Touch[0];
    }

    static float Near(GameObject giant, GameObject player)
    {
        var d = giant.transform.position - player.transform.position;
        d.y = 0;
        return d.magnitude;
    }

    // The pad offset that walks the player toward the giant, turned into the camera's frame.
    static Vector3 Toward(GameObject giant, GameObject player)
    {
        var d = giant.transform.position - player.transform.position;
        var f = GameObject.Find("Camera").transform.forward;
        float a = (float)Math.Atan2(f.x, f.z), c = (float)Math.Cos(a), s = (float)Math.Sin(a);
        return new Vector3(d.x * c - d.z * s, d.x * s + d.z * c, 0).normalized * 2;
    }

    static IEnumerable<Touch[]> Fight()
    {
        yield return new Touch[0];
        bool fired = false;
        while (true)
        {
            var player = GameObject.FindGameObjectWithTag("Player");
            var giant = GameObject.FindGameObjectsWithTag("Enemy")
                .Where(g => !((ConTitan)g.GetComponent(typeof(ConTitan))).deadFlg)
                .OrderBy(g => Near(g, player)).FirstOrDefault();
            if (giant == null) { yield return new Touch[0]; continue; }
            if (((ConChara2)player.GetComponent(typeof(ConChara2))).holdMeflg)
            {
                // Grabbed: press jump again and again to break free.
                foreach (var t in Hold(Jump, 0.1f)) yield return t;
                continue;
            }
            if (!fired && Near(giant, player) < 25)
            {
                // Fire the wire at the giant, pull in, then call the wire back with a jump.
                fired = true;
                foreach (var t in Hold(Wire, 0.1f).Concat(Wait(0.3f)).Concat(Hold(Wire, 1f))) yield return t;
                foreach (var t in Hold(Jump, 0.1f).Concat(Wait(1f))) yield return t;
                continue;
            }
            if (Near(giant, player) > 3)
            {
                // Drag the move pad toward the giant, as the camera sees it, and hold it there.
                yield return At(Pad, TouchPhase.Began);
                for (int k = 1; k <= 10; k++) yield return At(Pad + Toward(giant, player) * (k / 10f), TouchPhase.Moved);
                for (int k = 0; k < 100 && Near(giant, player) > 2; k++)
                    yield return At(Pad + Toward(giant, player), TouchPhase.Moved);
                yield return At(Pad, TouchPhase.Ended);
                continue;
            }
            // Close in: jump and strike at the nape on the way up.
            foreach (var t in Hold(Jump, 0.1f).Concat(Wait(0.2f)).Concat(Hold(Attack, 0.4f)).Concat(Wait(1f))) yield return t;
        }
    }
}
