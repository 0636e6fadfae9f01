/*
 * Runs the start screen. Show fetches GameModel and calls Loading to set the sign-in button and
 * tip, the task tip, the Android share and comment buttons, and the easy button's animation, then
 * tweens the parts in. Hide tweens them out, and CloseView restores their saved positions. Click
 * handlers set gModel.gameDifficulty or open pop-up planes, and most send an event to another
 * screen and hide this one. HandleEvent reacts to replies about sharing, comments, the sign-in tip
 * and a game link. OnApplicationPause records pause and resume times, so IsBackstage can judge a
 * return from a share before the share reward is given.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIStart : View
{
    public GameObject btn_Sign;
    public GameObject signTips;
    public GameObject taskTips;
    public GameObject btn_GoodComment;
    public GameObject btn_Share;
    public GameObject shareTips;
    public GameObject challenge;
    public GameObject challengePlane;
    public GameObject UIMedal;
    public GameObject comment;
    public GameObject commentPlane;
    public GameObject MedalPlane;
    public Transform logo;
    public Transform btnItemsRight;
    public Transform btnItemsLeft;
    public Transform startBtnItems;
    public GameObject btn_simply;
    public GameObject btn_suffering;
    private float changeTime = Consts.DOTweenTime;
    Vector3 logoPos;
    Vector3 btnItemsLeftPos;
    Vector3 btnItemsRightPos;
    Vector3 startBtnItemsPos;
    public override string Name { get { return "V_UIStart"; } }
    private bool m_IsBackstage;
    private long exitAppTime;
    private long enterAppTime;
    private GameModel gModel;
    /// <summary>
    /// True when the resume time minus the pause time is at least 3, in Saver.GetNowTime units.
    /// Example: exit 100 and enter 104 gives 4, so true. Both start at 0, so it is false until a
    /// pause and resume set them.
    /// </summary>
    public bool IsBackstage
    {
        get
        {
            if (enterAppTime - exitAppTime >= 3)
            {
                return true;
            }
            return false;
        }
    }

    //打开UI界面的一些临时设置
    private void Loading()
    {
        if (Saver.GetOpenSign())
        {
            btn_Sign.SetActive(false);
        }
        else
        {
            btn_Sign.SetActive(true);
            if (Saver.GetSignIsTime())
            {
                signTips.SetActive(true);
            }
            else
            {
                signTips.SetActive(false);
            }
        }

        taskTips.SetActive(AchieveTips());//开始界面的任务可领取提示
        #region 安卓平台取消分享与评论功能
        // On Android both buttons are hidden here and can come back only through the ES_OpenShare
        // and ES_ShowComment handlers.
        if (Application.platform == RuntimePlatform.Android)
        {
            btn_GoodComment.SetActive(false);
            btn_Share.SetActive(false);
            Saver.SwitchShare();
            if (!Saver.GetIsComment())//检测评论过了就不在检测了
            {
                Saver.IsShowComment();
            }
        }
        #endregion

        // The easy button animates only while hard mode is locked, using the same threshold of 12
        // that OnClickDifficulty checks.
        if (gModel.EasyProgress < 12)//困难模式是否解锁
        {
            btn_simply.GetComponent<Animator>().enabled = true;
        }
        else
        {
            btn_simply.GetComponent<Animator>().enabled = false;
        }

    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        gModel = GetModel<GameModel>();
        Loading();
        // Positions are captured after Loading but before the From tweens, which jump each part to
        // its offset at once.
        logoPos = logo.localPosition;
        btnItemsLeftPos = btnItemsLeft.localPosition;
        btnItemsRightPos = btnItemsRight.localPosition;
        startBtnItemsPos = startBtnItems.localPosition;
        logo.DOLocalMoveY(500, changeTime).From().SetEase(Ease.Linear).SetDelay(0.1f);//logo的动画效果
        btnItemsLeft.DOLocalMoveX(-1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.1f);
        btnItemsRight.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.1f);
        startBtnItems.DOLocalMoveX(1000, changeTime).From().SetEase(Ease.Linear).SetDelay(0.1f);
    }

    public void Hide()
    {
        logo.DOLocalMoveY(500, changeTime).SetEase(Ease.Linear);
        btnItemsLeft.DOLocalMoveX(-1000, changeTime).SetEase(Ease.Linear);
        btnItemsRight.DOLocalMoveX(1000, changeTime).SetEase(Ease.Linear);
        // All four tweens share one duration, so only this one calls CloseView.
        startBtnItems.DOLocalMoveX(1000, changeTime).SetEase(Ease.Linear).OnComplete(CloseView);
    }

    private void CloseView()
    {
        this.gameObject.SetActive(false);
        logo.localPosition = logoPos;
        btnItemsLeft.localPosition = btnItemsLeftPos;
        btnItemsRight.localPosition = btnItemsRightPos;
        startBtnItems.localPosition = startBtnItemsPos;
    }

    /// <summary>
    /// Returns true at the first task that is not yet claimed and whose saved progress meets its
    /// goal. The bound Count + 1 lets i reach Count, so TaskInfo is indexed by task IDs. Example:
    /// Count 5 checks IDs 2, 3, 4 and 5.
    /// </summary>
    private bool AchieveTips()
    {
        bool isTips = false;
        for (int i = 2; i < Game.Instance.StaticData.TaskInfo.Count + 1; i++)//这里的i从2开始，1是新手引导的任务ID
        {
            //如果没有可以领取的，判断每个任务里面是否有可领取，isTips初值为false
            if (!Saver.GetTaskIsGetOk(i))
            {
                int Int_MaxProgress = Game.Instance.StaticData.TaskInfo[i].taskGoalProgress;
                if (Saver.GetEachTaskProgress(Game.Instance.StaticData.TaskInfo[i].name) >= Int_MaxProgress)
                {
                    isTips = true;
                    break;
                }
            }
        }
        return isTips;
    }

    /// <summary>
    /// Does not set the difficulty. OnClickEasy and OnClickDifficulty set it first, and a direct
    /// call keeps the last mode chosen.
    /// </summary>
    public void OnClickStart()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        SendEvent("E_UISelectLevel");
        Hide();
    }
    public void OnClickEasy()
    {
        gModel.gameDifficulty = DifficultyMode.Easy;
        OnClickStart();
    }
    public void OnClickDifficulty()
    {
        if (gModel.EasyProgress < 12)
        {
            TipsEffectArgs tipsargs = new TipsEffectArgs();
            tipsargs.tipsInfo = "通关普通模式12关后解锁";
            SendEvent("E_TipsEffect", tipsargs);
        }
        else
        {
            gModel.gameDifficulty = DifficultyMode.Difficulty;
            OnClickStart();
        }

    }
    public void OnClickStartChallenge()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        gModel.gameDifficulty = DifficultyMode.Difficulty;
        // Random.Range with int bounds excludes the maximum, so the level ID is 101 to 105, always
        // played in Difficulty mode.
        int random = UnityEngine.Random.Range(101, 106);
        StartLevelArgs glArgs = new StartLevelArgs();
        glArgs.LevelID = random;
        SendEvent("E_GameStart", glArgs);
        Saver.SetCanChallenge(1);//今日已经领取
        challenge.SetActive(false);
        Hide();
    }
    public void OnClickchallengeOfDay()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        challenge.SetActive(true);
        // The close tween leaves the scale at zero, so it is reset to one first. Otherwise
        // From(zero) would animate from zero to zero.
        challengePlane.transform.localScale = Vector3.one;
        challengePlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).From().SetEase(Ease.OutBack);
    }
    public void OnClickChallengeBack()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        // The plane shrinks to zero and only then is deactivated.
        challengePlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).SetEase(Ease.InQuart).OnComplete(CloseChallengePlane);
    }
    private void CloseChallengePlane()
    {
        challenge.SetActive(false);
    }
    public void OnClickSignIn()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Hide();
        SendEvent("E_UISignIn");
    }
    public void OnClickGarage()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        SendEvent("E_UISelectCar");
        Hide();
    }
    public void OnClickSetting()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        SendEvent("E_Setting");
    }
    public void OnClickComment()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        comment.SetActive(true);
        // Init runs on every opening, so the comment panel is refreshed each time.
        comment.GetComponent<UIGoodComment>().Init(); //重新调用界面操作
        commentPlane.transform.localScale = Vector3.one;
        commentPlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).From().SetEase(Ease.OutBack);
    }
    public void OnClickCommentBack()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        commentPlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).SetEase(Ease.InQuart).OnComplete(CloseCommentPlane);
    }
    private void CloseCommentPlane()
    {
        comment.SetActive(false);
    }
    public void OnClickShare()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        UIMedal.SetActive(true);
        // Loading runs on every opening, like the comment panel's Init.
        UIMedal.GetComponent<UIMedal>().Loading();
        MedalPlane.transform.localScale = Vector3.one;
        MedalPlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).From().SetEase(Ease.OutBack);
    }
    public void OnClickShareBack()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        MedalPlane.transform.DOScale(Vector3.zero, Consts.DOTweenTime).SetEase(Ease.InQuart).OnComplete(CloseSharePlane);
    }
    private void CloseSharePlane()
    {
        UIMedal.SetActive(false);
    }
    public void OnClickTask()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Hide();
        SendEvent("E_UITask");
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UIStart");
        AttentionEvents.Remove("ES_OpenShare");
        AttentionEvents.Remove("ES_ShowComment");
        AttentionEvents.Remove("E_SignTipsClose");
        AttentionEvents.Remove("ES_CommentBack");
        AttentionEvents.Remove("ES_GameLinkBack");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIStart");
        AttentionEvents.Add("ES_OpenShare");
        AttentionEvents.Add("ES_ShowComment");
        AttentionEvents.Add("E_SignTipsClose");
        AttentionEvents.Add("ES_CommentBack");
        AttentionEvents.Add("ES_GameLinkBack");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIStart":
                Show();
                break;
            case "ES_OpenShare":
                btn_Share.SetActive(true);
                if (Saver.GetFirstShare())//是否是每日第一次分享，确定分享界面小红点的显示
                {
                    shareTips.SetActive(true);
                }
                else
                {
                    shareTips.SetActive(false);
                }
                break;
            case "ES_ShowComment":
                btn_GoodComment.SetActive(true);
                break;
            // Sent by the sign-in panel after a claim. The button goes too if that claim finished
            // the seven days.
            case "E_SignTipsClose":
                signTips.SetActive(false);
                if (Saver.GetOpenSign())
                {
                    btn_Sign.SetActive(false);
                }
                break;
            case "ES_CommentBack":
                // Pays Consts.CommentAward coins, hides the comment button and saves comment state
                // 3. Loading skips the comment check while GetIsComment is true.
                TipsEffectArgs tipsargs = new TipsEffectArgs();
                tipsargs.tipsInfo = "好评成功获得奖励";
                tipsargs.resCount = Consts.CommentAward.ToString();
                SendEvent("E_TipsEffect", tipsargs);
                Game.Instance.UpdateCoins(Consts.CommentAward);
                btn_GoodComment.gameObject.SetActive(false);
                Saver.SetIsComment(3);
                break;
            case "ES_GameLinkBack":
                // The link arrives as the event data and is passed to the medal panel as text.
                string link = data.ToString();
                UIMedal.GetComponent<UIMedal>().SetGameLink(link);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// True means the app is pausing into the background and false
    /// means it is resuming. The exit time is stored on pause and the enter time on resume.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            exitAppTime = Saver.GetNowTime();
            return;
        }
        enterAppTime = Saver.GetNowTime();


        //从缓存提出的开始界面分享是否成功的部分
        if (Saver.GetIsClickShare())
        {
            // A return after less than 3 time units gives neither a reward nor a thank-you tip.
            if (IsBackstage)
            {
                if (Saver.GetFirstShare())//如果是每日首次分享，显示金币奖励
                {
                    // The first-share flag is written before the coins are paid, and the share tip
                    // is then hidden.
                    Saver.SetFirstShare(1);
                    TipsEffectArgs tipsargs = new TipsEffectArgs();
                    tipsargs.tipsInfo = "每日首次分享获得奖励";
                    tipsargs.resCount = Consts.ShareAward.ToString();
                    SendEvent("E_TipsEffect", tipsargs);
                    Game.Instance.UpdateCoins(Consts.ShareAward);
                    shareTips.SetActive(false);
                }
                else
                {
                    TipsEffectArgs tipsargs = new TipsEffectArgs();
                    tipsargs.tipsInfo = "感谢您的分享";
                    SendEvent("E_TipsEffect", tipsargs);
                }
            }
            Saver.SetIsClickShare(0);
        }


        #region 安卓平台读取时间
        if (Application.platform == RuntimePlatform.Android)
        {
            Saver.GetTime();
        }
        #endregion
    }
}
