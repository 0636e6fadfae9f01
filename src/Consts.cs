/*
 * Shared compile-time values: event names sent through MVC, model and view names, stored-value
 * names, reward amounts and durations. Most strings equal their own identifiers, and MVC compares
 * them as exact, case-sensitive text through dictionary keys and List.Contains. Two constants with
 * the same text would therefore act as one event or one name. Constants are copied into every
 * place that reads them when it is compiled, so changing a value needs a rebuild of the code that
 * uses it.
 */
using UnityEngine;
public static class Consts
{
    /// <summary>
    /// Declared long, the same type as the timestamps Timer counts in.
    /// </summary>
    public const long initialTime = 1514736000;
    /// <summary>
    /// Reward amounts are plain ints; how each one is applied depends on the code that reads it.
    /// </summary>
    public const int ShareAward = 50;
    public const int CommentAward = 100;
    /// <summary>
    /// Coins and gems paid on the end screens: for a cup, a new record and the end video.
    /// </summary>
    public const int CupAwardCoins = 10;
    public const int newRecordAwardGems = 2;
    public const int EndVideoAwardCoins = 20;
    /// <summary>
    /// Both are floats: DOTweenTime is 0.36 and ChangTime is 0.3, so when both start together the
    /// second finishes 0.06 earlier.
    /// </summary>
    public const float DOTweenTime = 0.36f;
    public const float ChangTime = 0.3f;

    /// <summary>
    /// Each S_ string equals its identifier; if these are used as stored-data keys, changing the
    /// text would leave data saved under the old text unread.
    /// </summary>
    public const string S_GameProgress = "S_GameProgress";
    public const string S_EasyProgress = "S_EasyProgress";
    public const string S_Coins = "S_Coins";
    public const string S_Gems = "S_Gems";
    public const string S_Role = "S_Role";
    public const string S_OwnAllRoles = "S_OwnAllRoles";
    /// <summary>
    /// The Undate spelling is in both the identifier and the value, so any compared or stored text
    /// must match it letter for letter.
    /// </summary>
    public const string FixedUndateTime = "FixedUndateTime";
    /// <summary>
    /// Sits among the S_ values but carries an E_ prefix; like every string here it is matched as
    /// exact text.
    /// </summary>
    public const string E_OnlineGift = "E_OnlineGift";

    #region MVC Model
    /// <summary>
    /// MVC.RegisterModel stores a model under the string its Name returns, and a second model with
    /// the same name replaces the first.
    /// </summary>
    public const string M_GameModel = "M_GameModel";

    /// <summary>
    /// MVC.GetModel searches by type, not by this string, so the name matters only when a model is
    /// registered again.
    /// </summary>
    public const string M_RoundModel = "M_RoundModel";
    #endregion

    #region MVC View
    /// <summary>
    /// MVC.RegisterView removes any view held under the same Name before adding the new one, so
    /// only the last view registered under a name receives events.
    /// </summary>
    public const string V_UIStart = "V_UIStart";

    /// <summary>
    /// MVC.GetView looks up by type, so two views with different names are both kept even when one
    /// derives from the other, and GetView returns whichever the dictionary yields first.
    /// </summary>
    public const string V_UISelectCar = "V_UISelectCar";

    public const string V_UIEnd = "V_UIEnd";

    public const string V_UIRun = "V_UIRun";

    public const string V_UIWait = "V_UIWait";

    public const string V_UISelectLevel = "V_UISelectLevel";

    /// <summary>
    /// Lacks the UI part most view names have, but it is still compared only as exact text.
    /// </summary>
    public const string V_CountDown = "V_CountDown";

    public const string V_UIPause = "V_UIPause";

    public const string V_UIUnlock = "V_UIUnlock";

    public const string V_UISignIn = "V_UISignIn";

    public const string V_UIShop = "V_UIShop";

    public const string V_UIChallengeEnd = "V_UIChallengeEnd";

    public const string V_UIWin = "V_UIWin";

    public const string V_UILost = "V_UILost";

    public const string V_UITask = "V_UITask";

    public const string V_UISetting = "V_UISetting";

    public const string V_UILoading = "V_UILoading";

    public const string V_UICanvas = "V_UICanvas";

    public const string V_UIRedeemCode = "V_UIRedeemCode";

    public const string V_UIGoodComment = "V_UIGoodComment";

    /// <summary>
    /// Follows the same V_ pattern; a view uses it only if its Name override returns this string.
    /// </summary>
    public const string V_SDKInteractive = "V_SDKInteractive";

    public const string V_Spawner = "V_Spawner";

    public const string V_CameraFlow = "V_CameraFlow";
    #endregion

