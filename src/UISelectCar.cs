/*
 * Runs the garage screen where the player browses cars, buys them with coins or gems, and earns
 * gems by watching a rewarded video. Show loads saved balances and the current car and slides the
 * panels in; swipes or button clicks step CurShowCarID, whose setter wraps the index, saves owned
 * cars as current and sets up the buy button for unowned ones. A purchase goes out through a
 * confirmation window and comes back as E_BuyCarTips, which debits the balance and records
 * ownership. HandleEvent also toggles the view, refreshes the balance labels, shows or hides the
 * car-info panel and pays the video reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class UISelectCar : View
{

    /// <summary>
    /// Number of gems paid for each watched video; used both in the offer text and in the reward
    /// fly-in.
    /// </summary>
    public const int videoAward = 5;

    public Text text_coins, text_gems;
    public Transform img_coin_total, img_gem_total;//用于获取坐标
    //电影
    public GameObject btn_video;
    public GameObject BuyBtn, CarInfo;
    public Text txt_CarInfo;


    public Transform gird_Effect;
    /// <summary>
    /// Set from the saved current car each time Show runs; it is not updated while browsing.
    /// </summary>
    int m_SelectCarID;
    int m_CurShowCarID;
    int carCount;
    public Transform coinsPlane,btnBack;

    private float delay = 0.1f;
    /// <summary>
    /// Gate that lets only one car change run at a time; OnClickChangeCar clears it and
    /// WaitForChange sets it again.
    /// </summary>
    bool onChange = true;
    GameModel gModel;
    public override string Name
    {
        get { return "V_UISelectCar"; }
    }
    private float changeTime = Consts.DOTweenTime;

    /// <summary>
    /// Index of the car on display, with wrap-around: with carCount 4, setting 4 gives 0 and
    /// setting -1 gives 3. An owned car is saved at once as the current car. For an unowned car,
    /// the buy button shows the price from CarInfo[ID+1]: a positive price is in coins and a
    /// negative one in gems, shown as its absolute value (e.g. -30 shows 30 with the gem icon).
    /// </summary>
    public int CurShowCarID
    {
        get { return m_CurShowCarID; }
        set
        {
            m_CurShowCarID = value;
            // Subtracts carCount only once, so a step of one past either end always lands back in
            // range.
            if (m_CurShowCarID >= carCount)//轮回
            {
                m_CurShowCarID -= carCount;
            }
            if (m_CurShowCarID < 0)
            {
                m_CurShowCarID = carCount - 1;
            }

            if (Saver.GetCarOwn(m_CurShowCarID))
            {
                Saver.SetCurrentCarID(m_CurShowCarID);
                BuyBtn.SetActive(false);

            }
            else
            {
                //更改购买按钮
                int price1 = Singleton<Game>.Instance.StaticData.CarInfo[m_CurShowCarID+1].price;
                int price = 0;
                if (price1 > 0)
                {
                    price = price1;
                    BuyBtn.transform.Find("text").GetComponent<Text>().text = price.ToString();
                    BuyBtn.transform.Find("coinImg").GetComponent<Image>().overrideSprite = Resources.Load("UI/img_coin", typeof(Sprite)) as Sprite;
                }
                if (price1 < 0)
                {
                    price = -price1;
                    BuyBtn.transform.Find("text").GetComponent<Text>().text = price.ToString();
                    BuyBtn.transform.Find("coinImg").GetComponent<Image>().overrideSprite = Resources.Load("UI/img_gem", typeof(Sprite)) as Sprite;

                }
                BuyBtn.SetActive(true);

            }
        }
    }

    float startPosX = 0;
    /// <summary>
    /// Reads a horizontal swipe from the first touch: the x position is stored on Began and
    /// compared on Ended. A move of more than 28 pixels either way changes the car, so smaller
    /// drags and taps do nothing.
    /// </summary>
    void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            switch (touch.phase)
            {
                case TouchPhase.Began://手指刚刚开始接触到屏幕的那一刻
                    startPosX = touch.position.x;
                    break;
                case TouchPhase.Ended://手指刚刚离开屏幕的那一刻
                    float xDistance = touch.position.x - startPosX;
                    // A rightward swipe passes IsLeft = true, which decrements CurShowCarID and
                    // shows the previous car.
                    if (xDistance > 28f)
                    {
                        OnClickChangeCar(true);
                    }
                    if (xDistance < -28f)
                    {
                        OnClickChangeCar(false);
                    }
                    break;
            }
        }
    }

    bool IsShowCarInfo = false;

    /// <summary>
    /// Runs from the E_UISelectCar toggle. It reloads the model, balances and current car, and
    /// recomputes carCount before any browsing, because the CurShowCarID setter wraps against it.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);

        gModel = GetModel<GameModel>();

        Singleton<Game>.Instance.Sound.StopBg();
        Singleton<Game>.Instance.Sound.PlayBg("bg_garage");

        //SDK控制广告
        if (Application.platform == RuntimePlatform.Android)
        {

            // On Android the video button starts hidden and is shown only when an ES_HasShopVideo
            // event arrives.
            btn_video.SetActive(false);

            //监测玩家免费获得钻石广告
            if (Saver.GetVideoNum() < 5)
            {
                Saver.CheckHasAwardAds("shop");
            }
        }
        text_coins.text = Saver.GetCoin().ToString();
        text_gems.text = Saver.GetGem().ToString();

        m_SelectCarID = Saver.GetCurrentCarID();
        // Assigns the field directly rather than the property, so opening the screen neither saves
        // a car nor touches the buy button.
        m_CurShowCarID = m_SelectCarID;
        carCount = Singleton<Game>.Instance.StaticData.CarInfo.Count;

        BuyBtn.SetActive(false);

        // From() tweens start each panel 1000 units off to the side and move it back to where it
        // was placed.
        coinsPlane.DOLocalMoveX(-1000, changeTime).From().SetDelay(delay);
        btnBack.DOLocalMoveX(1000, changeTime).From().SetDelay(delay);
    }

    public void Hide()
    {

        gameObject.SetActive(false);
        // Closing the garage hands control back to the start screen.
        SendEvent("E_UIStart", null);
    }

    IEnumerator WaitForChange()
    {
        yield return new WaitForSeconds(Consts.ChangTime);
        onChange = true;
    }
    private void ShowVideo()
    {
        Saver.ShowVideo("shop");

    }
    /// <summary>
    /// Completes a confirmed purchase, using the same price sign rule as CurShowCarID: positive is
    /// charged in coins, negative in gems. On success it debits the balance, marks the car owned
    /// and current, hides the buy button and sends E_BuyCarDone with the ID. If funds are short,
    /// only a tip is shown. A price of zero matches neither branch, so nothing happens.
    /// </summary>
    void OnClickBuyCarSure(int carID)
    {
        int price1 = Singleton<Game>.Instance.StaticData.CarInfo[carID+1].price;
        int price = 0;
        if (price1 > 0)
        {
            price = price1;
            if (Saver.GetCoin() >= price)
            {
                Singleton<Game>.Instance.UpdateCoins(-price);
                Saver.SetCarOwn(carID);
                Saver.SetCurrentCarID(carID);


                BuyBtn.SetActive(false);
                SendEvent("E_TipsEffect", new TipsEffectArgs { tipsInfo = "购买成功" });

                SendEvent("E_BuyCarDone", carID);
            }
            else
            {
                SendEvent("E_TipsEffect", new TipsEffectArgs { tipsInfo = "金币不足，请点击左上角金币钻石图标购买" });

            }
        }
        if (price1 < 0)
        {
            price = -price1;
            if (Saver.GetGem() >= price)
            {
                Singleton<Game>.Instance.UpdateGems(-price);
                Saver.SetCarOwn(carID);
                Saver.SetCurrentCarID(carID);


                BuyBtn.SetActive(false);
                SendEvent("E_TipsEffect", new TipsEffectArgs { tipsInfo = "购买成功" });
                SendEvent("E_BuyCarDone", carID);
            }
            else
            {
                SendEvent("E_TipsEffect", new TipsEffectArgs { tipsInfo = "钻石不足，请点击左上角金币钻石图标购买" });

            }
        }
    }

    /// <summary>
    /// Buys nothing by itself. It opens a confirmation window and hands it E_BuyCarTips as the
    /// follow-up event, together with the shown car's ID.
    /// </summary>
    public void OnClickBuyCar()
    {
        Singleton<Sound>.Instance.PlayEffect("sfx_click");

        WindowTipsArgs args = new WindowTipsArgs();
        args.eventName = "E_BuyCarTips";
        args.BuyId = CurShowCarID;
        args.tipsInfo = "是否确定购买？";
        SendEvent("E_WindowTips", args);
    }

    /// <summary>
    /// Ignores calls while a previous change is still inside its Consts.ChangTime lock. Otherwise
    /// it steps the shown car, plays a sound and sends EB_ChangeShowCar with the direction.
    /// </summary>
    public void OnClickChangeCar(bool IsLeft)
    {

        //根据方向，按键内容改变，并显示车子信息
        if (!onChange) { return; }
        onChange = false;
        if (IsLeft) { CurShowCarID--; }
        else { CurShowCarID++; }

        Singleton<Game>.Instance.Sound.PlayEffect("sfx_garage_changeCar");

        SendEvent("EB_ChangeShowCar", new ChangeCarArgs { IsLeft = IsLeft });
        StartCoroutine(WaitForChange());
    }


    public void OnClickBack()
    {
        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        // Sends the toggle event this view listens for; because the view is active, HandleEvent
        // hides it.
        SendEvent("E_UISelectCar", null);
    }
    public void OnClickPlay()
    {
        Singleton<Sound>.Instance.PlayEffect("sfx_click");

        SendEvent("E_UISelectCar", null);
    }
    //商店
    public void OnClickShop()
    {

        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        SendEvent("E_UIShop", null);
    }
    //观看视频获取免费钻石
    public void OnClickVideo()
    {

        Singleton<Sound>.Instance.PlayEffect("sfx_click");

        WindowTipsArgs eventtips = new WindowTipsArgs();

        eventtips.eventName = "E_VideoTips";
        eventtips.tipsInfo = "观看一段视频即可获得" + videoAward + "钻石奖励";
        SendEvent("E_WindowTips", eventtips);
    }
    /// <summary>
    /// Must remove the same names RegisterEvents adds, so the two lists have to be kept in step.
    /// </summary>
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UISelectCar");
        AttentionEvents.Remove("EV_UpdateCoin");
        AttentionEvents.Remove("EV_UpdateGem");

        AttentionEvents.Remove("ES_HasShopVideo");
        AttentionEvents.Remove("ES_ShopVideoBack");
        AttentionEvents.Remove("E_ShowCarInfo");
        AttentionEvents.Remove("E_VideoTips");
        AttentionEvents.Remove("E_BuyCarTips");

    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UISelectCar");
        AttentionEvents.Add("EV_UpdateCoin");
        AttentionEvents.Add("EV_UpdateGem");

        AttentionEvents.Add("ES_HasShopVideo");
        AttentionEvents.Add("ES_ShopVideoBack");
        AttentionEvents.Add("E_ShowCarInfo"); 
        AttentionEvents.Add("E_VideoTips");
        AttentionEvents.Add("E_BuyCarTips");



    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            // The same event both opens and closes the screen, depending on whether it is
            // currently active.
            case "E_UISelectCar":
                if (gameObject.activeSelf)
                {

                    Hide();
                }
                else
                {

                    Show();

                }
                break;
            // The when guards skip label updates while the garage is hidden; Show reloads both
            // balances from Saver anyway.
            case "EV_UpdateCoin" when gameObject.activeSelf:
                CoinsArgs coins = data as CoinsArgs;
                text_coins.text = coins.TotalCoins.ToString();
                break;
            case "EV_UpdateGem"when gameObject.activeSelf:
                CoinsArgs gems = data as CoinsArgs;
                text_gems.text = gems.TotalGems.ToString();
                break;
            case "ES_HasShopVideo":
                btn_video.SetActive(true);
                break;

            case "ES_ShopVideoBack":
                // Counts watched videos before paying the reward. A new ad check runs only while
                // the count is still below 5, the same limit Show uses.
                Saver.SetVideoNum(Saver.GetVideoNum() + 1); //可以免费获得钻石
                //金币飞行
                GoldFlyArgs goldFly = new GoldFlyArgs();
                // IsGold false makes the fly-in a gem reward, flying from the video button to the
                // gem total icon.
                goldFly.IsGold = false;
                goldFly.num = videoAward;
                goldFly.startPos = btn_video.transform.position;
                goldFly.target = img_gem_total.gameObject;
                SendEvent("E_GoldFly", goldFly);

                btn_video.SetActive(false);
                //检测玩家免费获得钻石广告
                if (Saver.GetVideoNum() < 5)
                {
                    Saver.CheckHasAwardAds("shop");
                }
                break;
            // Each event toggles the info panel. Opening resets its scale to one first, so the
            // From() tween always grows it from 0 to full size, then shows the level from
            // CarInfo[ID+1].
            case "E_ShowCarInfo":
                int ID = (int)data;
                if (IsShowCarInfo == false)
                {
                    IsShowCarInfo = true;
              
                    CarInfo.transform.localScale = Vector3.one;
                    CarInfo.SetActive(true);
                    CarInfo.transform.DOScale(0, 0.6f).From();
                    txt_CarInfo.text = "汽车等级：" + (Singleton<Game>.Instance.StaticData.CarInfo[ID+1].level);




                }
                else
                {
                    IsShowCarInfo = false;
                    CarInfo.SetActive(false);

                }


                break;
            case "E_VideoTips":

                ShowVideo();
                break;
            case "E_BuyCarTips":
              // The data is the car ID that OnClickBuyCar put into the confirmation window's
              // BuyId.
              int carId = (int)data;
              OnClickBuyCarSure(carId);
              break;
        }

    }

}
