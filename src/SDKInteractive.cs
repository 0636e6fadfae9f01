/*
 * Receives string messages from outside the scene and turns each into an ES_ event for the rest of
 * the app, parsing numbers where the event needs them. It survives scene loads and listens to no
 * events itself. The one exception is TimeBack, which writes the game timer directly.
 */
using UnityEngine;

public class SDKInteractive : View {

    void Start()
    {
        // Keeps the receiver alive across scene changes so messages still find it.
        DontDestroyOnLoad(gameObject);
    }

    public override string Name { get { return "V_SDKInteractive"; } }
    public void BuyDiams(string TempPayKey)
    {
        // int.Parse throws on text that is not a number, and then no event is sent.
        int key = int.Parse(TempPayKey);
        SendEvent("ES_BuyDiams", key);
    }

    public void PayError()
    {
        SendEvent("ES_PayError", null);
    }

    public void GetRedeemCode(string resId)
    {
        //resId表示兑换码：1表示领取成功,2表示领取次数达到上限,3表示兑换码不正确或者已过期或者被禁用
        int key = int.Parse(resId);
            // The parsed status code is forwarded as is; listeners decide what each value means.
            SendEvent("ES_RedeemCode", key);
    }

    public void GetRedeemCodeErr(string str)
    {
            SendEvent("ES_RedeemCodeErr", str);

    }

    public void OpenQuit()
    {
        Application.Quit();
    }

    public void ShowAdTip()
    {
        SendEvent("ES_RemoveadAds", null);
    }

    public void ShowComment()
    {
        SendEvent("ES_ShowComment", null);
    }
    public void CommentBack()
    {
        SendEvent("ES_CommentBack", null);
    }
    public void PayClose()
    {
        SendEvent("ES_PayClose", null);
    }
    public void OpenAboutUs()
    {
        SendEvent("ES_OpenAboutUs", null);
    }
    public void OpenShare()
    {
        SendEvent("ES_OpenShare",null);
    }
    public void GameLinkBack(string customParams)
    {
        SendEvent("ES_GameLinkBack", customParams);
    }
    public void HasVideo(string sAresAdEventStr)
    {
        // Any tag not listed here sends nothing.
        switch (sAresAdEventStr)
        {
            case "signin"://别的地方视频
                    SendEvent("ES_HasSignVideo", null);
                    break;
            case "end"://别的地方视频
                    SendEvent("ES_HasEndVideo", null);
                    break;
            case "failed"://别的地方视频
                    SendEvent("ES_HasFailVideo", null); 
                    break;
            case "shop":
                    SendEvent("ES_HasShopVideo", null);
                    break;
        }
    }
    public void NoAwardAds(string sAresAdEventStr)
    {
        // The tag is ignored; every call sends the same event.
        SendEvent("ES_NoAwardAds", null); 
    }
    public void  VideoBack(string sAresAdEventStr)
    {
        Debug.Log("----------------------------Video  Back   :"+ sAresAdEventStr); 
        // Uses the same four tags as HasVideo but sends the ...Back events, and logs every tag
        // first, including unknown ones.
        switch (sAresAdEventStr)
        {
            case "signin"://别的地方视频
                    SendEvent("ES_SignVideoBack", null);
                break;
            case "end"://别的地方视频
                    SendEvent("ES_EndVideoBack", null);
                break;
            case "failed"://别的地方视频
                    SendEvent("ES_FailedVideoBack", null); 
                break;
            case "shop":
                    SendEvent("ES_ShopVideoBack", null);
                break;
        }
    }
    public void TimeBack(string time)
    { 
        // Sets the timer directly instead of through an event; long.Parse throws on non-numeric
        // text.
        Game.Instance.Timer.GameTime = long.Parse(time);
    }

    public void VersionName(string version)
    {
        SendEvent("ES_VersionName", version);
    }
    public void ChannelName(string channel)
    {
        SendEvent("ES_ChannelName", channel);
    }
    /// <summary>
    /// Registers nothing, so HandleEvent is never given any event.
    /// </summary>
    public override void RegisterEvents()
    {
    }

    public override void UnRegisterEvents()
    {
    }
    public override void HandleEvent(string eventName, object data)
    {
    }
}