    #region GameEvent
    /// <summary> 对应GameEntry中的镜头切换到小车旁 </summary>
    public const string E_StartUp = "E_StartUp";
    /// <summary> 对应开始游戏 </summary>
    public const string E_GameStart = "E_GameStart";
    /// <summary> 对应开始关卡 </summary>
    public const string E_StartLevel = "E_StartLevel";
    /// <summary> 开启运行UI界面 </summary>
    public const string E_UIRun = "E_UIRun";
    /// <summary> 游戏结束 </summary>
    public const string E_GameOver = "E_GameOver";
    /// <summary> 重新开始游戏 </summary>
    public const string E_Restart = "E_Restart";
    /// <summary> 点击暂停界面 </summary>
    public const string E_UIPause = "E_UIPause";
    /// <summary> 开启开始UI界面 </summary>
    public const string E_UIStart = "E_UIStart";
    /// <summary> 开启UITask界面 </summary>
    public const string E_UITask = "E_UITask";
    /// <summary> 关闭UIRun界面 </summary>
    public const string E_UIRunClose = "E_UIRunClose";
    /// <summary> 开启UISelectLevel界面 </summary>
    public const string E_UISelectLevel = "E_UISelectLevel";
    /// <summary> 开启UISelectCar界面 </summary>
    public const string E_UISelectCar = "E_UISelectCar";
    /// <summary> 开启UIShop界面 </summary>
    public const string E_UIShop = "E_UIShop";

    /// <summary>
    /// Has no summary; when sent, MVC.SendEvent runs the controller mapped to it, if any, and then
    /// every view whose AttentionEvents holds it.
    /// </summary>
    public const string E_GetRole = "E_GetRole";
    /// <summary> 开启UISignIn界面 </summary>
    public const string E_UISignIn = "E_UISignIn";
    /// <summary> 开启Setting界面 </summary>
    public const string E_Setting = "E_Setting";
    /// <summary> 开启RedeemCode界面 </summary>
    public const string E_RedeemCode = "E_RedeemCode";
    /// <summary> 开启AboutUs界面 </summary>
    public const string E_AboutUs = "E_AboutUs";
    /// <summary> 开启Comment界面 </summary>
    public const string E_GoodComment = "E_GoodComment";
    /// <summary>
    /// Case-sensitive matching means the same letters in different casing would be a separate
    /// event.
    /// </summary>
    public const string E_ShowLost = "E_ShowLost";
    /// <summary>
    /// Events carry an optional object argument, so sender and receivers must agree on the type
    /// passed with this name.
    /// </summary>
    public const string E_ChangeMapTexture = "E_ChangeMapTexture";
    /// <summary>倒计时完成</summary>
    public const string E_CountDownComplete = "E_CountDownComplete";
    /// <summary>关卡获取金币</summary>
    public const string E_ChallengeEndCoin = "E_ChallengeEndCoin";
    /// <summary>UI展示车</summary>
    public const string EB_ChangeShowCar = "EB_ChangeShowCar";
    /// <summary>检查地图</summary>
    public const string EB_CheckMap = "EB_CheckMap";
    /// <summary> 主界面更新金币 </summary>
    public const string E_UpdateCoin = "E_UpdateCoin";
    /// <summary> 主界面更新宝石 </summary>
    public const string E_UpdateGem = "E_UpdateGem";
    /// <summary>签到弹窗关闭</summary>
    public const string E_SignTipsClose = "E_SignTipsClose";
    /// <summary>金币飞出</summary>
    public const string E_GoldFly = "E_GoldFly";
    /// <summary>勋章飞出</summary>
    public const string E_MedalFly = "E_MedalFly";
    /// <summary>奖杯飞出</summary>
    public const string E_CupFly = "E_CupFly";
    /// <summary>滚动文字开启</summary>
    public const string E_RollText = "E_RollText";
    /// <summary>播放UI界面的特效</summary>
    public const string E_PlayUIEffect = "E_PlayUIEffect";
    /// <summary>播放UI切换的特效</summary>
    public const string E_TipsEffect = "E_TipsEffect";
    /// <summary>提示弹窗的方法</summary>
    public const string E_WindowTips = "E_WindowTips";
    /// <summary>购买车辆成功</summary>
    public const string E_BuyCarDone = "E_BuyCarDone";
    /// <summary>显示车辆信息</summary>
    public const string E_ShowCarInfo = "E_ShowCarInfo";
    /// <summary>挖矿数量刷新</summary>
    public const string E_ShowTargetNum = "E_ShowTargetNum";

    /// <summary>激励视频提示</summary>
    public const string E_VideoTips = "E_VideoTips";
    /// <summary>购买车辆提示</summary>
    public const string E_BuyCarTips = "E_BuyCarTips";
    /// <summary>购买金币提示</summary>
    public const string E_BuyGoldTips = "E_BuyGoldTips";

