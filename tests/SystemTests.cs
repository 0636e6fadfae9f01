/*
 * Drives whole-game flows through the Play and Engine harness: the settings panel, the daily reset
 * clock, callbacks sent through Scenes.SDK, and pooling with restart. Several tests seed values
 * through Saver before Play.Start so the boot reads them. Engine.Step advances simulated time so
 * timers and timed transitions run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SystemTests
{
    [Fact]
    public void SettingsSwitchSoundsShowAboutAndRedeemCodes()
    {
        Play.Start();
        Play.View<UIStart>().OnClickSetting();
        // Panels animate in and out, so each open or close is followed by a half-second step
        // before its active state is checked.
        Engine.Step(0.5f);
        UISetting setting = Play.View<UISetting>();
        Assert.True(setting.setting.activeSelf);

        setting.OnClickBgSound();
        Assert.False(Saver.GetSwitchOfBgSound());
        Assert.Equal(0f, Game.Instance.Sound.BgVolume);
        Assert.Equal("btn_sound_off", setting.but_BgSound.GetComponent<Image>().overrideSprite.name);
        setting.OnClickEffectSound();
        Assert.False(Saver.GetSwitchOfEffectSound());
        Assert.Equal(0f, Game.Instance.Sound.EffectVolume);
        setting.OnClickEffectSound();
        Assert.Equal(1f, Game.Instance.Sound.EffectVolume);
        Assert.Equal("btn_sound_on1", setting.but_EffectSound.GetComponent<Image>().overrideSprite.name);

        setting.OnClickAboutUs();
        Scenes.SDK.VersionName("1.2");
        Scenes.SDK.ChannelName("test");
        Engine.Step(0.5f);
        Assert.True(setting.aboutUs.activeSelf);
        Assert.Equal("版本号：1.2(test)", setting.txt_versionName.text);
        setting.OnClickAboutUsBack();
        Engine.Step(0.5f);

        setting.OnClickRedeemCode();
        Engine.Step(0.5f);
        UIRedeemCode redeem = setting.RedeemCode.GetComponent<UIRedeemCode>();
        redeem.OnClickOk();
        Assert.Equal("输入不能为空", Play.TipText());
        redeem.input.text = "GIFT2026";
        // Focusing and then unfocusing the field, with a step in between, lets it finish editing
        // before OK reads the text.
        Engine.SetFocus(redeem.input, true);
        Engine.Step(0.1f);
        Engine.SetFocus(redeem.input, false);
        Engine.Step(0.1f);
        redeem.OnClickOk();
        // The accepted code stays stored, which is what makes a second OK with the same text
        // report a repeat.
        Assert.Equal("GIFT2026", PlayerPrefs.GetString("TempRedeemCode"));
        redeem.OnClickOk();
        Assert.Equal("请不要重复输入", Play.TipText());

        // The SDK answers the pending request; both the tip and the gem balance must show 198.
        Scenes.SDK.GetRedeemCode("2");
        Assert.Equal("兑换成功，获得198", Play.TipText());
        Assert.Equal(198, Saver.GetGem());
        Scenes.SDK.GetRedeemCodeErr("兑换码已过期");
        Assert.Equal("兑换码已过期", Play.TipText());

        setting.OnClickBack();
        Engine.Step(0.5f);
        Assert.False(setting.gameObject.activeSelf);
    }

    [Fact]
    public void TheDailyClockRunsFromNowAndResetsTheDay()
    {
        Play.NewPrefs();
        long now = long.Parse(Saver.GetTimeStamp());
        // The next daily update is set three seconds ahead, so the day has not turned at boot and
        // the counters seeded here must survive start-up.
        Saver.SetUpdateTime((now + 3).ToString());
        Saver.SetVideoNum(3);
        Saver.SetFirstShare(1);
        Saver.SetCanChallenge(1);
        Saver.SetTaskIsGetOk(1, 1);
        Saver.SetDailyMissionProgress(4);
        Play.Start(PlayerPrefs.FilePath);
        Assert.InRange(Game.Instance.Timer.GameTime, now, now + 3);
        Assert.False(Saver.GetSignIsTime());
        Assert.Equal(3, Saver.GetVideoNum());

        // Stepping 3.5 s crosses that moment, so the daily flags reset and the update time moves
        // on by exactly 86400 s.
        Engine.Step(3.5f);
        Assert.True(Saver.GetSignIsTime());
        Assert.Equal(0, Saver.GetVideoNum());
        Assert.True(Saver.GetFirstShare());
        Assert.True(Saver.GetCanChallenge());
        Assert.False(Saver.GetTaskIsGetOk(1));
        Assert.Equal(0, Saver.GetDailyMissionProgress());
        Assert.Equal((now + 3 + 86400).ToString(), Saver.GetUpdateTime());

        // Even after the SDK reports a time and the app pauses and resumes, the game clock must
        // stay within ten seconds of the real start.
        Scenes.SDK.TimeBack("1000");
        Engine.PauseApp(true);
        Engine.PauseApp(false);
        Assert.InRange(Game.Instance.Timer.GameTime, now, now + 10);
    }

    [Fact]
    public void MissedDaysCountOnceAndAFinishedSignInStaysClosed()
    {
        Play.NewPrefs();
        long now = long.Parse(Saver.GetTimeStamp());
        // Three days and 100 s stale: old + 4*86400 = now + 86300 is the first boundary after now,
        // so the missed days collapse into one advance.
        long old = now - 3 * 86400 - 100;
        Saver.SetUpdateTime(old.ToString());
        Saver.SetOpenSign(1);
        Play.Start(PlayerPrefs.FilePath);
        Engine.Step(1f);
        Assert.Equal((old + 4 * 86400).ToString(), Saver.GetUpdateTime());
        Assert.False(Saver.GetSignIsTime());
        Engine.Step(2f);
        Assert.Equal((old + 4 * 86400).ToString(), Saver.GetUpdateTime());
    }

    /// <summary>
    /// Records, in arrival order, the name of each event it handles; RegisterEvents lists the two
    /// SDK-driven events it listens for.
    /// </summary>
    private class ProbeView : View
    {
        public readonly List<string> Events = new List<string>();

        public override string Name
        {
            get { return "V_Probe"; }
        }

        public override void RegisterEvents()
        {
            AttentionEvents.Add("ES_NoAwardAds");
            AttentionEvents.Add("ES_PayError");
        }

        public override void HandleEvent(string eventName, object data)
        {
            Events.Add(eventName);
        }
    }

    [Fact]
    public void TheSdkCallbacksReachTheViews()
    {
        Play.Start();
        UIWin win = Play.View<UIWin>();
        UILost lost = Play.View<UILost>();
        UISelectCar garage = Play.View<UISelectCar>();
        UISignIn signIn = Play.View<UISignIn>();
        signIn.Show();
        UIStart start = Play.View<UIStart>();
        UISetting setting = Play.View<UISetting>();
        // Every target is hidden first, so each later activeSelf check proves that one SDK
        // callback switched it back on.
        foreach (GameObject go in new[] { win.videoPlane, lost.slowPlane, lost.videoPlane, garage.btn_video, signIn.btn_Free.gameObject, start.btn_Share, setting.btn_aboutUs })
        {
            go.SetActive(false);
        }
        // The "end" placement enables the video planes of both result screens but not the slow
        // plane, which only "failed" enables.
        Scenes.SDK.HasVideo("end");
        Assert.True(win.videoPlane.activeSelf && lost.videoPlane.activeSelf);
        Assert.False(lost.slowPlane.activeSelf);
        Scenes.SDK.HasVideo("failed");
        Assert.True(lost.slowPlane.activeSelf);
        Scenes.SDK.HasVideo("shop");
        Assert.True(garage.btn_video.activeSelf);
        Scenes.SDK.HasVideo("signin");
        Assert.True(signIn.btn_Free.gameObject.activeSelf);
        Scenes.SDK.OpenShare();
        Assert.True(start.btn_Share.activeSelf);
        Assert.True(start.shareTips.activeSelf);
        Scenes.SDK.OpenAboutUs();
        Assert.True(setting.btn_aboutUs.activeSelf);

        ProbeView probe = new GameObject("probe").AddComponent<ProbeView>();
        MVC.RegisterView(probe);
        Scenes.SDK.NoAwardAds("end");
        Scenes.SDK.PayError();
        Assert.Equal(new[] { "ES_NoAwardAds", "ES_PayError" }, probe.Events);

        Scenes.SDK.OpenQuit();
        Assert.True(Engine.QuitRequested);
    }

    /// <summary>
    /// Counts OnUnspawn calls so the test can see each time the pool takes the block back.
    /// </summary>
    private class Probe : MonoBehaviour, IReusable
    {
        public int Unspawned;

        public void OnSpawn()
        {
        }

        public void OnUnspawn()
        {
            Unspawned++;
        }
    }

    [Fact]
    public void RestartReloadsTheMenuAndABlockReturnsToThePool()
    {
        Play.Start();
        GameObject go = new GameObject("block");
        Block block = go.AddComponent<Block>();
        Probe probe = go.AddComponent<Probe>();
        block.Init();
        // Init gives the block a lifetime between 0.9 and 1.1 s: it is still active after 0.9 s,
        // and after 1.1 s it is deactivated and returned to the pool.
        Engine.Step(0.9f);
        Assert.True(go.activeSelf);
        Engine.Step(0.2f);
        Assert.False(go.activeSelf);
        Assert.Equal(1, probe.Unspawned);
        go.SetActive(true);
        block.Init();
        Engine.Step(1.1f);
        Assert.Equal(2, probe.Unspawned);

        go.SetActive(true);
        UIStart before = Play.View<UIStart>();
        before.OnClickGarage();
        // Restart reclaims the active pooled block at once, before the scene reload completes half
        // a second later.
        MVC.SendEvent("E_Restart");
        Assert.False(go.activeSelf);
        Assert.Equal(3, probe.Unspawned);
        Engine.Step(0.5f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        // Unity's equality reports the destroyed old menu view as null, so the reload replaced it,
        // and the garage comes back hidden.
        Assert.True(before == null);
        Assert.True(Play.View<UIStart>().gameObject.activeSelf);
        Assert.False(Play.View<UISelectCar>().gameObject.activeSelf);
    }
}
