using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's game at the main menu for each test and plays it through its input lines.
/// </summary>
public abstract class Play
{
    const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    protected Play()
    {
        Console.SetOut(TextWriter.Null);
        Game.Start();
        Engine.Run(0.1f);
    }

    protected static void Input(params string[] lines)
    {
        Array.ForEach(lines, line => Game.Apply(line));
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(0.1f);
    }

    // Runs frame by frame until the condition holds, for at most the given seconds.
    protected static void RunUntil(Func<bool> condition, float seconds = 5)
    {
        for (float t = 0; t < seconds && !condition(); t += Engine.FrameTime)
        {
            Engine.Frame();
        }
        Assert.True(condition());
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static GameObject Named(string name, int index = 0)
    {
        List<GameObject> objects = (List<GameObject>)typeof(Engine).GetField("objects", Flags).GetValue(null);
        return objects.Where(o => o.name == name).ElementAtOrDefault(index);
    }

    // A private or serialized field, read as the Inspector would show it.
    protected static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Flags).GetValue(target);
    }

    protected static PlayerMovement Player
    {
        get { return Find<PlayerMovement>(); }
    }

    protected static Vector2 PlayerPosition
    {
        get { return Player.transform.position; }
    }

    protected static Rigidbody2D Body
    {
        get { return Player.GetComponent<Rigidbody2D>(); }
    }

    protected static Manager.DisableType CurrentItem
    {
        get { return Player.GetComponent<Inventory>().GetCurrentItem(); }
    }

    protected static bool Playing(string sound)
    {
        return Find<AudioManager>().IsPlaying(sound);
    }

    protected static bool Grounded
    {
        get { return Field<bool>(Player, "isGrounded"); }
    }

    // Holds Fire, moves the mouse to the given pixel and releases: the choice wheel's pick.
    protected static void Wheel(int x, int y)
    {
        Input("down <Mouse>/leftButton", "wait 0.05", $"mouse {x} {y}", "wait 0.1", "up <Mouse>/leftButton", "wait 0.05");
    }

    // In the boss scene: runs right from the start, jumping the destructibles, to the Boss item.
    protected static void RunToTheBossItem()
    {
        Load(2);
        Input("stick 1 0", "wait 1.3", "down space", "wait 0.6", "up space", "wait 0.6", "down space", "wait 0.6", "up space", "wait 2.9", "stick 0 0", "wait 0.1");
    }

    // In the main level: walks right from the start and picks up the Platform1 item at x 3.
    protected static void PickPlatform1()
    {
        Load(1);
        Input("stick 1 0", "wait 0.6", "stick 0 0", "down e", "up e", "wait 0.1");
    }
}
