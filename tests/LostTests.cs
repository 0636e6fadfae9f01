/*
 * Checks how a race is lost: in advanced mode a wall ends it, while in easy mode only the sea
 * does. It also walks the lost, wait and pause screens through restart, revive by video, home and
 * resume. The time scale is checked throughout, because a revive slows the game to 0.75 and
 * leaving the race restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LostTests
{
    /// <summary>
    /// Easy and advanced progress are both set to 12 before loading, which unlocks advanced mode;
    /// then the level is chosen and started.
    /// </summary>
    private static void StartAdvanced(int level)
    {
        Play.NewPrefs();
        Saver.SetEasyProgress(12);
        Saver.SetProgress(12);
        Play.Start(PlayerPrefs.FilePath);
        Play.SelectLevel(level, true);
        Engine.Step(0.1f);
        Play.Go();
    }

    [Fact]
    public void AWallEndsAnAdvancedRaceAndTheLostScreenOffersRestartVideosAndHome()
    {
        StartAdvanced(1);
        GameObject wall = GameObject.FindGameObjectWithTag("Block");
        Engine.CollisionEnter(Play.Player, wall);
        Assert.Equal(GameState.End, Game.Instance.gState);
        Engine.Step(2f);
        UILost lost = Play.View<UILost>();
        Assert.True(lost.gameObject.activeSelf);
        // A loss records no completion time and leaves progress at 12.
        Assert.Equal(0, Saver.GetLevelCompleteTime(1));
        Assert.Equal(12, Saver.GetProgress());

        // The end-screen video pays 20 coins and hides the video offer.
        Scenes.SDK.VideoBack("end");
        Engine.Step(3f);
        Assert.Equal(20, Saver.GetCoin());
        Assert.False(lost.videoPlane.activeSelf);

        lost.OnClickRestart();
        Engine.Step(0.1f);
        Assert.Equal(1, Play.Model.PlayLevelIndex);
        Play.Go();
        Assert.Equal(1f, Time.timeScale);
        Engine.Trigger(Play.Player, Play.Items("Bomb")[0]);
        Assert.Equal(GameState.End, Game.Instance.gState);
        Engine.Step(2f);

        // The failed video revives the player onto the wait screen, and the next start runs slowed
        // to 0.75.
        Scenes.SDK.VideoBack("failed");
        Engine.Step(0.1f);
        Assert.True(Play.View<UIWait>().gameObject.activeSelf);
        Play.Go();
        Assert.Equal(0.75f, Time.timeScale);
        Engine.Trigger(Play.Player, GameObject.FindGameObjectWithTag("Sea"));
        Engine.Step(3f);
        // Ending the race in the sea restores the normal time scale before the lost screen shows.
        Assert.Equal(1f, Time.timeScale);
        Assert.True(lost.gameObject.activeSelf);

        lost.OnClickHome();
        Engine.Step(0.1f);
        // Going home loads build index 1 and resets the game state to Default.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Engine.Step(0.5f);
        Assert.True(Play.View<UIStart>().gameObject.activeSelf);
        Assert.Equal(GameState.Default, Game.Instance.gState);
    }

    [Fact]
    public void AnEasyWallHitOnlyBouncesButTheSeaEndsTheRace()
    {
        Play.Start();
        Play.SelectLevel(1);
        Engine.Step(0.1f);
        Play.Go();
        GameObject wall = GameObject.FindGameObjectWithTag("Block");
        // In easy mode, two wall hits and a bomb leave the race running.
        Engine.CollisionEnter(Play.Player, wall);
        Engine.CollisionEnter(Play.Player, wall);
        Engine.Trigger(Play.Player, Play.Items("Bomb")[0]);
        Engine.Step(2.5f);
        Assert.Equal(GameState.Run, Game.Instance.gState);
        Assert.False(Play.View<UILost>().gameObject.activeSelf);

        Engine.Trigger(Play.Player, GameObject.FindGameObjectWithTag("Sea"));
        Engine.Step(2f);
        Assert.True(Play.View<UILost>().gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTheRaceAndHomeClearsTheSlowDown()
    {
        Play.Start();
        Play.SelectLevel(1);
        Engine.Step(0.1f);
        Play.Go();
        Play.View<UIRun>().OnClickPause();
        UIPause pause = Play.View<UIPause>();
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        float timer = Play.Model.RunTimer;
        // With the time scale at 0, a full second of stepping leaves the run timer unchanged.
        Engine.Step(1f);
        Assert.Equal(timer, Play.Model.RunTimer);

        pause.OnClickResume();
        Assert.Equal(1f, Time.timeScale);
        Engine.Step(0.5f);
        Assert.True(Play.Model.RunTimer > timer);

        // A slow-down set before pausing is restored on resume, instead of full speed.
        Play.Model.SlowDown = true;
        Play.View<UIRun>().OnClickPause();
        pause.OnClickResume();
        Assert.Equal(0.75f, Time.timeScale);

        Play.View<UIRun>().OnClickPause();
        // Going home from the pause screen clears the slow-down flag and resets the time scale.
        pause.OnClickHome();
        Assert.False(Play.Model.SlowDown);
        Assert.Equal(1f, Time.timeScale);
        Engine.Step(0.5f);
        Assert.True(Play.View<UIStart>().gameObject.activeSelf);
    }
}