    /// <summary>任务领取完成</summary>
    public const string E_GetTaskOK = "E_GetTaskOK";

    /// <summary>
    /// EV_UpdateCoin and E_UpdateCoin are different strings, so sending one never reaches a view
    /// that listens only for the other, and the same holds for the gem pair.
    /// </summary>
    public const string EV_UpdateCoin = "EV_UpdateCoin";

    public const string EV_UpdateGem = "EV_UpdateGem";
    /// <summary>进入唯一场景</summary>
    public const string E_EnterScene = "E_EnterScene";
    /// <summary>结束唯一场景</summary>
    public const string E_ExitScene = "E_ExitScene";
    #endregion

    #region Game Event With Sdk

    /// <summary>
    /// ES_ names are event strings like the rest; MVC treats them no differently because of their
    /// prefix.
    /// </summary>
    public const string ES_VersionName = "ES_VersionName";

    public const string ES_ChannelName = "ES_ChannelName";

    /// <summary> 礼包支付关闭界面 </summary>
    public const string ES_PayClose = "ES_PayClose";
    /// <summary> 钻石支付关闭界面 </summary>
    public const string ES_RemoveadAds = "ES_RemoveadAds";
    /// <summary> 钻石包支付关闭界面 </summary>
    public const string ES_BuyDiams = "ES_BuyDiams";
    /// <summary> 支付失败 </summary>
    public const string ES_PayError = "ES_PayError";
    /// <summary> 输入正确激活码 </summary>
    public const string ES_RedeemCode = "ES_RedeemCode";
    /// <summary> 输入错误激活码或者改激活码已经使用 </summary>
    public const string ES_RedeemCodeErr = "ES_RedeemCodeErr";
    /// <summary>显示评论界面</summary>
    public const string ES_ShowComment = "ES_ShowComment";
    /// <summary>评论界面返回奖励</summary>
    public const string ES_CommentBack = "ES_CommentBack";
    /// <summary>已经评论过了</summary>
    public const string ES_IsComment = "ES_IsComment";
    /// <summary>视频广告无奖励</summary>
    public const string ES_NoAwardAds = "ES_NoAwardAds";
    /// <summary>打开AboutUs界面</summary>
    public const string ES_OpenAboutUs = "ES_OpenAboutUs";
    /// <summary>打开Share界面</summary>
    public const string ES_OpenShare = "ES_OpenShare";
    /// <summary>接受服务器返回的时间差值</summary>
    public const string ES_TimeBack = "ES_TimeBack";
    /// <summary>在游戏界面，用户点击链接之后的回调</summary>
    public const string ES_GameLinkBack = "ES_GameLinkBack";

    /// <summary>激励视频：签到界面</summary>
    public const string ES_HasSignVideo = "ES_HasSignVideo";
    /// <summary>激励视频：结束界面</summary>
    public const string ES_HasEndVideo = "ES_HasEndVideo";
    /// <summary>激励视频：失败界面</summary>
    public const string ES_HasFailVideo = "ES_HasFailVideo";
    /// <summary>激励视频：通宝界面</summary>
    public const string ES_HasShopVideo = "ES_HasShopVideo";

    /// <summary>激励视频回调：签到界面</summary>
    public const string ES_SignVideoBack = "ES_SignVideoBack";
    /// <summary>激励视频回调：结束界面</summary>
    public const string ES_EndVideoBack = "ES_EndVideoBack";
    /// <summary>激励视频回调：失败界面</summary>
    public const string ES_FailedVideoBack = "ES_FailedVideoBack";
    /// <summary>激励视频回调：通宝界面</summary>
    public const string ES_ShopVideoBack = "ES_ShopVideoBack";

    #endregion

    #region dbCloud键值对声明

    /// <summary>
    /// PAGE_ values are short lower-case words, unlike the other strings, which equal their
    /// identifiers; comparisons must use these exact values.
    /// </summary>
    public const string PAGE_HOME = "home";
    public const string PAGE_MAIN = "main";
    public const string PAGE_PAUSE = "pause";
    public const string PAGE_SHOP = "shop";
    public const string PAGE_SUCCESS = "success";
    public const string PAGE_FAILED = "failed";
    public const string PAGE_GIFT = "gift";
    public const string PAGE_SIGNIN = "signin";
    /// <summary>
    /// Breaks the upper-case naming of its neighbours, but only the value restart matters when
    /// comparing.
    /// </summary>
    public const string PAGE_restart = "restart";
    public const string PAGE_FREE = "free";
    public const string PAGE_NOACTION = "noaction";
    public const string PAGE_END = "end";
    #endregion
}
