/*
 * Plays 2D feedback on the UI canvas: effect prefabs, tip text, window tips, a medal flight, and
 * coin or gem icons flying to a counter. Each is loaded from Resources, placed under gird_Effect
 * and destroyed on a timer. GoldFlyAnim spawns up to ten icons, then OnEndMoveToGem counts the
 * target's text up in steps. Only at its end does it add the real amount through Game.UpdateCoins
 * or UpdateGems. The coins and gems fields hold the running displayed totals between those steps.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class UICanvas : View {

    public Transform gird_Effect;
    public Transform medalTargetPos;
    
    public GameObject flickerPre;
    public GameObject btn_video;
    public GameObject mask;
    public Text texCoin;

    private GameObject WindowTips;
    public override string Name { get { return "V_UICanvas"; } }
    /// <summary>
    /// Totals on display during a count-up. They are reloaded from Saver at the start of each
    /// OnEndMoveToGem, so count-ups running at the same time share and overwrite them.
    /// </summary>
    int coins = 0;
    int gems = 0;
	// Use this for initialization
	void Start () {
        // The mask starts hidden; E_UIStart is sent and the background music starts.
        mask.SetActive(false);
        SendEvent("E_UIStart", null);
        Singleton<Game>.Instance.Sound.PlayBg("bg_music");
	}

    #region MVC

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_TipsEffect");
        AttentionEvents.Remove("E_GoldFly");
        AttentionEvents.Remove("E_PlayUIEffect");
        AttentionEvents.Remove("E_WindowTips");
        AttentionEvents.Remove("E_MedalFly");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_TipsEffect");
        AttentionEvents.Add("E_GoldFly");
        AttentionEvents.Add("E_PlayUIEffect");
        AttentionEvents.Add("E_WindowTips");
        AttentionEvents.Add("E_MedalFly");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            
            case "E_PlayUIEffect":
                {
                    EffectArgs args = (EffectArgs)data;
                    AddEffectForUI(args.name);
                }
                break;
            case "E_GoldFly":
                {
                    GoldFlyArgs args = (GoldFlyArgs)data;
                    GoldFlyAnim(args);
                }
                break;
            case "E_TipsEffect":
                {
                    TipsEffectArgs args = (TipsEffectArgs)data;
                    PlayTipsEffect(args);
                }
                break;
            case "E_WindowTips":
                {
                    WindowTipsArgs args = (WindowTipsArgs)data;
                    PlayWindowTips(args);
                }
                break;
            case "E_MedalFly":
                {
                    MedalFlyArgs args = (MedalFlyArgs)data;
                    MedalFly(args);
                }
                break;
        }
    }

    #endregion
    #region 回调

    /// <summary>
    /// 播放窗口提示
    /// </summary>
    private void PlayWindowTips(WindowTipsArgs args)
    {
        // Only one window tip exists at a time; a new one destroys the one still on screen.
        if (WindowTips != null)
        {
            Destroy(WindowTips);
        }
        WindowTips = GameObject.Instantiate(Resources.Load("Effect/UIFX/WindowTips", typeof(GameObject))) as GameObject;
        WindowTips.GetComponent<WindowTips>().Init(args);
        WindowTips.transform.SetParent(gird_Effect);
        WindowTips.transform.localPosition = new Vector3(0, 60, 0);
        WindowTips.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 播放UI特效
    /// </summary>
    /// <param name="str"></param>
    private void AddEffectForUI(string str)
    {
        GameObject effect = GameObject.Instantiate(Resources.Load("Effect/UIFX/" + str, typeof(GameObject))) as GameObject;
        effect.transform.SetParent(gird_Effect);
        effect.transform.localPosition = new Vector3(0, 46, 0);
        effect.transform.localScale = Vector3.one;
        // Because of From, the effect grows from zero to its set scale of one over 0.2 seconds,
        // then lives 1.6 seconds in total.
        effect.transform.DOScale(Vector3.zero, 0.2f).From();

        GameObject.Destroy(effect, 1.6f);
    }
    //勋章飞落动画
    private void MedalFly(MedalFlyArgs args)
    {
        GameObject medal = GameObject.Instantiate(Resources.Load("Effect/UIFX/MedalFly", typeof(GameObject))) as GameObject;
        // args.name is used as a Resources path for the medal sprite.
        medal.GetComponent<Image>().overrideSprite = Resources.Load(args.name, typeof(Sprite)) as Sprite;
        medal.transform.SetParent(gird_Effect);
        medal.transform.position = args.startPos;
        medal.transform.localScale = Vector3.one;
        // Timeline: the medal moves to (0,58) locally over 0.6 seconds while growing to 1.8 over
        // 0.8 seconds. At 1 second it shrinks back and moves to medalTargetPos over 0.8 seconds,
        // so it is destroyed at 1.8 seconds, just as it arrives.
        medal.transform.DOLocalMove(new Vector3(0, 58, 0), 0.6f).SetEase(Ease.Linear).OnComplete(() =>
        {
            PlayFlicker();
        });
        medal.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.8f).SetEase(Ease.Linear);
        medal.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.InQuart).SetDelay(1f);
        medal.transform.DOMove(medalTargetPos.position, 0.8f).SetEase(Ease.InQuart).SetDelay(1f);

        GameObject.Destroy(medal, 1.8f);
    }

    private void PlayFlicker()
    {
    }

    /// <summary>
    /// 提示文本飞出
    /// </summary>
    public void PlayTipsEffect(TipsEffectArgs args)
    {
        // The tip sits at (0,100) above the effect area and is removed after 2 seconds.
        GameObject tipsFX = GameObject.Instantiate(Resources.Load("Effect/UIFX/TipsEffectPre", typeof(GameObject))) as GameObject;
        tipsFX.GetComponent<TipsEffect>().Init(args);
        tipsFX.transform.SetParent(gird_Effect);
        tipsFX.transform.localPosition = new Vector3(0, 100, 0);
        tipsFX.transform.localScale = Vector3.one;
        GameObject.Destroy(tipsFX, 2f);
    }

    /// <summary>
    /// delay staggers both the icons and the count-up steps. count is the most icons shown and the
    /// number of count-up steps.
    /// </summary>
    private float delay = 0.07f;
    private int count = 10;
    /// <summary>
    /// 收集奖励动画
    /// </summary>
    private void GoldFlyAnim(GoldFlyArgs args)
    {
        string str = "";
        if (args.IsGold)
        {
            str = "Effect/UIFX/GoldFlyPre";
            
        }
        else
        {
            str = "Effect/UIFX/GemFlyPre";
        }

        int iconCount = args.num;
        // The cap affects only the visuals; the full args.num is still credited at the end.
        if (args.num > 10)
        {
            iconCount = 10;
        }

        for (int i = 0; i < iconCount; i++)
        {
            GameObject point = GameObject.Instantiate(Resources.Load(str, typeof(GameObject))) as GameObject;
            point.transform.SetParent(gird_Effect);
            point.transform.position = args.startPos;
            point.transform.localScale = Vector3.one;
            // Each icon bursts to a random offset of -40 to 39 on x and y; z is always 0.
            Vector3 rdm = new Vector3(UnityEngine.Random.Range(-40, 40), UnityEngine.Random.Range(-40, 40), UnityEngine.Random.Range(0, 0));
            
            point.transform.rotation = Quaternion.Euler(0f,0f,0f);
           
            // For icon i: it bursts out over 0.5 seconds from delay*i, then flies to the target
            // over 0.3 seconds from 0.8+delay*i, and is destroyed 0.1 seconds after it arrives.
            // For i=9 that means arriving at 1.73 and being destroyed at 1.83.
            point.transform.DOMove(args.startPos - rdm, 0.5f).SetDelay(delay * i);
            point.transform.DOScale(Vector3.zero, 0.5f).From().SetDelay(delay * i);
            point.transform.DOMove(args.target.transform.position, 0.3f).SetDelay(0.8f + i * delay);
            GameObject.Destroy(point, 1.2f + i * delay);
        }
        // Starts at the same time as the icons. Its 1.2 second wait means the counter begins
        // moving after the first icons have landed.
        StartCoroutine(OnEndMoveToGem(args.IsGold, args.num, args.target));
    }

    IEnumerator OnEndMoveToGem(bool isGold, int value, GameObject target)
    {
    // The totals are read before the wait. The real balance is changed only at the end, through
    // UpdateCoins or UpdateGems.
    coins = Saver.GetCoin();
    gems = Saver.GetGem();
        yield return new WaitForSeconds(1.2f);
        
        // Ten or fewer: the text rises by one per step, one step for each unit.
        if (value <= count)
        {
            for (int i = 0; i < value; i++)
            {
                if (isGold)
                {
                    coins += 1;
                    // The target must have a child named txt_coins with a Text component; gems use
                    // the same child.
                    target.transform.Find("txt_coins").GetComponent<Text>().text = coins.ToString();
                    target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                }
                else
                {
                    gems += 1;
                    target.transform.Find("txt_coins").GetComponent<Text>().text = gems.ToString();
                    target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                }
               Singleton<Game>.Instance.Sound.PlayEffect("sfx_coin");
                yield return new WaitForSeconds(delay);
            }
        }
        else
        {
            // Multiples of ten count up in ten equal steps: 50 goes up by 5 each step.
            if (value % count == 0)
            {
                int step = value / count;
                for (int i = 0; i < count; i++)
                {
                   
                    if (isGold)
                    {
                        coins += step;
                        target.transform.Find("txt_coins").GetComponent<Text>().text = coins.ToString();
                        target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f,1.1f), 0.08f).From();
                    }
                    else
                    {
                        gems += step;
                        target.transform.Find("txt_coins").GetComponent<Text>().text = gems.ToString();
                        target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                    }
                   Singleton<Game>.Instance.Sound.PlayEffect("sfx_coin");
                    yield return new WaitForSeconds(delay);
                }
            }
            else
            {
                // Otherwise there are nine equal steps and a final step for the rest. For 25: 25 %
                // 9 = 7, so step = (25 - 7) / 9 = 2; nine steps add 18 and the last adds 7, for 25
                // in total.
                int remainder = value % (count - 1);
                int step = (value - remainder) / (count - 1);

                for (int i = 0; i < count-1; i++)
                {
                    if (isGold)
                    {
                        coins += step;
                        target.transform.Find("txt_coins").GetComponent<Text>().text = coins.ToString();
                        target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                    }
                    else
                    {
                        gems += step;
                        target.transform.Find("txt_coins").GetComponent<Text>().text = gems.ToString();
                        target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                    }
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_coin");
                    yield return new WaitForSeconds(delay);
                }
                if (isGold)
                {
                    coins += remainder;
                    target.transform.Find("txt_coins").GetComponent<Text>().text = coins.ToString();
                    target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                }
                else
                {
                    gems += remainder;
                    target.transform.Find("txt_coins").GetComponent<Text>().text = gems.ToString();
                    target.transform.Find("txt_coins").GetComponent<Text>().transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.08f).From();
                }
            }
        }

        // Up to here only the text changed. The balance is updated here, and only if the coroutine
        // runs to the end.
        if (isGold)
        {
            Singleton<Game>.Instance.UpdateCoins(value);
        }
        else
        {
            Singleton<Game>.Instance.UpdateGems(value);
        }
    }
    #endregion
    public void CloseAwardTips()
    {
        
    }
}
