/*
 * Drives the in-run HUD. Show switches the game to the CountDown state, resets the timer and star
 * count, and loads the best time for the current level and difficulty. It then starts two
 * coroutines side by side. DisplayCount shows 3, 2, 1 and sends E_CountDownComplete, while
 * UpdateLevelInfo animates the level title and goal for the GameModel's level mode. FixedUpdate
 * adds time only in the Run state and writes it to GameModel.RunTimer, where the end screens read
 * it. Events close or reopen the HUD, advance the star counter, and fly a cup to the HUD cup icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIRun : View
{
    public GameObject CountDown;
    public GameObject levelInfo;
    public GameObject levelTitle;
    public GameObject goalTitle;
    public GameObject img_cup;

    public GameObject img_targetNum;
    public Text txt_targetNum;

    public Text text_level;
    public Text text_goal;
    public Text text_countDown;
    public Text text_timer;
    public Text text_BestTimer;
    float runTimer;
    GameModel gModel;
    float savedTime;
    int targetNum = 0;

    private float tNumDOScale = 1.28f;

    public override string Name
    {
        get
        {
            return "V_UIRun";
        }
    }

    private void FixedUpdate()
    {
        if (Game.Instance.gState != GameState.Run)
            return;          

        // Inside FixedUpdate, Time.deltaTime is the fixed step, so the timer counts scaled game
        // time. At time scale 0 FixedUpdate does not run, and at 0.75 it runs less often per real
        // second.
        runTimer += Time.deltaTime;
        text_timer.text = Saver.ConvertTimerFromIntToString(runTimer);
        gModel.RunTimer = runTimer;
    }
    IEnumerator UpdateLevelInfo()
    {
        img_targetNum.SetActive(false);
        levelInfo.SetActive(false);
        // Moves the goal text back to x 0, since the previous showing ended with it at 100.
        text_goal.transform.DOLocalMoveX(0, 0.1f);
        text_level.text = "关卡 " + gModel.PlayLevelIndex;
        switch (gModel.levelMode)
        {
            case LevelMode.Collect:
                text_goal.text = "收集 " + gModel.PassStarNeed.ToString() + " 星星通关";
                img_targetNum.SetActive(true);
                // Starts at 0/N because Show reset targetNum; each E_ShowTargetNum event advances
                // it.
                txt_targetNum.text = targetNum + "/" + gModel.PassStarNeed;
                break;
            case LevelMode.Rush:
                text_goal.text = "到达目标通关";
                break;
            case LevelMode.Trap:
                text_goal.text = gModel.PassStarNeed.ToString();
                text_goal.text = "收集星星获得金币奖励";
                text_level.text = "每日挑战";
                break;
        }

        // Timeline: the title appears at 0.6 s, holds for 2 s, fades out over 0.6 s and is hidden
        // 3.2 s after Show, overlapping the 1.2 s countdown.
        yield return new WaitForSeconds(0.6f);
        levelInfo.SetActive(true);
        levelTitle.transform.DOLocalMoveX(-1000, 0.6f).From();
        goalTitle.GetComponent<Image>().DOFade(1, 0.6f);
        text_goal.DOFade(1, 0.6f);
        text_goal.transform.DOLocalMoveX(-100, 0.6f).From();
        yield return new WaitForSeconds(2);
        goalTitle.GetComponent<Image>().DOFade(0, 0.6f);
        text_goal.transform.DOLocalMoveX(100, 0.6f);
        text_goal.DOFade(0, 0.6f);
        yield return new WaitForSeconds(0.6f);
        levelInfo.SetActive(false);
    }

    IEnumerator DisplayCount()
    {
 
        // Each of 3, 2 and 1 is shown for 0.4 s, so the countdown completes 1.2 s after Show.
        var count = 3;
        while (count > 0)
        {
            text_countDown.text = count.ToString();
            count--;
            yield return new WaitForSeconds(0.4f);
            if (count <= 0) break;
        }
        CountDown.SetActive(false);
        SendEvent("E_CountDownComplete");

        if (img_targetNum.activeSelf)
        {
            // Pulses the star counter only when UpdateLevelInfo activated it, which happens in
            // Collect mode alone.
            img_targetNum.transform.DOScale(new Vector3(tNumDOScale, tNumDOScale, tNumDOScale), 0.26f).From();
        }
 
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        Game.Instance.ChangeGameState(GameState.CountDown);
        gModel = this.GetModel<GameModel>();      
        CountDown.SetActive(true);
        runTimer = 0;
        targetNum = 0;

        text_timer.text = "00:00";

        StartCoroutine(DisplayCount());
        StartCoroutine(UpdateLevelInfo());

        if (gModel.gameDifficulty == DifficultyMode.Easy)
        {
            savedTime = Saver.GetLevelCompleteTimeToEasy(gModel.PlayLevelIndex);
        }
        else
        {
            savedTime = Saver.GetLevelCompleteTime(gModel.PlayLevelIndex);
        }        
        // A stored time of 0 means no record exists, so the best-time label is left empty.
        if (savedTime == 0)
        {
            text_BestTimer.text = "";
        }
        else
        {
            text_BestTimer.text = "个人纪录："+ Saver.ConvertTimerFromIntToString(savedTime)+"秒";
        }
        Game.Instance.Sound.StopBg();
        Game.Instance.Sound.PlayEffect("sfx_ready");

        // Resets the HUD cup to the empty sprite; the E_CupFly animation swaps in the filled
        // sprite when the cup lands.
        img_cup.GetComponent<Image>().overrideSprite = Resources.Load("UI/img_cup_small_empty", typeof(Sprite)) as Sprite;
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickPause()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        SendEvent("E_UIPause", null);
    }

    #region MVC
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIRunClose");
        AttentionEvents.Remove("E_UIRun");
        AttentionEvents.Remove("E_ShowTargetNum");
        AttentionEvents.Remove("E_CupFly");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIRunClose");
        AttentionEvents.Add("E_UIRun");
        AttentionEvents.Add("E_ShowTargetNum");
        AttentionEvents.Add("E_CupFly");
    }

    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "E_UIRunClose")
        {
            Hide();
        }
        else if (eventName == "E_UIRun")
        {
            Show();
        }
        else if(eventName == "E_ShowTargetNum")
        {
            // Each event adds one star. Example: with PassStarNeed 5, the third event shows 3/5.
            targetNum++;
            txt_targetNum.text = targetNum + "/" + gModel.PassStarNeed;
            img_targetNum.transform.DOScale(new Vector3(tNumDOScale, tNumDOScale, tNumDOScale), 0.26f).From();
        }
        else if (eventName == "E_CupFly")
        {
            // Cup timeline: it grows to 1.6 from 0.3 s to 0.7 s and shrinks back from 0.7 s to 1.3
            // s. It moves to the HUD cup from 0.6 s to 1.3 s, where completion sets the filled
            // sprite. It is destroyed at 1.4 s, after the move ends.
            GameObject cupObj = GameObject.Instantiate(Resources.Load("Effect/UIFX/CupFly", typeof(GameObject))) as GameObject;
            cupObj.transform.SetParent(this.transform);
            // Set after parenting, so the cup starts 68 units above this HUD's origin.
            cupObj.transform.localPosition = new Vector3(0, 68, 0);
            cupObj.transform.localScale = Vector3.one;
            cupObj.transform.DOScale(new Vector3(1.6f,1.6f,1.6f), 0.4f).SetEase(Ease.Linear).SetDelay(0.3f);
            cupObj.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.InQuart).SetDelay(0.7f);
            cupObj.transform.DOLocalMove(img_cup.transform.localPosition, 0.7f)
                .SetEase(Ease.InQuart)
                .SetDelay(0.6f)
                .OnComplete(()=> {
                    img_cup.GetComponent<Image>().overrideSprite = Resources.Load("UI/img_cup_small", typeof(Sprite)) as Sprite;
                });
            GameObject.Destroy(cupObj, 1.4f);
        }
    }
    #endregion

}
