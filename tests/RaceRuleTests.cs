/*
 * Checks the settlement rules on GameModel directly, the time formats in Saver, and which contacts
 * count during a level. Settlement runs through StartGame, a set RunTimer and EndGame, and is then
 * read back from Saver.
 */
using UnityEngine;
using Xunit;

public class RaceRuleTests
{
    /// <summary>
    /// Builds a winning result, with or without the cup.
    /// </summary>
    private static EndLevelArgs Won(bool cup)
    {
        return new EndLevelArgs { IsSuccess = true, IsGotCup = cup };
    }

    [Fact]
    public void SettlingRecordsFasterTimesCupsOnceAndProgressThatOnlyRises()
    {
        Play.Start();
        GameModel model = Play.Model;
        model.StartGame(5);
        model.RunTimer = 30;
        // Level 5 won in 30 s with the cup is a record. It sets easy progress to 5, and the task
        // counts follow.
        model.EndGame(Won(true));
        Assert.True(model.IsNewRecord);
        Assert.Equal(5, Saver.GetEasyProgress());
        Assert.Equal(5, Saver.GetEachTaskProgress("DoneEasy"));
        Assert.Equal(1, Saver.GetEachTaskProgress("DoneEasyCup"));

        // A slower 40 s replay of level 5 is not a record, keeps the 30 s time and does not count
        // the cup again.
        model.StartGame(5);
        model.RunTimer = 40;
        model.EndGame(Won(true));
        Assert.False(model.IsNewRecord);
        Assert.Equal(30, Saver.GetLevelCompleteTimeToEasy(5));
        Assert.Equal(1, Saver.GetEachTaskProgress("DoneEasyCup"));

        // The first win of level 3 is a record even though the level is below progress. Without
        // the cup none is saved, and progress stays at 5.
        model.StartGame(3);
        model.RunTimer = 20;
        model.EndGame(Won(false));
        Assert.True(model.IsNewRecord);
        Assert.False(Saver.GetLevelCupToEasy(3));
        Assert.Equal(5, model.EasyProgress);

        // A loss on level 6 saves no time and does not raise progress; after four settled races
        // the daily count reads 4.
        model.StartGame(6);
        model.EndGame(new EndLevelArgs { IsSuccess = false });
        Assert.Equal(5, model.EasyProgress);
        Assert.Equal(0, Saver.GetLevelCompleteTimeToEasy(6));
        Assert.Equal(4, Saver.GetDailyMissionProgress());

        // Advanced mode records into its own time, cup and progress, leaving easy progress at 5.
        model.gameDifficulty = DifficultyMode.Difficulty;
        model.StartGame(2);
        model.RunTimer = 9;
        model.EndGame(Won(true));
        Assert.Equal(9, Saver.GetLevelCompleteTime(2));
        Assert.True(Saver.GetLevelCup(2));
        Assert.Equal(1, Saver.GetEachTaskProgress("DoneDifficultyCup"));
        Assert.Equal(2, Saver.GetProgress());
        Assert.Equal(5, Saver.GetEasyProgress());

        // Level 101 saves no time and leaves advanced progress at 2.
        model.StartGame(101);
        model.RunTimer = 9;
        model.EndGame(Won(true));
        Assert.Equal(0, Saver.GetLevelCompleteTime(101));
        Assert.Equal(2, Saver.GetProgress());
        Assert.Equal(5, Saver.GetDailyMissionProgress());
    }

    [Fact]
    public void TimesAreFormattedForTheRaceAndTheCountdowns()
    {
        // Zero shows the placeholder, and 75.25 s becomes 1 minute, 15 seconds and 25 hundredths.
        Assert.Equal(" -- : -- : -- ", Saver.ConvertTimerFromIntToString(0));
        Assert.Equal("12:50", Saver.ConvertTimerFromIntToString(12.5f));
        Assert.Equal("59:75", Saver.ConvertTimerFromIntToString(59.75f));
        Assert.Equal("1:15:25", Saver.ConvertTimerFromIntToString(75.25f));
        Assert.Equal("00:00:45", Saver.TimeCycle(45));
        // 3725 s is 1 h, 2 min and 5 s.
        Assert.Equal("01:02:05", Saver.TimeCycle(3725));
        Assert.Equal("23:59:59", Saver.TimeCycle(86399));
    }

    [Fact]
    public void ContactsCountOnlyInTheRaceAndEasyWallHitsRestForAWhile()
    {
        Play.Start();
        Play.SelectLevel(1);
        Engine.Step(0.1f);
        // Stars touched on the wait screen are not collected: the state stays Wait and all four
        // stars remain.
        Play.CollectAll();
        Engine.Step(0.1f);
        Assert.Equal(GameState.Wait, Game.Instance.gState);
        Assert.Equal(4, Play.Items("Coin").Count);

        Play.Go();
        Transform effects = Play.View<UICanvas>().gird_Effect;
        int before = effects.childCount;
        GameObject wall = GameObject.FindGameObjectWithTag("Block");
        Engine.CollisionEnter(Play.Player, wall);
        // A second hit right after the first adds no tip; after 1.3 s a third hit adds one again.
        Engine.CollisionEnter(Play.Player, wall);
        Assert.Equal(before + 1, effects.childCount);
        Engine.Step(1.3f);
        Engine.CollisionEnter(Play.Player, wall);
        Assert.Equal(before + 2, effects.childCount);
        Assert.Equal(GameState.Run, Game.Instance.gState);

        Engine.Trigger(Play.Player, Play.Items("Coin")[0]);
        Engine.Trigger(Play.Player, Play.Items("Coin")[1]);
        Assert.Equal(GameState.Run, Game.Instance.gState);
        // Level 1 needs three stars, so the third one wins.
        Engine.Trigger(Play.Player, Play.Items("Coin")[2]);
        Assert.Equal(GameState.Win, Game.Instance.gState);
    }
}
