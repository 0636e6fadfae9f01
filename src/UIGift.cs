/*
 * Runs a free-gift button whose countdown is saved through Saver as an absolute game-time
 * deadline. Start compares that deadline with Game.Instance.Timer.GameTime, then either makes the
 * gift available or starts GiftCountDown once a second to decrement RemainSec. The two properties
 * drive each other. Setting IsGiftAvailable to false recomputes RemainSec, and a RemainSec at or
 * below zero sets IsGiftAvailable to true, which cancels the repeating invoke. GetGfit saves a new
 * deadline giftNeedMin seconds ahead and animates a random amount. PlayGoldFlyEffect then sends
 * the coins and restarts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class UIGift : MonoBehaviour
{

    public const int giftNeedMin = 600;//600sec
    public const int MIN_GIFT_NUM = 20;
    public const int MAX_GIFT_NUM = 50;
    public Text texGift;
    public Image imgBtnGift;
    public Transform img_gem_total;


    /// <summary>
    /// False until Start runs the setters, and from a claim until the countdown ends.
    /// </summary>
    private bool m_isGiftAvailable=false;
    public long RemainSec
    {
        get { return m_remainSec; }
        set
        {         
            m_remainSec = value;
            // The label shows the remaining time on each tick; if the count has run out, the
            // assignment below replaces it with the available text.
            texGift.text = Saver.TimeCycle(m_remainSec);

            
            if (m_remainSec <= 0)
            {            
                IsGiftAvailable = true;
            }
        }
    }
    private long m_remainSec;
    public bool IsGiftAvailable
    {
        get
        {
            return m_isGiftAvailable;
        }
        set
        {            
            m_isGiftAvailable = value;
            imgBtnGift.gameObject.SetActive(value);

            if (m_isGiftAvailable)
            {
                texGift.text = "获得免费礼品";              
                this.CancelInvoke("GiftCountDown");
            }
            else
            {
                // Recomputing from the saved deadline keeps the count tied to game time. If the
                // deadline has already passed, the result is zero or less, so the RemainSec setter
                // switches availability straight back to true.
                RemainSec = giftCountDown - Game.Instance.Timer.GameTime;
            }
        }
    }

    private void Start()
    {
        giftCountDown = long.Parse(Saver.GetGiftCountDown());
        // When the two times are equal, control takes the else branch: RemainSec becomes 0,
        // availability turns true, and the invoke started next returns at once on each tick.
        if (giftCountDown < Game.Instance.Timer.GameTime)
        {
            IsGiftAvailable = true;
        }
        else
        {
            IsGiftAvailable = false;
            this.InvokeRepeating("GiftCountDown", 0f, 1f);
        }
    }

    private void GiftCountDown()
    {
        if (m_isGiftAvailable)
        {        
            return;
        }
        RemainSec--;
    }

    private long giftCountDown;

    int addAmount;
    public void GetGfit()
    {
        // A tap during the claim animation, while the button is still shown, claims nothing.
        if (!m_isGiftAvailable)
        {
            return;
        }
        // The field is set directly, not through the property, so the button stays visible and the
        // countdown waits until PlayGoldFlyEffect.
        m_isGiftAvailable = false;
        Game.Instance.Sound.PlayEffect("sfx_click");
        giftCountDown = Game.Instance.Timer.GameTime + giftNeedMin;
        Saver.SetGiftCountDown(giftCountDown.ToString());
        // Unity's integer Random.Range excludes its upper bound, so the amount is between 20 and
        // 49.
        addAmount = Random.Range(MIN_GIFT_NUM, MAX_GIFT_NUM);
        texGift.text = "+" + addAmount;
        texGift.rectTransform.localScale = Vector2.zero;
        texGift.rectTransform.DOScale(new Vector3(1.5f, 1.5f, 0f), 0.5f).SetEase(Ease.OutBack);
        texGift.rectTransform.DOMoveY(texGift.rectTransform.position.y + 30,1)
            .SetEase(Ease.OutQuart).OnComplete(PlayGoldFlyEffect);
    }

    void PlayGoldFlyEffect()
    {
        // Undoes the scale and position changes made by the claim animation before the label is
        // reused for the countdown text.
        texGift.transform.localScale = Vector3.one;
        texGift.transform.localPosition = Vector3.zero;
        GoldFlyArgs goldFlyArgs = new GoldFlyArgs();
        goldFlyArgs.IsGold = true;
        goldFlyArgs.num = addAmount;
        goldFlyArgs.startPos = this.transform.position;
        goldFlyArgs.target = this.img_gem_total.gameObject;
        MVC.SendEvent("E_GoldFly", goldFlyArgs);

        IsGiftAvailable = false;        
        this.InvokeRepeating("GiftCountDown", 0f, 1f);
    }

}
