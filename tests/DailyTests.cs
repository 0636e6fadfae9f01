/*
 * Drives the daily screens from the start screen: claiming a sign-in reward, the seven-day reward
 * table with its video-doubled day, and the task list with its ranking and rewards. Each test
 * begins with Play.Start. Engine.Step then lets panels open and rewards land before Saver is read.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyTests
{
    [Fact]
    public void SignInClaimsTheDaysRewardThenCountsDownToTheNextReset()
    {
        Play.Start();
        UIStart start = Play.View<UIStart>();
        start.OnClickSignIn();
        Engine.Step(0.5f);
        UISignIn signIn = Play.View<UISignIn>();
        // A fresh save has today's claim open and no day marked.
        Assert.True(signIn.btn_get.gameObject.activeSelf);
        Assert.False(signIn.img_SignsOk[0].activeSelf);

        signIn.btn_get.onClick.Invoke();
        Engine.Step(3f);
        // Day one pays 50 coins, marks the first day, and swaps the claim button for a countdown
        // to the next reset.
        Assert.Equal(50, Saver.GetCoin());
        Assert.True(signIn.img_SignsOk[0].activeSelf);
        Assert.False(signIn.btn_get.gameObject.activeSelf);
        Assert.StartsWith("下次领取剩余时间：", signIn.nextTime.text);
        Assert.False(start.signTips.activeSelf);
        Scenes.SDK.HasVideo("signin");
        Assert.False(signIn.btn_Free.gameObject.activeSelf);

        signIn.Hide();
        Engine.Step(0.5f);
        Assert.True(start.gameObject.activeSelf);
        start.OnClickSignIn();
        Engine.Step(0.5f);
        // Reopening the panel on the same day keeps the claim button hidden.
        Assert.False(signIn.btn_get.gameObject.activeSelf);
    }

    [Fact]
    public void SignInRewardsFollowTheDayAndTheVideoDoublesThem()
    {
        Play.Start();
        Play.View<UIStart>().OnClickSignIn();
        Engine.Step(0.5f);
        UISignIn signIn = Play.View<UISignIn>();
        // Rewards are listed by day index. Day 2 is claimed through the video callback and so pays
        // double, 20 gems times 2 giving 40.
        int[] coins = { 50, 50, 0, 100, 100, 100, 0 };
        int[] gems = { 0, 0, 20, 0, 0, 0, 100 };
        for (int day = 0; day < 7; day++)
        {
            int coin = Saver.GetCoin();
            int gem = Saver.GetGem();
            // Setting the sign flag to 1 and showing the panel again opens the next claim, so all
            // seven days run in one pass.
            Saver.SetSignIsTime(1);
            signIn.Show();
            if (day == 2)
            {
                Scenes.SDK.VideoBack("signin");
            }
            else
            {
                signIn.btn_get.onClick.Invoke();
            }
            Engine.Step(3f);
            int times = day == 2 ? 2 : 1;
            Assert.Equal(coin + coins[day] * times, Saver.GetCoin());
            Assert.Equal(gem + gems[day] * times, Saver.GetGem());
        }
        // After the seventh claim, sign-in counts as done and the start screen drops its sign-in
        // button.
        Assert.True(Saver.GetOpenSign());
        Assert.False(Play.View<UIStart>().btn_Sign.activeSelf);
    }

    [Fact]
    public void TasksShowProgressAndPayGemsOrMedals()
    {
        Play.NewPrefs();
        Saver.SetEachTaskProgress("DoneEasy", 12);
        Saver.SetEachTaskProgress("GetCar", 1);
        // The task progress is written to a new prefs file before starting, so the game loads it
        // from that file.
        Play.Start(PlayerPrefs.FilePath);
        Saver.SetDailyMissionProgress(2);
        UIStart start = Play.View<UIStart>();
        Assert.True(start.taskTips.activeSelf);
        start.OnClickTask();
        Engine.Step(0.5f);
        UITask tasks = Play.View<UITask>();
        Assert.True(tasks.gameObject.activeSelf);
        Assert.Equal("2/5", tasks.DailyMission.GetComponent<Task>().txt_progress.text);

        Task[] rows = Rows(tasks);
        Assert.Equal(7, rows.Length);
        // Rank 2 marks the two rows whose goal is met, the first showing 12/12; the rest are still
        // open.
        Assert.Equal(new[] { 2, 2, 1, 1, 1, 1, 1 }, rows.Select(r => r.Rank));
        Assert.Equal("12/12", rows[0].txt_progress.text);
        Assert.Equal("12/60", rows.Single(r => r.taskInfo.text == "通关普通模式第60关").txt_progress.text);

        rows.Single(r => r.taskInfo.text == "通关普通模式第12关").OnClickGet();
        Assert.Equal("获得20", Play.TipText());
        Assert.Equal(20, Saver.GetGem());
        rows.Single(r => r.taskInfo.text == "购买1辆新车").OnClickGet();
        Assert.True(Saver.GetHonor(5));
        Engine.Step(1.5f);
        Assert.Equal(2, Saver.GetEachTaskProgress("DoneAll"));
        rows = Rows(tasks);
        // Claimed rows drop to rank 0 and move to the end, showing their done mark instead of a
        // claim button. The two claims also raise DoneAll to 2.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 0, 0 }, rows.Select(r => r.Rank));
        Assert.False(rows[5].btn_get.gameObject.activeSelf);
        Assert.True(rows[5].done.activeSelf);

        tasks.OnClickShop();
        Assert.True(Play.View<UIShop>().gameObject.activeSelf);
        tasks.Hide();
        Engine.Step(0.5f);
        Assert.False(start.taskTips.activeSelf);
    }

    /// <summary>
    /// Takes the children from index 1 on, skipping child 0, so eight children give seven rows. A
    /// list with no children makes Enumerable.Range throw on a count of -1.
    /// </summary>
    private static Task[] Rows(UITask tasks)
    {
        Transform list = tasks.taskOfAll.transform;
        return Enumerable.Range(1, list.childCount - 1).Select(i => list.GetChild(i).GetComponent<Task>()).ToArray();
    }
}
