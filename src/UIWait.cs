/*
 * Pre-run panel, shown on E_StartLevel. It puts the game in the Wait state, shows tutorial tips
 * only at low EasyProgress, and displays the saved best time for the current level and difficulty.
 * The check button toggles a map view (CheckMap) and its return (CheckBack), swapping the button
 * sprite each time. Starting hides the panel and sends E_UIRun.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIWait : View
{

    public GameObject txtItems;
    public Text txt_LevelCompleteTime;
    public GameObject but_Check;
    public GameObject cameraTips;
    public GameObject guideTips;
    /// <summary>
    /// True while the map view is active. Every Show resets it to false.
    /// </summary>
    bool IsCheck;//是否按下查看地图
    bool IsBack;//使用 
    float savedTime;

    GameModel gModel;

    public override string Name
    {
        get { return Consts.V_UIWait; }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Singleton<Game>.Instance.ChangeGameState(GameState.Wait);
        gModel = GetModel<GameModel>();
        // For example, EasyProgress 3 shows the camera tip but hides the guide tip. At 5 or more,
        // both are hidden.
        if (gModel.EasyProgress < 5)
        {
            cameraTips.SetActive(true);
        }
        else
        {
            cameraTips.SetActive(false);
        }

        if (gModel.EasyProgress < 2)
        {
            guideTips.SetActive(true);
        }
        else
        {
            guideTips.SetActive(false);
        }
        txtItems.SetActive(true);

        IsCheck = false;


        if (gModel.gameDifficulty == DifficultyMode.Easy)
        {
            // Best times are stored apart per difficulty; Easy mode reads the Easy record.
            savedTime = Saver.GetLevelCompleteTimeToEasy(gModel.PlayLevelIndex);
        }
        else
        {
            savedTime = Saver.GetLevelCompleteTime(gModel.PlayLevelIndex);
        }

        // A saved time of 0 means no record exists, so the label is cleared.
        if (savedTime == 0)
        {
            txt_LevelCompleteTime.text = "";
        }
        else
        {
            txt_LevelCompleteTime.text = "最佳成绩：" + Saver.ConvertTimerFromIntToString(savedTime) + "秒";
        }

        // Show always resets the button to the unchecked sprite, to match IsCheck being false.
        but_Check.GetComponent<Image>().overrideSprite = Resources.Load("UI/Check", typeof(Sprite)) as Sprite;


    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickCheckMap()
    {
        if (!IsCheck)
        {
            IsCheck = true;
            txtItems.SetActive(false);
            cameraTips.SetActive(false);
            guideTips.SetActive(false);

            but_Check.GetComponent<Image>().overrideSprite = Resources.Load("UI/Check2", typeof(Sprite)) as Sprite;
            Singleton<Game>.Instance.ChangeGameState(GameState.CheckMap);

        }
        else
        {
            IsCheck = false;
            // Leaving the map view restores only txtItems. The two tip objects stay hidden until
            // the next Show.
            txtItems.SetActive(true);

            but_Check.GetComponent<Image>().overrideSprite = Resources.Load("UI/Check", typeof(Sprite)) as Sprite;
            Singleton<Game>.Instance.ChangeGameState(GameState.CheckBack);
        }
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
    }

    public void OnClickStartGame()
    {
        // The panel hides first, then E_UIRun hands control to whichever view handles it.
        Hide();
        SendEvent(Consts.E_UIRun);
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_StartLevel);
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_StartLevel);
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_StartLevel:
                Show();
                break;
            default:
                break;
        }
    }
}
