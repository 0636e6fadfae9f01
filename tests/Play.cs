/*
 * Starts the game through example/'s scenes with a fresh PlayerPrefs file, and small helpers to
 * drive it as a player does.
 */
using System;
using System.IO;
using UnityEngine;

public static class Play
{
    public static string NewPrefs()
    {
        string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        PlayerPrefs.FilePath = path;
        return path;
    }

    /// <summary>A new start of the game, on the given PlayerPrefs file or a fresh one, run for 1 s.</summary>
    public static void Start(string prefs = null)
    {
        Engine.LogToConsole = false;
        MVC.Models.Clear();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        Scenes.Start(prefs ?? NewPrefs());
        Engine.Step(1f);
    }

    public static T View<T>() where T : View
    {
        return MVC.GetView<T>();
    }

    public static GameModel Model
    {
        get { return MVC.GetModel<GameModel>(); }
    }

    public static Transform Find(Component root, string path)
    {
        Transform t = root.transform;
        foreach (string name in path.Split('/'))
        {
            t = t.Find(name);
        }
        return t;
    }
}
