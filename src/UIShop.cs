/*
 * Runs the shop panel: it shows the coin and gem totals, badges the four gem packs by
 * first-purchase state, and starts purchases. Button i calls OnClickBuy with key i+1. Keys 1 to 4
 * go to Saver.DoPay, and keys 5 and 6 ask for confirmation through E_WindowTips. HandleEvent turns
 * ES_BuyDiams into BuyDiams and E_BuyGoldTips into BuyGoldSure; each grants currency and sends an
 * E_GoldFly animation. Show and Hide scale the grid children with DOTween, and Hide deactivates
 * the panel through a coroutine 0.6 s later.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// UI商店界面
/// </summary>
public class UIShop : View
{
    public GameObject tips;
    public Text txt_tips;

    public Button[] buyItems;
    public Image[] hotTips;
    public Text[] txt_hotTips;

    public Transform grid;

    /// <summary>
    /// Parallel arrays read at payKey - 1, so key 2 means 198 gems for a price of 18.
    /// </summary>
    private int[] gemsNum = new int[] { 60, 198, 380, 888 };//钻石购买数量
    private int[] gemsPrice = new int[] { 6, 18, 32, 68 };//钻石价格

    /// <summary>
    /// Parallel arrays read at key - 5, so key 5 means 100 coins for 10 gems.
    /// </summary>
    private int[] coinsNum = new int[] { 100, 1000 };//金币购买数量
    private int[] coinsPrice = new int[] { 10, 100 };//金币所需钻石

    public Text text_coins;
    public Text text_gems;

    public Transform img_coin_total;
    public Transform img_gems_total;

    /// <summary>
    /// Scratch values that OnClickBuy, BuyDiams and BuyGoldSure overwrite on each call.
    /// </summary>
    private int buyDiamsNum;
    private int buyDiamsPrice;
    private int buyCoinsNum;

    string productId = "";
    string productName = "";
    string productDesc = "";


    public override string Name
    {
        get
        {
            return "V_UIShop";
        }
    }

    public void Init()
    {
        tips.SetActive(false);

        text_coins.text = Saver.GetCoin().ToString();
        text_gems.text = Saver.GetGem().ToString();

        Saver.IsCanPay();
        Saver.IsShowAdTip();

        for (int i = 0; i < buyItems.Length; i++)
        {
            int index = i + 1;
            // Init runs on every Show and after every gem purchase, so clearing first keeps one
            // listener per button instead of stacking duplicate buy calls.
            buyItems[i].onClick.RemoveAllListeners();
            // The lambda captures the per-iteration copy index; capturing the shared loop variable
            // i would hand every button the value it holds after the loop.
            buyItems[i].onClick.AddListener(delegate { OnClickBuy(index); });
          

            // Slot 0 uses the "first" or "hot" sprite and slot 3 the "first" or "best" sprite;
            // slots 1 and 2 hide their badge object once first pay is gone.
            switch (i)
            {
                case 0:
                    if (Saver.GetFirstPay(index))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充只需1元\n获得钻石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得钻石";
                        hotTips[i].overrideSprite = Resources.Load("hot", typeof(Sprite)) as Sprite;
                    }

                    continue;
                case 1:
                case 2:
                    if (Saver.GetFirstPay(index))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充双倍\n获得钻石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得钻石";
                        hotTips[i].gameObject.SetActive(false);
                    }

                    continue;
                case 3:
                    if (Saver.GetFirstPay(index))
                    {
                        hotTips[i].overrideSprite = Resources.Load("first", typeof(Sprite)) as Sprite;
                        txt_hotTips[i].text = "首充双倍\n获得钻石";
                    }
                    else
                    {
                        txt_hotTips[i].text = "获得钻石";
                        hotTips[i].overrideSprite = Resources.Load("best", typeof(Sprite)) as Sprite;
                    }
                    continue;
                default:
                    continue;
            }
        }


    }

    /// <summary>
    /// Grants gems for a pack, reading the first-pay flag before changing it. Key 3 on first pay
    /// gives 760 gems at price 32, later 380 at 32. Key 1 on first pay gives 60 gems at price 1
    /// instead of doubling.
    /// </summary>
    public void BuyDiams(int payKey)
    {
        buyDiamsPrice = gemsPrice[payKey - 1];
        if (Saver.GetFirstPay(payKey))
        {
            buyDiamsNum =  gemsNum[payKey - 1] * 2;
            // Runs only on the first-pay branch, after the doubled amount has already been
            // computed from the old flag.
            Saver.SetFirstPay(payKey, 1);
            if (payKey == 1)
            {
                buyDiamsPrice = 1;
                buyDiamsNum =  gemsNum[payKey - 1];
            }
        }
        else
        {
            buyDiamsNum =  gemsNum[payKey - 1];
        }

        GoldFlyArgs ARGS = new GoldFlyArgs();
        ARGS.IsGold = false;
        ARGS.num = buyDiamsNum;
        // The fly animation starts from the button that belongs to this pack.
        ARGS.startPos = buyItems[payKey - 1].transform.position;
        ARGS.target = img_gems_total.gameObject;
        SendEvent("E_GoldFly", ARGS);

        // Reports the price that was actually applied, so a first key-1 purchase reports 1 and not
        // 6.
        Saver.StatisticsPay(buyDiamsPrice, payKey.ToString(), 1, 0);
        // Rebuilds the badges so that a pack whose first-pay flag changed shows its normal label.
        Init();
    }


    public void Show()
    {
        // A reopen within Hide's 0.6 s stops its pending close and its shrink tweens.
        StopAllCoroutines();
        // Killing the tweens and restoring scale one gives From() below a correct end value, even
        // after an interrupted Hide.
        for (int i = 0; i< grid.transform.childCount; i++)
        {
            grid.transform.GetChild(i).DOKill();
            grid.transform.GetChild(i).localScale = Vector2.one;
        }

        gameObject.SetActive(true);

        for (int i = 0; i < grid.childCount; i++)
        {
            // From() animates each child from zero up to its current scale, starting 0.1 s later
            // per child: child 3 starts at 0.3 s.
            grid.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).From().SetEase(Ease.OutBack).SetDelay(0.1f * i);
        }
        Init();
    }

    public void Hide()
    {
        
        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        for (int i = 0; i < grid.childCount; i++)
        {
            // With a 0.04 s stagger and a 0.4 s duration, child 5 finishes at exactly 0.6 s, the
            // coroutine's wait.
            grid.GetChild(i).DOScale(new Vector2(0, 0), 0.4f).SetEase(Ease.InBack).SetDelay(0.04f * i);
        }

        StartCoroutine(IEEndHide());
        
    }


    IEnumerator IEEndHide()
    {
        yield return new WaitForSeconds(0.6f);
        gameObject.SetActive(false);
    }

    public void OnClickBack()
    {
        // Closes at once, without the click sound or the shrink tweens that Hide uses.
        gameObject.SetActive(false);
    }

    public void OnClickBuy(int num)
    {
        switch (num)
        {
            case 1:
                buyDiamsNum = gemsNum[num - 1];
                buyDiamsPrice = gemsPrice[num - 1];
                // For key 1, first pay only lowers the charged price; the gem amount itself is set
                // later in BuyDiams.
                if (Saver.GetFirstPay(num))
                {
                    buyDiamsPrice = 1;
                }
                productId = num.ToString();
                productName = buyDiamsNum + "钻石";
                productDesc = "购买"+ buyDiamsNum + "钻石";

                Saver.DoPay(buyDiamsPrice, productId, productName, productDesc);//支付接口调用
                break;
            case 2:
            case 3:
            case 4:
                buyDiamsNum = gemsNum[num - 1];
                buyDiamsPrice = gemsPrice[num - 1];
                productId = num.ToString();
                
                productName = buyDiamsNum + "钻石";
                // Keys 2 to 4 always charge the list price; first pay changes only the
                // description, which names a bonus equal to the base amount.
                if (Saver.GetFirstPay(num))
                {
                    productDesc = "购买" + buyDiamsNum + "钻石赠送" + buyDiamsNum + "钻石";
                }
                else
                {
                    productDesc = "购买" + buyDiamsNum + "钻石";
                }

                Saver.DoPay(buyDiamsPrice, productId, productName, productDesc);//支付接口调用
                break;
            case 5:
            case 6:
                Singleton<Sound>.Instance.PlayEffect("sfx_click");
                WindowTipsArgs ARGS = new WindowTipsArgs();
                ARGS.eventName = "E_BuyGoldTips";
                // The key travels with the request; the eventName set above is what HandleEvent
                // routes to BuyGoldSure.
                ARGS.BuyId = num;
                ARGS.tipsInfo = "是否确定购买";
                SendEvent("E_WindowTips", ARGS);
                break;
        }
    }

   void BuyGoldSure(int num)
   {
      // Key 5 or 6 maps to index 0 or 1 in the coin arrays, but to index 4 or 5 in buyItems.
      buyCoinsNum = coinsNum[num - 5];
      // The comparison is >=, so 100 gems exactly buy 1000 coins and leave zero.
      if (Saver.GetGem() >= coinsPrice[num - 5])
      {
         // This method only deducts the gem cost; the coin amount goes out only in the E_GoldFly
         // args.
         Singleton<Game>.Instance.UpdateGems(-coinsPrice[num - 5]);
            GoldFlyArgs ARGS = new GoldFlyArgs();
            ARGS.IsGold = true;
            ARGS.num = buyCoinsNum;
            ARGS.startPos = buyItems[num - 1].transform.position;
            ARGS.target = img_coin_total.gameObject;
            SendEvent("E_GoldFly", ARGS);
        }
        else
      {
            TipsEffectArgs ARGS = new TipsEffectArgs();
            ARGS.tipsInfo = "钻石不足";
            SendEvent("E_TipsEffect", ARGS);
        }

   }

    public override void UnRegisterEvents()
    {
        // This list has to mirror RegisterEvents, or an event stays subscribed after the view is
        // torn down.
        AttentionEvents.Remove("E_UIShop");
        AttentionEvents.Remove("ES_BuyDiams");
        AttentionEvents.Remove("ES_PayClose");
        AttentionEvents.Remove("ES_RemoveadAds");
        AttentionEvents.Remove("EV_UpdateCoin");
        AttentionEvents.Remove("EV_UpdateGem");
        AttentionEvents.Remove("E_BuyGoldTips");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UIShop");
        AttentionEvents.Add("ES_BuyDiams");
        AttentionEvents.Add("ES_PayClose");
        AttentionEvents.Add("ES_RemoveadAds");
        AttentionEvents.Add("EV_UpdateCoin");
        AttentionEvents.Add("EV_UpdateGem");
        AttentionEvents.Add("E_BuyGoldTips");
    }

    public override void HandleEvent( string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UIShop":
                Show();
                break;
            case "ES_BuyDiams":
                // Unboxing requires data to be a boxed int; any other type throws
                // InvalidCastException.
                int payKey = (int) data;
                BuyDiams(payKey);
                
                break;
            case "ES_PayClose":
                tips.SetActive(true);
                txt_tips.text = "计费暂时不可用";
                break;
            case "ES_RemoveadAds":
                tips.SetActive(true);
                txt_tips.text = "累计消费六元永久去除广告";
                break;
            case "EV_UpdateCoin":
                // Total updates are ignored while the panel is hidden, because Init reloads both
                // totals from Saver on the next Show.
                if (!gameObject.activeSelf)
                    return;
                CoinsArgs ARGS = data as CoinsArgs;
                text_coins.text = ARGS.TotalCoins.ToString();
                break;
            case "EV_UpdateGem":
                if (!gameObject.activeSelf)
                    return;
                CoinsArgs ARGS1 = data as CoinsArgs;
                text_gems.text = ARGS1.TotalGems.ToString();
                
                break;
            case "E_BuyGoldTips":
                int num = (int) data;
                BuyGoldSure(num);
                break;
        }
    }

}
