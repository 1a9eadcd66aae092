using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection
{
}

/// <summary>
/// Starts the game as the program does, on a PlayerPrefs file of the test's own. The engine and the
/// game's singletons are static, so each start clears them first.
/// </summary>
public static class Play
{
    static string prefs;

    /// <summary>A new player: an empty PlayerPrefs file.</summary>
    public static void Fresh()
    {
        prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        Restart();
    }

    /// <summary>A second start of the program on the same PlayerPrefs file.</summary>
    public static void Restart()
    {
        Host.Reset(prefs, 1);
        foreach (Type t in typeof(PlayerInfo).Assembly.GetTypes())
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly && (f.FieldType == t || f.Name == "Instance"))
                    f.SetValue(null, null);
        LocalizationUI.Localization = null;
        Scenes.Register();
    }

    /// <summary>Scene 0 loads the bundled configs and opens the menu (scene 1).</summary>
    public static void ToMenu()
    {
        Host.Load(0);
        Host.Wait(6);
        Assert.Equal(1, Application.loadedLevel);
    }

    public static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    public static void Click(string path)
    {
        Host.Click(Find(path), false);
        Host.Frame();
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }
}
