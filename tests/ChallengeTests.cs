/*
 * Plays the daily challenge twice on one day through the start screen. The first run collects two
 * coins before hitting the sea and pays gold per star. The second run starts after the panel has
 * switched to a countdown, and it pays nothing. Between calls, Engine.Step advances time so that
 * panels open and end screens appear before they are read.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void TheDailyChallengePaysPerStarAndClosesForTheDay()
    {
        Play.Start();
        UIStart start = Play.View<UIStart>();
        start.OnClickchallengeOfDay();
        Engine.Step(0.1f);
        ChallengeOfDay panel = start.challenge.GetComponent<ChallengeOfDay>();
        // Before any run today, the panel shows its open text rather than a countdown.
        Assert.Equal("当前开放", panel.txt_ChallengeTime.text);

        start.OnClickStartChallenge();
        GameModel model = Play.Model;
        // Starting picks one of the five challenge levels, 101 to 105, in trap mode and hard
        // difficulty. The day's chance is spent at once, before the run ends.
        Assert.InRange(model.PlayLevelIndex, 101, 105);
        Assert.Equal(LevelMode.Trap, model.levelMode);
        Assert.Equal(DifficultyMode.Difficulty, model.gameDifficulty);
        Assert.False(Saver.GetCanChallenge());
        Engine.Step(0.1f);
        Play.Go();
        Assert.Equal("每日挑战", Play.View<UIRun>().text_level.text);
        Engine.Trigger(Play.Player, Play.Items("Coin")[0]);
        Engine.Trigger(Play.Player, Play.Items("Coin")[1]);
        Engine.Trigger(Play.Player, GameObject.FindGameObjectWithTag("Sea"));
        // Two coins and then the sea end the run; five seconds lets the end screen come up.
        Engine.Step(5f);

        UIChallengeEnd end = Play.View<UIChallengeEnd>();
        Assert.True(end.gameObject.activeSelf);
        // Two stars pay 20 gold, so 10 per star. Normal progress, daily mission progress and the
        // level's completion time all stay at 0.
        Assert.Equal("本次挑战收集了2颗星星，奖励20金币！", end.awardInfo.GetComponent<Text>().text);
        Assert.Equal(20, Saver.GetCoin());
        Assert.Equal(0, Saver.GetProgress());
        Assert.Equal(0, Saver.GetDailyMissionProgress());
        Assert.Equal(0, Saver.GetLevelCompleteTime(model.PlayLevelIndex));

        end.OnClickHome();
        Engine.Step(0.5f);
        start = Play.View<UIStart>();
        start.OnClickchallengeOfDay();
        Engine.Step(0.1f);
        panel = start.challenge.GetComponent<ChallengeOfDay>();
        // Once the day's run is played, the panel counts down in hh:mm:ss and hides its go button.
        Assert.Matches("^\\d\\d:\\d\\d:\\d\\d$", panel.txt_ChallengeTime.text);
        Assert.False(panel.btn_GotoChallenge.gameObject.activeSelf);

        start.OnClickStartChallenge();
        Engine.Step(0.1f);
        Play.Go();
        Engine.Trigger(Play.Player, GameObject.FindGameObjectWithTag("Sea"));
        Engine.Step(5f);
        end = Play.View<UIChallengeEnd>();
        Assert.Equal("本次挑战没有收集到星星，下次加油哦！", end.awardInfo.GetComponent<Text>().text);
        // A run with no stars greys the cup and leaves the gold at 20.
        Assert.Equal(Color.gray, end.img_winPage_cup.GetComponent<Image>().color);
        Assert.Equal(20, Saver.GetCoin());

        end.OnClickGarage();
        Engine.Step(0.5f);
        Assert.False(end.gameObject.activeSelf);
        Assert.True(Play.View<UISelectCar>().gameObject.activeSelf);
        Assert.True(GameObject.FindGameObjectWithTag("Spawner").GetComponent<Spawner>().Garage.gameObject.activeSelf);
    }
}
