using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the device, the UI and the physics for the tests, each test from a new start of the program.
/// </summary>
static class Play
{
    static StringWriter log;

    /// <summary>A first start: nothing saved, no sprites, the given ad and language settings, billing unpaid.</summary>
    public static GameScene Start(Action<GameScene> setUp = null, string adType = null, string languageType = null)
    {
        PlayerPrefs.DeleteAll();
        if (Directory.Exists("Resources")) Directory.Delete("Resources", true);
        Environment.SetEnvironmentVariable("AD_TYPE", adType);
        Environment.SetEnvironmentVariable("LANGUAGE_TYPE", languageType);
        com.game.common.UnityMainActivity.payAnswersSuccess = false;
        return Restart(setUp);
    }

    /// <summary>The scripts' static fields as the program first had them.</summary>
    static readonly Dictionary<FieldInfo, object> firstStatics = typeof(ADManager).Assembly.GetTypes()
        .Where(t => !t.IsDefined(typeof(CompilerGeneratedAttribute)))
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    /// <summary>A new start that keeps what was saved; the scripts' static fields start over, as in a new process.</summary>
    public static GameScene Restart(Action<GameScene> setUp = null)
    {
        foreach (KeyValuePair<FieldInfo, object> first in firstStatics)
        {
            first.Key.SetValue(null, first.Value);
            (first.Value as IDictionary)?.Clear();
        }
        Console.SetOut(log = new StringWriter());
        return GameScene.Start(setUp);
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / GameScene.Frame); i++) Engine.Step(GameScene.Frame);
    }

    /// <summary>An object by its path from a root, found as the scripts find them.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        return names.Skip(1).Aggregate(GameObject.Find(names[0]).transform, (t, name) => t.Find(name)).gameObject;
    }

    /// <summary>A tap on a button that is on screen.</summary>
    public static void Click(string path)
    {
        Assert.True(Find(path).activeInHierarchy, path + " is not on screen");
        Find(path).GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>How many times the line was printed, by the scripts or by the activity ("[activity] what it was asked").</summary>
    public static int Printed(string line) => log.ToString().Split('\n').Count(l => l.TrimEnd('\r') == line);

    /// <summary>A blank placeholder PNG (its header alone: missing art) at Resources/path.png.</summary>
    public static void Png(string path, int width, int height)
    {
        byte[] png = new byte[24];
        new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52 }.CopyTo(png, 0);
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(16), width);
        BinaryPrimitives.WriteInt32BigEndian(png.AsSpan(20), height);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine("Resources", path)));
        File.WriteAllBytes(Path.Combine("Resources", path + ".png"), png);
    }

    /// <summary>Holds the blade in the disc, as the physics reports it each frame.</summary>
    public static void Carve(GameObject disc, float seconds)
    {
        Collider blade = Find("Tool/Blade").GetComponent<Collider>();
        for (int i = 0; i < Math.Round(seconds / GameScene.Frame); i++)
        {
            disc.SendMessage("OnTriggerStay", blade);
            Engine.Step(GameScene.Frame);
        }
    }
}
