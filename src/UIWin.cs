/*
 * Win panel. On Android, Show hides the video panel and asks Saver to check for an end-of-level
 * ad. ShowWinView then closes the running UI, fills in totals and time, and animates the score
 * group and buttons in. Rewards are not added here but sent as E_GoldFly requests: the cup coins
 * after the score slide, the new-record gems after the badge animation, and the video coins when
 * the ad returns. The buttons restart the level, advance, go home or open the garage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class UIWin : View
{
    public GameObject videoPlane;
    public GameObject btnItems;
    public GameObject btn_nextLevel;
    public Transform scoreInfo, videoInfo;
    public Text txt_endTime;
    public Transform img_winPage_cup, img_gold_total, img_gem_total;
    public Text text_coins, text_gems;
    public GameObject newRecord;
    GameModel gModel;
    public override string Name
    {
        get { return Consts.V_UIWin; }
    }

    public void Show()
    {
        gModel = GetModel<GameModel>();

        // On Android the video panel starts hidden and reappears only when ES_HasEndVideo arrives.
        // On other platforms it keeps its previous state.
        if(Application.platform == RuntimePlatform.Android)
        {
            videoPlane.SetActive(false);
            Saver.CheckHasAwardAds("end");
        }


        ShowWinView();
    }
    void ShowWinView()
    {
        SendEvent(Consts.E_UIRunClose, null);
        gameObject.SetActive(true);
        newRecord.SetActive(false);
        text_coins.text = Saver.GetCoin().ToString();
        text_gems.text = Saver.GetGem().ToString();
        txt_endTime.text = Saver.ConvertTimerFromIntToString(gModel.RunTimer);
        // The cup starts gray and turns white in GetCupAwardCoins only if a cup was earned.
        img_winPage_cup.GetComponent<Image>().color = Color.gray;

        // GetCupAwardCoins is chained to the end of this slide, so the cup reward begins after the
        // score info has moved in.
        scoreInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().OnComplete(GetCupAwardCoins);
        videoInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().SetDelay(0.1f);

        // Level 60 counts as the last level: the next button is hidden and a completion tip for
        // the current difficulty is sent.
        if (gModel.PlayLevelIndex == 60)
        {
            string winInfo = "";

            if (gModel.gameDifficulty == DifficultyMode.Easy)
            {
                winInfo = "恭喜您已通关普通模式关卡！";
            }
            else
            {
                winInfo = "恭喜您已通关进阶模式关卡！";
            }
            btn_nextLevel.SetActive(false);
            //发送通关特效显示
            TipsEffectArgs args = new TipsEffectArgs();
            args.tipsInfo = winInfo;
            SendEvent(Consts.E_TipsEffect, args);
        }
        else
        {
            btn_nextLevel.SetActive(true);
        }

        for (int i = 0; i < btnItems.transform.childCount; i++)
        {
            // Buttons pop in one by one. Child i starts at 0.1*i + DOTweenTime seconds, so child 2
            // starts at 0.2 s plus DOTweenTime, after the score slide ends.
            btnItems.transform.GetChild(i).DOScale(new Vector2(0, 0), Consts.DOTweenTime).SetEase(Ease.OutBack).SetDelay(0.1f * i + Consts.DOTweenTime).From();
        }

        //新纪录
        if (gModel.IsNewRecord)
        {
            newRecord.SetActive(true);
            // The record badge shrinks from 3x to its normal size over 1 second with InBack
            // easing, and then the gem reward is sent.
            newRecord.transform.DOScale(new Vector3(3, 3, 3), 1.0f).SetEase(Ease.InBack).From().OnComplete(GetnewRecordGems);
        }
    }

    void GetCupAwardCoins()
    {
        // With no cup earned, the cup stays gray and no coins are sent.
        if (!gModel.IsGotCup)
            return;


        img_winPage_cup.GetComponent<Image>().color = Color.white;
        GoldFlyArgs gold = new GoldFlyArgs();
        gold.IsGold = true;
        gold.num = Consts.CupAwardCoins;
        gold.startPos = img_winPage_cup.position;
        gold.target = this.img_gold_total.gameObject;
        SendEvent(Consts.E_GoldFly, gold);
    }

    void GetnewRecordGems()
    {

        GoldFlyArgs gold = new GoldFlyArgs();
        gold.IsGold = false;
        gold.num = Consts.newRecordAwardGems;
        gold.startPos = newRecord.transform.position;
        gold.target = this.img_gem_total.gameObject;
        SendEvent(Consts.E_GoldFly, gold);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickRestart()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        StartLevelArgs args = new StartLevelArgs();
        // Replays the same level through E_GameStart, which runs GameStartCommand for that level
        // ID.
        args.LevelID = gModel.PlayLevelIndex;
        SendEvent(Consts.E_GameStart, args);
        Hide();
    }

    public void OnClickHome()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        // Home reloads scene 1 instead of switching panels.
        Singleton<Game>.Instance.LoadScene(1);
    }

    public void OnClickGarage()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        SendEvent(Consts.E_UISelectCar);
        Hide();
    }

    public void OnClickNextLevel()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        StartLevelArgs args = new StartLevelArgs();
        // The next level is PlayLevelIndex + 1. At level 60 this button is hidden.
        args.LevelID = gModel.PlayLevelIndex + 1;
        SendEvent(Consts.E_GameStart, args);
        Hide();
    }

    public void OnClickAwardVideo()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        Saver.ShowVideo("end");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.ES_HasEndVideo);
        AttentionEvents.Remove(Consts.ES_EndVideoBack);
        AttentionEvents.Remove(Consts.EV_UpdateCoin);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.ES_HasEndVideo);
        AttentionEvents.Add(Consts.ES_EndVideoBack);
        AttentionEvents.Add(Consts.EV_UpdateCoin);
    }

    public override void HandleEvent(string eventName, object data)
    {
        CoinsArgs args;
        switch (eventName)
        {
            case Consts.EV_UpdateCoin:
                if (!gameObject.activeSelf) return;
                args = data as CoinsArgs;
                text_coins.text = args.TotalCoins.ToString();
                break;
            case Consts.ES_HasEndVideo:
                videoPlane.SetActive(true);
                break;
            case Consts.ES_EndVideoBack:
                // The video reward is ignored while the panel is hidden. Otherwise coins fly from
                // the video panel, and the panel is then hidden.
                if (!gameObject.activeSelf) return;
                GoldFlyArgs gold = new GoldFlyArgs();
                gold.IsGold = true;
                gold.num = Consts.EndVideoAwardCoins;
                gold.startPos = videoPlane.transform.position;
                gold.target = this.img_gold_total.gameObject;
                SendEvent(Consts.E_GoldFly, gold);
                videoPlane.SetActive(false);
                break;
            default:
                break;
        }
    }
}
