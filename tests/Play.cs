/*
 * Starts the game through example/'s scenes with a fresh PlayerPrefs file, and small helpers to
 * drive it as a player does.
 */
using System;
using System.Collections.Generic;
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

    public static GameObject Player
    {
        get { return GameObject.FindGameObjectWithTag("Player"); }
    }

    /// <summary>The objects of the built map with this tag.</summary>
    public static List<GameObject> Items(string tag)
    {
        Map map = GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>().map;
        List<GameObject> list = new List<GameObject>();
        Transform root = map.transform.Find("MapModel");
        for (int i = 0; i < root.childCount; i++)
        {
            if (root.GetChild(i).gameObject.tag == tag)
            {
                list.Add(root.GetChild(i).gameObject);
            }
        }
        return list;
    }

    /// <summary>Opens the level select in a mode and clicks the level's button on its page.</summary>
    public static void SelectLevel(int level, bool advanced = false)
    {
        UIStart start = View<UIStart>();
        if (advanced)
        {
            start.OnClickDifficulty();
        }
        else
        {
            start.OnClickEasy();
        }
        Engine.Step(0.5f);
        UISelectLevel select = View<UISelectLevel>();
        while (select.LevelPage != (level - 1) / 12 + 1)
        {
            select.ChangeLevelPage(select.LevelPage < (level - 1) / 12 + 1);
        }
        select.levelBtns[(level - 1) % 12].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }

    /// <summary>Start on the wait screen, then the 1.2 s countdown.</summary>
    public static void Go()
    {
        View<UIWait>().OnClickStartGame();
        Engine.Step(1.3f);
    }

    /// <summary>Every star of the level touched, which wins a Collect level.</summary>
    public static void CollectAll()
    {
        foreach (GameObject star in Items("Coin"))
        {
            Engine.Trigger(Player, star);
        }
    }

    /// <summary>The newest effect on the canvas: a tip or a confirm window.</summary>
    public static Transform LastEffect()
    {
        Transform effects = View<UICanvas>().gird_Effect;
        return effects.GetChild(effects.childCount - 1);
    }

    public static string TipText()
    {
        return Find(LastEffect(), "txt_tipsInfo").GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>Clicks the sure button of the newest confirm window.</summary>
    public static void Sure()
    {
        Find(LastEffect(), "Btn_Sure").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
    }
}
