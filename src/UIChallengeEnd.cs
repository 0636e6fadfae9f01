/*
 * Shows the result screen after a challenge run. Show stores the star count and fetches the
 * GameModel, then ShowWinView closes the run HUD, fills in the coin total, run time and award
 * text, and slides the panels and buttons in with DOTween. When the score panel's slide finishes,
 * Init turns the cup white and sends a coin-fly event worth ten coins per star. A run with zero
 * stars leaves the cup gray and sends no coin fly. While the screen is active, EV_UpdateCoin
 * events refresh the shown coin total.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIChallengeEnd : View
{
    public GameObject btnItems;

    public Transform scoreInfo;
    public Transform awardInfo;
    public Transform tipsInfo;

    public Text txt_endTime;
    public Transform img_winPage_cup;
    public Transform img_gem_total;
    public Text text_coins;

    GameModel gModel;

    int starNum;

    public override string Name
    {
        get
        {
            return "V_UIChallengeEnd";
        }
    }

    public void Show(int num)
    {
        // Show has to run before ShowWinView and Init, because both read the gModel and starNum
        // values set here.
        gModel = this.GetModel<GameModel>();
        starNum = num;
        ShowWinView();
 
    }

    void ShowWinView()
    {
        SendEvent("E_UIRunClose");
        this.gameObject.SetActive(true);
        text_coins.text = Saver.GetCoin().ToString();
        txt_endTime.text = Saver.ConvertTimerFromIntToString(gModel.RunTimer);

        if (starNum > 0)
        {
            // Example: 3 stars gives text naming 3 stars and 30 coins, which matches the 10 *
            // starNum sent in Init.
            awardInfo.GetComponent<Text>().text = string.Format("本次挑战收集了{0}颗星星，奖励{1}金币！", starNum, starNum * 10);
        }
        else
        {
            awardInfo.GetComponent<Text>().text = "本次挑战没有收集到星星，下次加油哦！";
            // Gray marks a run with no stars, and Init turns the cup white again only when starNum
            // is positive.
            img_winPage_cup.GetComponent<Image>().color = Color.gray;
        }

        // From() starts each panel 1000 units to the left and slides it back to where it was
        // placed. Init is chained only to this first tween, so the coin fly starts once the score
        // panel is in place.
        scoreInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().OnComplete(Init);
        awardInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().SetDelay(0.1f);
        tipsInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().SetDelay(0.2f);

        for (int i = 0; i < btnItems.transform.childCount; i++)
        {
            // Buttons grow from zero after the panels' slide time, 0.1 s apart. With three
            // children the delays are T, T+0.1 and T+0.2, where T is Consts.DOTweenTime.
            btnItems.transform.GetChild(i).DOScale(new Vector2(0, 0), Consts.DOTweenTime).From().SetEase(Ease.OutBack).SetDelay(0.1f * i + Consts.DOTweenTime);
        }
        
    }

    void Init()
    {
        if (starNum > 0)
        {
            img_winPage_cup.GetComponent<Image>().color = Color.white;
            GoldFlyArgs goldFlyArgs = new GoldFlyArgs();
            goldFlyArgs.IsGold = true;
            goldFlyArgs.num = 10 * starNum;
            goldFlyArgs.startPos = img_winPage_cup.position;
            goldFlyArgs.target = img_gem_total.gameObject;
            SendEvent("E_GoldFly", goldFlyArgs);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickHome()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Game.Instance.LoadScene(1);
    }

    public void OnClickGarage()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        SendEvent("E_UISelectCar");
        this.Hide();
    }

    #region MVC
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EV_UpdateCoin");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EV_UpdateCoin");
    }

    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "EV_UpdateCoin")
        {
            // Coin updates are ignored while the screen is hidden, because ShowWinView reloads the
            // total from Saver each time it opens.
            if (!this.gameObject.activeSelf)
                return;
            CoinsArgs e = data as CoinsArgs;
            text_coins.text = e.TotalCoins.ToString();

        }

    }
    #endregion
}
