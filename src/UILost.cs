/*
 * Shows the screen after a failed level. On Android, Show hides both video panels and asks Saver
 * about the failed and end video awards; the ES_HasFailVideo and ES_HasEndVideo events then reveal
 * each panel. The video buttons call Saver.ShowVideo, and the matching back events respond in one
 * of two ways. The end video flies Consts.EndVideoAwardCoins coins to the coin total. The failed
 * video sets SlowDown on the GameModel and restarts the same level. The restart, home and garage
 * buttons leave the screen, and coin updates refresh the total only while the screen is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UILost : View
{
    public GameObject slowPlane;
    public GameObject videoPlane;
    public GameObject btnItems;

    public Transform slowInfo;
    public Transform giftInfo;
    public Transform videoInfo;
    public Transform img_gem_total;
    public Text text_coins;

    GameModel gModel;

    public override string Name
    {
        get
        {
            return "V_UILost";
        }
    }

    public void Show()
    {
        gModel = this.GetModel<GameModel>();

        // On other platforms the panels keep their current active state and no award check is
        // made.
        if (Application.platform == RuntimePlatform.Android)
        {
            slowPlane.SetActive(false);
            videoPlane.SetActive(false);
            Saver.CheckHasAwardAds("failed");
            Saver.CheckHasAwardAds("end");
        }  

        ShowLostView();

    }

    void ShowLostView()
    {
        SendEvent("E_UIRunClose");
        this.gameObject.SetActive(true);
        text_coins.text = Saver.GetCoin().ToString(); 

        // Panels slide in from 1000 units to the left, 0.1 s apart. The buttons scale in at the
        // same time with their own 0.1 s stagger, without waiting for the panels.
        slowInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From();
        giftInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().SetDelay(0.1f);
        videoInfo.DOLocalMoveX(-1000, Consts.DOTweenTime).From().SetDelay(0.2f);
 
        for(int i=0;i<btnItems.transform.childCount;i++)
        {
            btnItems.transform.GetChild(i).DOScale(new Vector2(0, 0), Consts.DOTweenTime).From().SetEase(Ease.OutBack).SetDelay(0.1f * i);
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void OnClickRestart()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        StartLevelArgs startLevelArgs = new StartLevelArgs();
        // Uses the level index held in the GameModel, so restart replays the level that was just
        // lost.
        startLevelArgs.LevelID = gModel.PlayLevelIndex;
        SendEvent("E_GameStart", startLevelArgs);
        this.Hide();
    }

    public void OnClickAwardVideo()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Saver.ShowVideo("end");
    }

    public void OnClickFailedVideo()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Saver.ShowVideo("failed");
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
        AttentionEvents.Remove("ES_HasFailVideo");
        AttentionEvents.Remove("ES_HasEndVideo");
        AttentionEvents.Remove("ES_EndVideoBack");
        AttentionEvents.Remove("ES_FailedVideoBack");
        AttentionEvents.Remove("EV_UpdateCoin");

    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("ES_HasFailVideo");
        AttentionEvents.Add("ES_HasEndVideo");
        AttentionEvents.Add("ES_EndVideoBack");
        AttentionEvents.Add("ES_FailedVideoBack");
        AttentionEvents.Add("EV_UpdateCoin");

    }

    public override void HandleEvent(string eventName, object data)
    {
        if (eventName == "EV_UpdateCoin")
        {
            if (!this.gameObject.activeSelf)
                return;
            CoinsArgs e = data as CoinsArgs;
            text_coins.text = e.TotalCoins.ToString();

        }
        else if (eventName == "ES_HasFailVideo")
        {
            slowPlane.SetActive(true);
        }
        else if (eventName == "ES_HasEndVideo")
        {
            videoPlane.SetActive(true);
        }
        else if (eventName == "ES_EndVideoBack")
        {
            // While the screen is hidden this event sends no coin fly and leaves the panel as it
            // is.
            if (!this.gameObject.activeSelf)
                return;
            GoldFlyArgs goldFlyArgs = new GoldFlyArgs();
            goldFlyArgs.IsGold = true;
            goldFlyArgs.num = Consts.EndVideoAwardCoins;
            goldFlyArgs.startPos = videoPlane.transform.position;
            goldFlyArgs.target = img_gem_total.gameObject;
            SendEvent("E_GoldFly", goldFlyArgs);
            // Hides the offer once its reward has been sent, so the same panel cannot be used
            // again on this showing.
            videoPlane.SetActive(false);
        }
        else if (eventName == "ES_FailedVideoBack")
        {
            // SlowDown is set before the restart so the new run begins with it; UIPause reads the
            // flag to resume at a time scale of 0.75.
            gModel.SlowDown = true;
            OnClickRestart();
        }
        
    }
    #endregion
}
