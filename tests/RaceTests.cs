/*
 * Plays level 1 from selection to a win, checking the wait screen, the map-check toggle, the
 * countdown, the camera zoom, the pickups and the saved rewards. It then goes on to level 2 and
 * restarts it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests
{
    [Fact]
    public void ARaceIsWonAndSettled()
    {
        Play.Start();
        Play.SelectLevel(1);
        GameModel model = Play.Model;
        Assert.Equal(LevelMode.Collect, model.levelMode);
        // Level 1 is a Collect level won by collecting three stars.
        Assert.Equal(3, model.PassStarNeed);
        UIWait wait = Play.View<UIWait>();
        Assert.True(wait.gameObject.activeSelf);
        Assert.Equal(GameState.Wait, Game.Instance.gState);
        // A level never finished shows an empty best time.
        Assert.Equal("", wait.txt_LevelCompleteTime.text);
        Assert.True(wait.guideTips.activeSelf);
        Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Assert.Equal(21, camera.orthographicSize);
        // The player starts at (-2, 2, -16), with the camera at size 21.
        Assert.Equal(new Vector3(-2, 2, -16).ToString(), Play.Player.transform.position.ToString());
        Engine.Step(0.5f);

        wait.OnClickCheckMap();
        Assert.Equal(GameState.CheckMap, Game.Instance.gState);
        // Clicking map check twice toggles the state from CheckMap to CheckBack.
        wait.OnClickCheckMap();
        Assert.Equal(GameState.CheckBack, Game.Instance.gState);

        wait.OnClickStartGame();
        UIRun run = Play.View<UIRun>();
        // The countdown starts at 3 and reads 2 after half a second; by 1.3 s the race is running.
        Assert.Equal("3", run.text_countDown.text);
        Engine.Step(0.5f);
        Assert.Equal("2", run.text_countDown.text);
        Engine.Step(0.8f);
        Assert.Equal(GameState.Run, Game.Instance.gState);
        float startSpeed = Play.Player.GetComponent<Rigidbody>().velocity.magnitude;
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("bg_music", Game.Instance.gameObject.GetComponents<AudioSource>()[0].clip.name);
        Engine.Step(1f);
        Assert.InRange(model.RunTimer, 0.9f, 1.1f);
        // Once the race runs, the camera zooms in from size 21 to between 13 and 16.
        Assert.InRange(camera.orthographicSize, 13f, 16f);

        // The cup pickup shows its small icon after its animation.
        Engine.Trigger(Play.Player, Play.Items("Cup")[0]);
        Engine.Step(1.4f);
        Assert.Equal("img_cup_small", run.img_cup.GetComponent<Image>().overrideSprite.name);
        Engine.Trigger(Play.Player, Play.Items("Coin")[0]);
        Assert.Equal("1/3", run.txt_targetNum.text);
        Play.CollectAll();
        Assert.Equal(GameState.Win, Game.Instance.gState);
        Engine.Step(1f);
        // After the win the camera zooms closer, to between 5 and 10.
        Assert.InRange(camera.orthographicSize, 5f, 10f);
        Engine.Step(4f);

        UIWin win = Play.View<UIWin>();
        Assert.True(win.gameObject.activeSelf);
        Assert.False(run.gameObject.activeSelf);
        Assert.Equal(Saver.ConvertTimerFromIntToString(model.RunTimer), win.txt_endTime.text);
        Assert.True(win.newRecord.activeSelf);
        // A win with the cup pays 10 coins and 2 gems, and saves the time, the cup, the progress
        // and the task counts.
        Assert.Equal(10, Saver.GetCoin());
        Assert.Equal(2, Saver.GetGem());
        Assert.Equal(model.RunTimer, Saver.GetLevelCompleteTimeToEasy(1));
        Assert.True(Saver.GetLevelCupToEasy(1));
        Assert.Equal(1, Saver.GetEachTaskProgress("DoneEasyCup"));
        Assert.Equal(1, Saver.GetEasyProgress());
        Assert.Equal(1, Saver.GetEachTaskProgress("DoneEasy"));
        Assert.Equal(1, Saver.GetDailyMissionProgress());
        Assert.True(win.btn_nextLevel.activeSelf);

        win.OnClickNextLevel();
        Engine.Step(0.1f);
        Assert.Equal(2, model.PlayLevelIndex);
        Assert.Equal(LevelMode.Rush, model.levelMode);
        Play.Go();
        // Level 2 starts at the same speed as level 1, to three decimal places.
        Assert.Equal(startSpeed, Play.Player.GetComponent<Rigidbody>().velocity.magnitude, 3);
        // Touching the end point wins a Rush level.
        Engine.CollisionEnter(Play.Player, Play.Items("EndPoint")[0]);
        Engine.Step(2f);
        Assert.True(win.gameObject.activeSelf);
        Assert.Equal(2, Saver.GetEasyProgress());

        win.OnClickRestart();
        Engine.Step(0.1f);
        Assert.Equal(2, model.PlayLevelIndex);
        Assert.True(Play.View<UIWait>().gameObject.activeSelf);
    }
}
