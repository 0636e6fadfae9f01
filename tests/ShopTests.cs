/*
 * Covers the shop, the payment callbacks, the gold flight, the free gift, the medal wall with
 * sharing, the rating window and the canvas effects. Each test starts a fresh game, drives the SDK
 * callbacks through Scenes.SDK and reads coins and gems back from Saver.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests
{
    [Fact]
    public void TheShopSellsGemsOnlyThroughBillingAndCoinsForGems()
    {
        Play.Start();
        Play.View<UIStart>().OnClickGarage();
        Play.View<UISelectCar>().OnClickShop();
        UIShop shop = Play.View<UIShop>();
        Assert.True(shop.gameObject.activeSelf);
        Assert.Equal("首充只需1元\n获得钻石", shop.txt_hotTips[0].text);
        Assert.Equal("0", shop.text_gems.text);

        // Clicking a gem pack adds nothing by itself; gems arrive only through the BuyDiams
        // callback.
        shop.buyItems[0].onClick.Invoke();
        Engine.Step(3f);
        Assert.Equal(0, Saver.GetGem());

        // Item 4 costs gems, so with none held the confirm leads to the shortage tip.
        shop.buyItems[4].onClick.Invoke();
        Engine.Step(0.1f);
        Play.Sure();
        Assert.Equal("钻石不足", Play.TipText());

        // Pack 2 pays double on the first purchase, 396 instead of 198, and its first-pay tip is
        // hidden afterwards.
        Scenes.SDK.BuyDiams("2");
        Engine.Step(3f);
        Assert.Equal(396, Saver.GetGem());
        Assert.Equal("396", shop.text_gems.text);
        Assert.Equal("获得钻石", shop.txt_hotTips[1].text);
        Assert.False(shop.hotTips[1].gameObject.activeSelf);

        shop.buyItems[4].onClick.Invoke();
        Engine.Step(0.1f);
        Play.Sure();
        Engine.Step(3f);
        // Item 4 trades 10 gems for 100 coins, so 396 gems become 386.
        Assert.Equal(386, Saver.GetGem());
        Assert.Equal(100, Saver.GetCoin());

        Scenes.SDK.PayClose();
        Assert.Equal("计费暂时不可用", shop.txt_tips.text);
        Scenes.SDK.ShowAdTip();
        Assert.Equal("累计消费六元永久去除广告", shop.txt_tips.text);
        // Hiding finishes within 0.7 s of stepping.
        shop.Hide();
        Engine.Step(0.7f);
        Assert.False(shop.gameObject.activeSelf);
    }

    [Fact]
    public void AFirstPayIsDoubledExceptThePackOfOneYuan()
    {
        Play.Start();
        // These are the gains per pack, first and repeat: pack 1 pays 60 both times, while packs 2
        // to 4 pay double the first time.
        int[] first = { 60, 396, 760, 1776 };
        int[] again = { 60, 198, 380, 888 };
        for (int pack = 1; pack <= 4; pack++)
        {
            foreach (int gems in new[] { first[pack - 1], again[pack - 1] })
            {
                int before = Saver.GetGem();
                Scenes.SDK.BuyDiams(pack.ToString());
                Engine.Step(3f);
                Assert.Equal(before + gems, Saver.GetGem());
            }
        }
    }

    [Fact]
    public void TheGoldFlightCreditsExactlyItsCount()
    {
        Play.Start();
        UIWin win = Play.View<UIWin>();
        Text label = Play.Find(win.img_gold_total, "txt_coins").GetComponent<Text>();
        int total = 0;
        foreach (int num in new[] { 7, 50, 23 })
        {
            // Each flight credits its own amount, so the running totals are 7, 57 and 80.
            MVC.SendEvent("E_GoldFly", new GoldFlyArgs { IsGold = true, num = num, target = win.img_gold_total.gameObject });
            Engine.Step(3f);
            total += num;
            Assert.Equal(total, Saver.GetCoin());
            Assert.Equal(total.ToString(), label.text);
        }
    }

    [Fact]
    public void TheFreeGiftPaysAndCountsDownTenMinutes()
    {
        Play.Start();
        UIGift gift = Play.View<UIStart>().transform.Find("UIGift").GetComponent<UIGift>();
        Assert.True(gift.IsGiftAvailable);
        Assert.Equal("获得免费礼品", gift.texGift.text);

        gift.GetGfit();
        Engine.Step(0.5f);
        // The text after its first character is the coin amount, which must equal the coins saved.
        int shown = int.Parse(gift.texGift.text.Substring(1));
        // The second call collects the shown amount; afterwards the button hides and a ten-minute
        // countdown starts.
        gift.GetGfit();
        Engine.Step(3.5f);
        Assert.InRange(Saver.GetCoin(), 20, 49);
        Assert.Equal(shown, Saver.GetCoin());
        Assert.False(gift.imgBtnGift.gameObject.activeSelf);
        Assert.Matches("^00:(10:00|09:5\\d)$", gift.texGift.text);
        // The saved countdown end lies about 600 s after the game clock.
        Assert.InRange(long.Parse(Saver.GetGiftCountDown()) - Game.Instance.Timer.GameTime, 595, 600);

        // Cutting the remaining time to 2 s makes the gift available once that time runs out.
        gift.RemainSec = 2;
        Engine.Step(2.1f);
        Assert.True(gift.IsGiftAvailable);
    }

    [Fact]
    public void TheMedalWallAndASharedReturnPayOncePerDay()
    {
        Play.NewPrefs();
        // Medals 1 and 5 are saved, so items 0 and 4 show white and item 1 shows gray.
        Saver.SetHonor(1);
        Saver.SetHonor(5);
        Play.Start(PlayerPrefs.FilePath);
        UIStart start = Play.View<UIStart>();
        start.OnClickShare();
        UIMedal medal = start.UIMedal.GetComponent<UIMedal>();
        Assert.Equal(Color.white, medal.HonorItems[0].GetComponent<Image>().color);
        Assert.Equal(Color.gray, medal.HonorItems[1].GetComponent<Image>().color);
        Assert.Equal(Color.white, medal.HonorItems[4].GetComponent<Image>().color);
        Assert.True(medal.shareAwardInfo.activeSelf);

        medal.Share();
        // The share is settled when the app returns from a pause lasting 3.1 s of real time.
        Engine.PauseApp(true);
        Thread.Sleep(3100);
        Engine.PauseApp(false);
        Engine.Step(0.1f);
        // The first share pays 50 coins and clears the first-share flag; a second share only shows
        // the thanks tip.
        Assert.Equal(50, Saver.GetCoin());
        Assert.False(Saver.GetFirstShare());

        medal.Share();
        Engine.PauseApp(true);
        Thread.Sleep(3100);
        Engine.PauseApp(false);
        Assert.Equal("感谢您的分享", Play.TipText());
        Assert.Equal(50, Saver.GetCoin());
    }

    [Fact]
    public void RateUsOpensTheStoreOnFiveStarsAndTheCommentRewardPaysOnce()
    {
        Play.Start();
        UIStart start = Play.View<UIStart>();
        start.OnClickComment();
        UIGoodComment comment = start.comment.GetComponent<UIGoodComment>();
        // Five stars are selected by default, and OK on five stars sets no comment flag. Four
        // stars (index 3) sets the flag and shows the feedback tip.
        Assert.True(comment.tog_types[4].GetComponent<Toggle>().isOn);
        comment.OnClickOk();
        Assert.False(start.comment.activeSelf);
        Assert.False(Saver.GetIsComment());

        start.OnClickComment();
        comment.OnClickToggle(3);
        comment.OnClickOk();
        Assert.False(start.comment.activeSelf);
        Assert.True(Saver.GetIsComment());
        Assert.Equal("感谢您的反馈，我们会更加努力做得更好", Play.TipText());

        // The comment reward button shows on request and pays 100 coins once claimed.
        Scenes.SDK.ShowComment();
        Assert.True(start.btn_GoodComment.activeSelf);
        Scenes.SDK.CommentBack();
        Assert.False(start.btn_GoodComment.activeSelf);
        Assert.Equal(100, Saver.GetCoin());
    }

    [Fact]
    public void TheCanvasShowsTipsOneConfirmWindowAndEffects()
    {
        Play.Start();
        Transform effects = Play.View<UICanvas>().gird_Effect;
        MVC.SendEvent("E_TipsEffect", new TipsEffectArgs { tipsInfo = "获得", resCount = "20" });
        Assert.Equal("获得20", Play.TipText());
        Assert.True(Play.Find(Play.LastEffect(), "resItem").gameObject.activeSelf);

        MVC.CommandMap["E_Probe"] = typeof(ProbeCommand);
        // Two confirm requests leave only one window, carrying the later BuyId 7, which its sure
        // button passes to the command.
        MVC.SendEvent("E_WindowTips", new WindowTipsArgs { eventName = "E_Probe", BuyId = 4, tipsInfo = "?" });
        MVC.SendEvent("E_WindowTips", new WindowTipsArgs { eventName = "E_Probe", BuyId = 7, tipsInfo = "?" });
        MVC.SendEvent("E_MedalFly", new MedalFlyArgs { name = "UI/Honor/honor1" });
        MVC.SendEvent("E_PlayUIEffect", new EffectArgs { name = "face_Bomb" });
        Engine.Step(0.1f);
        int windows = 0;
        string names = "";
        for (int i = 0; i < effects.childCount; i++)
        {
            names += effects.GetChild(i).name + ";";
            if (effects.GetChild(i).GetComponent<WindowTips>() != null)
            {
                windows++;
                Play.Find(effects.GetChild(i), "Btn_Sure").GetComponent<Button>().onClick.Invoke();
            }
        }
        Assert.Equal(1, windows);
        Assert.Equal(7, ProbeCommand.Last);
        // Effect prefabs are added as clones named after their resource.
        Assert.Contains("MedalFly(Clone);", names);
        Assert.Contains("face_Bomb(Clone);", names);
    }

    private class ProbeCommand : Controller
    {
        public static int Last;

        public override void Execute(object data)
        {
            Last = (int)data;
        }
    }
}
