/*
 * Runs a seven-day sign-in panel. Show reads the coin and gem totals, slides the panel in and
 * calls InIt, which marks the days already claimed from the saved day index and, when a claim is
 * open, wires the claim button for the current day. GetSignOk pays that day's reward times its
 * count argument: 1 from the claim button, 2 when the ES_SignVideoBack event arrives. It then
 * starts fly-to-total animations, advances and saves the day, and closes the claim. While no claim
 * is open, Update shows a countdown. Hide slides everything out, and CloseView restores positions
 * and returns to the start screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UISignIn : View {

    /// <summary>
    /// Claimed marks, indexed by day number (0 is the first day).
    /// </summary>
    public GameObject[] img_SignsOk;
    /// <summary>
    /// Day slots indexed like img_SignsOk; GetSignOk uses the slot's world position as the start
    /// point of the reward fly animation.
    /// </summary>
    public GameObject[] days;
    public Button btn_get;
    public Button btn_Free;
    public Transform img_gem_total;
    public Transform img_coin_total;
    public Transform box;
    public Transform btnBack;
    public Text txtCoin;
    public Text txtGem;
    public Text nextTime;
    public Transform coinsPlane;
    private float changeTime = Consts.DOTweenTime;
    /// <summary>
    /// Saved in Show and restored in CloseView, because the exit tweens in Hide leave these parts
    /// off-screen.
    /// </summary>
    Vector3 coinsPlanePos;
    Vector3 btnBackPos;
    /// <summary>
    /// Count of days already claimed, which is also the index of the next day to claim; GetSignOk
    /// raises it by one per claim.
    /// </summary>
    private int m_day;//第几天了

    int getCoinsNum;
    int getGemsNum;

    /// <summary>
    /// True while a claim is open; InIt loads it from Saver and GetSignOk clears it both here and
    /// in Saver.
    /// </summary>
    private bool IsCanGetSign;
    /// <summary>
    /// Parsed from Saver's stored string and compared with Game.Instance.Timer.GameTime, so it uses
    /// that clock's units.
    /// </summary>
    private long m_UpdateTime;

    public override string Name { get { return "V_UISignIn"; } }
    void Update()
    {
        // While a claim is open the countdown is blanked; otherwise it shows the time left until
        // m_UpdateTime, and the text stays unchanged once that time has passed.
        if (IsCanGetSign)
        {
            nextTime.text = "";
            return;
        }
        if (m_UpdateTime > Game.Instance.Timer.GameTime)
        {
            nextTime.text = "下次领取剩余时间：" + Saver.TimeCycle(m_UpdateTime - Game.Instance.Timer.GameTime);
        }
    }
    /// <summary>
    /// Days are visited in ascending order, so the button hiding in the else branch for past days
    /// runs before the current day can turn btn_get on. Example: m_day 2 with a claim open turns
    /// marks 0 and 1 on, then hides mark 2 and shows btn_get.
    /// </summary>
    private void InIt()
    {
        IsCanGetSign = Saver.GetSignIsTime();//有两种情况，时间到了和已经点击了领取(这个数据在领取奖励里会更新)
        m_UpdateTime = long.Parse(Saver.GetUpdateTime());
        m_day = Saver.GetSignIn();
        for (int i = 0; i < img_SignsOk.Length; i++)
        {
            if (m_day <= i)
            {
                //这里判断是否已经点击过了
                img_SignsOk[i].SetActive(false);
                if (m_day == i && IsCanGetSign)
                {
                    btn_Free.gameObject.SetActive(false);
                    Saver.CheckHasAwardAds("signin");//检测能否加载出广告然后决定创建按钮
                    btn_get.gameObject.SetActive(true);
                    // Clearing listeners first keeps repeated Show calls from stacking handlers
                    // that would pay the reward several times per click.
                    btn_get.onClick.RemoveAllListeners();
                    btn_get.onClick.AddListener(() =>
                    {
                        GetSignOk(1);
                    });
                }
            }
            else
            {
                img_SignsOk[i].SetActive(true);
                btn_get.gameObject.SetActive(false);
                btn_Free.gameObject.SetActive(false);
            }
        }
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        txtCoin.text = Saver.GetCoin().ToString();
        txtGem.text = Saver.GetGem().ToString();
        // Positions are read before the From tweens, because From moves each object to its offset
        // at once.
        coinsPlanePos = coinsPlane.localPosition;
        btnBackPos = btnBack.localPosition;
        // The box has a fixed resting spot of y 38 and is not captured, so it rises from -600 to
        // 38.
        box.localPosition = new Vector3(0, 38, 0);
        box.DOLocalMoveY(-600, changeTime).From().SetEase(Ease.Linear).SetDelay(0.15f);
        coinsPlane.DOLocalMoveX(-1000, changeTime).From().SetDelay(0.15f);
        btnBack.DOLocalMoveX(1000, changeTime).From().SetDelay(0.15f);
        InIt();

    }

    public void Hide()
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        coinsPlane.DOLocalMoveX(-1000, changeTime);
        btnBack.DOLocalMoveX(1000, changeTime);
        // All three exit tweens share one duration, so only the box tween calls CloseView.
        box.DOLocalMoveY(-600, changeTime).SetEase(Ease.Linear).OnComplete(CloseView);
    }

    private void CloseView()
    {
        this.gameObject.SetActive(false);
        coinsPlane.localPosition = coinsPlanePos;
        btnBack.localPosition = btnBackPos;
        SendEvent("E_UIStart");
    }

    public void OnClickShop()
    {
        Sound.Instance.PlayEffect("sfx_click");
        SendEvent("E_UIShop");
    }

    /// <summary>
    /// The doubled reward is paid later, when HandleEvent gets ES_SignVideoBack and calls
    /// GetSignOk(2).
    /// </summary>
    public void OnClickVideo()//每日签到的广告
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        Saver.ShowVideo("signin");
    }

    /// <summary>
    /// Rewards by day: days 0–1 give 50 coins, day 2 gives 20 gems, days 3–5 give 100 coins, and
    /// day 6 gives 100 gems, each times count. Example: m_day 2 with count 2 gives 40 gems and no
    /// coins.
    /// </summary>
    public void GetSignOk(int count)
    {
        Game.Instance.Sound.PlayEffect("sfx_click");
        switch (m_day)
        {
            case 0:
            case 1:
                getCoinsNum = 50 * count;
                getGemsNum = 0;
                break;
            case 2:
                getCoinsNum = 0;
                getGemsNum = 20 * count;
                break;
            case 3:
            case 4:
            case 5:
                getCoinsNum = 100 * count;
                getGemsNum = 0;
                break;
            case 6:
                getCoinsNum = 0;
                getGemsNum = 100 * count;
                break;
            default:
                break;
        }
        // A fly animation is sent only for a nonzero amount, so each day sends exactly one.
        if (getCoinsNum > 0)
        {
            GoldFlyArgs gArgs = new GoldFlyArgs();
            gArgs.IsGold = true;
            gArgs.num = getCoinsNum;
            gArgs.startPos = days[m_day].transform.position;
            gArgs.target = img_coin_total.gameObject;
            SendEvent("E_GoldFly", gArgs);
        }
        if (getGemsNum > 0)
        {
            GoldFlyArgs gArgs = new GoldFlyArgs();
            gArgs.IsGold = false;
            gArgs.num = getGemsNum;
            gArgs.startPos = days[m_day].transform.position;
            gArgs.target = img_gem_total.gameObject;
            SendEvent("E_GoldFly", gArgs);
        }
        img_SignsOk[m_day].SetActive(true);
        btn_get.gameObject.SetActive(false);
        btn_Free.gameObject.SetActive(false);
        m_day++;
        // After the seventh claim the open-sign flag is saved, and UIStart then hides its sign-in
        // button.
        if (m_day >= 7)
        {
            Saver.SetOpenSign(1);// 将是否领取了签到奖励的标记置1,在七天签到完成，并手动领取一次后生效
        }
        Saver.SetSignIn(m_day);//设置签到的第几天了
        IsCanGetSign = false;
        // Saving 0 closes the claim, so Update switches to the countdown. E_SignTipsClose clears
        // the start screen's sign-in tip.
        Saver.SetSignIsTime(0);
        SendEvent("E_SignTipsClose");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_UISignIn");
        AttentionEvents.Remove("EV_UpdateCoin");
        AttentionEvents.Remove("EV_UpdateGem");
        AttentionEvents.Remove("ES_HasSignVideo");
        AttentionEvents.Remove("ES_SignVideoBack");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_UISignIn");
        AttentionEvents.Add("EV_UpdateCoin");
        AttentionEvents.Add("EV_UpdateGem");
        AttentionEvents.Add("ES_HasSignVideo");
        AttentionEvents.Add("ES_SignVideoBack");
    }

    /// <summary>
    /// E_UISignIn toggles the panel. Coin and gem updates are ignored while it is hidden, because
    /// Show rereads both totals.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UISignIn":
                if (gameObject.activeSelf)
                {
                    Hide();
                }
                else
                {
                    Show();
                }
                break;
            case "EV_UpdateCoin":
                if (!gameObject.activeSelf)
                {
                    return;
                }
                CoinsArgs cArgs = data as CoinsArgs;
                txtCoin.text = cArgs.TotalCoins.ToString();
                break;
            case "EV_UpdateGem":
                if(!gameObject.activeSelf)
                {
                    return;
                }
                CoinsArgs cgArgs = data as CoinsArgs;
                txtGem.text = cgArgs.TotalGems.ToString();
                break;
            case "ES_HasSignVideo":
                // A reply that comes after the day was claimed shows no video button.
                btn_Free.gameObject.SetActive(IsCanGetSign);
                break;
            case "ES_SignVideoBack":
                GetSignOk(2);
                break;
            default:
                break;
        }
    }
}
