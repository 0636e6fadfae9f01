/*
 * Checks that gems survive a restart on the same prefs file, and that the server time callback
 * drives the challenge and sign-in countdowns.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MendTests
{
    [Fact]
    public void GemsSavedBeforeARestartAreKeptAndChangesAddToThem()
    {
        Play.Start();
        string prefs = PlayerPrefs.FilePath;
        Game.Instance.UpdateGems(100);

        Play.Start(prefs);
        Assert.Equal(100, Play.Model.Gem);
        // 100 saved gems minus 10 leaves 90.
        Game.Instance.UpdateGems(-10);
        Assert.Equal(90, Saver.GetGem());
    }

    [Fact]
    public void TheServerTimeSetsTheClockThatTheCountdownsRead()
    {
        Play.Start();
        long reset = long.Parse(Saver.GetUpdateTime());
        Saver.SetCanChallenge(1);
        // The clock is set one hour before the saved reset time, so the challenge countdown reads
        // one hour, allowing one second of drift.
        Scenes.SDK.TimeBack((reset - 3600).ToString());
        UIStart start = Play.View<UIStart>();
        start.OnClickchallengeOfDay();
        Engine.Step(0.1f);
        Assert.Contains(start.challenge.GetComponent<ChallengeOfDay>().txt_ChallengeTime.text, new[] { "01:00:00", "00:59:59" });

        start.OnClickSignIn();
        Engine.Step(0.5f);
        UISignIn signIn = Play.View<UISignIn>();
        signIn.btn_get.onClick.Invoke();
        // After claiming, the clock is set two hours before the reset time, so the next-claim
        // countdown reads two hours.
        Scenes.SDK.TimeBack((reset - 7200).ToString());
        Engine.Step(0.1f);
        Assert.Contains(signIn.nextTime.text, new[] { "下次领取剩余时间：02:00:00", "下次领取剩余时间：01:59:59" });
    }
}
