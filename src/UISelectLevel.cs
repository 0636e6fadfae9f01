/*
 * Shows the level grid one page at a time, in Easy or advanced mode, and starts the chosen level.
 * Assigning LevelPage runs Init, which works out the page's level numbers, unlocks levels up to
 * one past the saved progress for the current mode, shows cups and best times, sets the page
 * buttons and asks for the matching map texture. Show must fetch the GameModel before it assigns
 * LevelPage, because Init reads it. Hide slides everything away and calls CloseView when the box
 * tween ends, which puts the buttons back where Show found them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
public class UISelectLevel : View
{
    public Sprite img_cup_full, img_cup_empty;
    /// <summary>
    /// Page number, starting at 1; Init treats 5 as the last page.
    /// </summary>
    private int m_LevelPage = 1;

    public GameObject[] levelBtns;
    public GameObject box;
    public Transform levelPage_bar;

    public GameObject btn_nextPage;
    public GameObject btn_prePage;
    public GameObject btn_back;
    private float changeTime = Consts.ChangTime;
    public Text text_levelPage_world;
    public Text text_Model;

    /// <summary>
    /// Button positions captured in Show, before any tween moves them, so CloseView can undo Hide's
    /// slide-out.
    /// </summary>
    Vector3 nextPagePos, prePagePos, backPos;


    GameModel gModel;

    public delegate void EventDelegate(BaseEventData baseEvent);

    public override string Name
    {
        get { return "V_UISelectLevel"; }
    }
    /// <summary>
    /// The private setter rebuilds the page on every assignment, including ++ and -- in
    /// ChangeLevelPage.
    /// </summary>
    public int LevelPage
    {
        get { return m_LevelPage; }
        private set
        {
            m_LevelPage = value;
            Init();
        }
    }

    /// <summary>
    /// Resets the box, bar and label positions that page tweens may have moved, then fills each
    /// button for the current page.
    /// </summary>
    private void Init()
    {
        int levelID = 0;
        box.transform.localPosition = Vector3.zero;
        levelPage_bar.localScale = Vector3.one;
        text_levelPage_world.transform.localPosition = Vector3.zero;
        for (int i = 0; i < levelBtns.Length; i++)
        {
            // Init runs on every page change, so old listeners must be removed or one click would
            // start several levels.
            levelBtns[i].GetComponent<Button>().onClick.RemoveAllListeners();
            // Each page holds 12 levels: page 2, button 0 gives (2-1)*12+0+1 = 13.
            levelID = (m_LevelPage - 1) * 12 + i + 1;
            if (gModel.gameDifficulty == DifficultyMode.Easy)//简单模式 
            {
                // The next unplayed level stays open: with EasyProgress 13, levels up to 14 can be
                // clicked.
                if (levelID <= (gModel.EasyProgress + 1))
                {

                    // Copies the ID into a per-iteration local, because levelID is declared
                    // outside the loop and a lambda capturing it would see only its final value.
                    int temp_levelid = levelID;
                    levelBtns[i].GetComponent<Button>().interactable = true;
                    levelBtns[i].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnLevel(temp_levelid);
                    });
                }
                else
                {
                    levelBtns[i].GetComponent<Button>().interactable = false;
                }
                if (Saver.GetLevelCupToEasy(levelID))//简单模式
                {
                    levelBtns[i].transform.Find("img_cup").GetComponent<Image>().sprite = img_cup_full;
                }
                else
                {
                    levelBtns[i].transform.Find("img_cup").GetComponent<Image>().sprite = img_cup_empty;
                }
                levelBtns[i].transform.Find("text_timer").GetComponent<Text>().text = Saver.ConvertTimerFromIntToString(Saver.GetLevelCompleteTimeToEasy(levelID));//简单模式
            }
            else//进阶模式
            {
                if (levelID <= (gModel.GameProgress + 1))
                {

                    int temp_levelid = levelID;
                    levelBtns[i].GetComponent<Button>().interactable = true;
                    levelBtns[i].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        OnLevel(temp_levelid);
                    });
                }
                else
                {
                    levelBtns[i].GetComponent<Button>().interactable = false;
                }
                if (Saver.GetLevelCup(levelID))
                {
                    levelBtns[i].transform.Find("img_cup").GetComponent<Image>().sprite = img_cup_full;
                }
                else
                {
                    levelBtns[i].transform.Find("img_cup").GetComponent<Image>().sprite = img_cup_empty;
                }
                levelBtns[i].transform.Find("text_timer").GetComponent<Text>().text = Saver.ConvertTimerFromIntToString(Saver.GetLevelCompleteTime(levelID));
            }
            levelBtns[i].transform.Find("text_level").GetComponent<Text>().text = levelID.ToString();
        }

        // Page limits are kept only by hiding the buttons here; ChangeLevelPage itself does not
        // check them.
        if (m_LevelPage == 1)
        {
            btn_nextPage.SetActive(true);
            btn_prePage.SetActive(false);
        }
        else if (m_LevelPage == 5)
        {
            btn_nextPage.SetActive(false);
            btn_prePage.SetActive(true);

        }
        else
        {
            btn_nextPage.SetActive(true);
            btn_prePage.SetActive(true);
        }

        ChangeMapArgs args = new ChangeMapArgs { MapID = m_LevelPage };
        SendEvent("E_ChangeMapTexture", args);

    }

    /// <summary>
    /// Saves the button positions before the From() tweens move them, picks the mode hint text,
    /// opens the page saved as MapProgress, and slides the parts in after a 0.2 s delay.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        nextPagePos = btn_nextPage.transform.localPosition;
        prePagePos = btn_prePage.transform.localPosition;
        backPos = btn_back.transform.localPosition;

        gModel = GetModel<GameModel>();

        if (gModel.gameDifficulty==DifficultyMode.Easy)
        {
            text_Model.text = "普通模式下免疫碰撞同时速度较慢";
        }
        else
        { 
            text_Model.text = "进阶模式下碰撞会导致游戏结束";
        }

        LevelPage = gModel.MapProgress;
        text_levelPage_world.text = "场景 " + LevelPage;

        box.transform.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.OutCirc).SetDelay(0.2f);
        levelPage_bar.DOScale(0, changeTime).From().SetEase(Ease.OutCirc).SetDelay(0.2f);
        btn_nextPage.transform.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.2f);
        btn_prePage.transform.DOLocalMoveX(-1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.2f);
        btn_back.transform.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.2f);
    }               

    public void Hide()
    {
        levelPage_bar.DOScale(0, changeTime).SetEase(Ease.OutCirc);
        btn_nextPage.transform.DOLocalMoveX(1000, changeTime).SetEase(Ease.Linear);
        btn_prePage.transform.DOLocalMoveX(-1000, changeTime).SetEase(Ease.Linear);
        btn_back.transform.DOLocalMoveX(1000, changeTime).SetEase(Ease.Linear);
        // Only the box tween calls CloseView, so the view turns inactive when the box finishes;
        // the other tweens use the same duration.
        box.transform.DOLocalMoveX(-1000, changeTime).SetEase(Ease.OutCirc).OnComplete(CloseView);
    }
    private void CloseView()
    {
        gameObject.SetActive(false);

        // Returns the buttons Hide slid away, so the next Show's From() tweens end at the right
        // spots. Init resets the box and bar instead.
        btn_nextPage.transform.localPosition = nextPagePos;
        btn_prePage.transform.localPosition = prePagePos;
        btn_back.transform.localPosition = backPos;
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UISelectLevel");
    }

    public override void RegisterEvents()
    {

        AttentionEvents.Add("E_UISelectLevel");


    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UISelectLevel":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();

                }
                break;

        }

    }
    public void OnClickBack()
    {

        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        Hide();
        SendEvent("E_UIStart", null);
        // Leaving level select switches the map texture back to page 1.
        ChangeMapArgs args = new ChangeMapArgs { MapID = 1 };
        SendEvent("E_ChangeMapTexture", args);//回到第一张图

    }
    /// <summary>
    /// 切换赛道
    /// </summary>
    public void ChangeLevelPage(bool isNext)
    {
        if (isNext)
        {
            LevelPage++;
            box.transform.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.OutCirc);
            text_levelPage_world.transform.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.OutCirc);
        }
        else
        {
            LevelPage--;
            box.transform.DOLocalMoveX(-1000, changeTime).From().SetEase(Ease.OutCirc);
            text_levelPage_world.transform.DOLocalMoveX(-1000, changeTime).From().SetEase(Ease.OutCirc);

        }
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        // The label text changes 0.22 s later, while its slide-in is still running.
        StartCoroutine(WaitForChangeText());

    }
    IEnumerator WaitForChangeText()
    {
        yield return new WaitForSeconds(0.22f);
        text_levelPage_world.text = "场景 " + m_LevelPage;
    }
    /// <summary>
    /// Starts the level through E_GameStart, then slides this screen away.
    /// </summary>
    private void OnLevel(int levelID)
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        StartLevelArgs args = new StartLevelArgs();
        args.LevelID = levelID;
        SendEvent("E_GameStart", args);
        Hide();
    }
}
