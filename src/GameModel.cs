/*
 * Holds the player's saved progress, coins and gems, and the state of the level being played,
 * reading and writing them through Saver. Init loads coins, gems and both progress tracks and sets
 * the sound volumes. StartGame clears the last run's results, loads the level and sends
 * E_StartLevel; StartRun sets the time scale and marks play as running. EndGame stops the run and,
 * on a success outside Trap mode, records the time, cup and progress into the easy or the normal
 * track, chosen by gameDifficulty. The Coin and Gem setters save every change and announce it with
 * an event.
 */
using UnityEngine;

public class GameModel : Model {

    //已解锁关卡
    private int m_GameProgress;
    //已解锁简单关卡
    private int m_EasyProgress = 0;

    //当前关卡
    private int m_PlayLevelIndex;

    /// <summary>
    /// Set by StartGame from the level's numeric mode; EndGame reads it to skip settlement for Trap
    /// levels.
    /// </summary>
    public LevelMode levelMode;
    /// <summary>
    /// Chooses between the easy and normal progress tracks in MapProgress and EndGame; this class
    /// never assigns it.
    /// </summary>
    public DifficultyMode gameDifficulty;
    private Level m_level = new Level();

    //过关需要的牌杯
    private int m_PassStarNeed;

    //开始计时
    private float m_RunTimer = 0;

    //游戏慢速
    private bool m_SlowDown = false;
    //是否获得奖牌
    private bool m_IsGotCup;
    //刷新成绩
    private bool m_IsNewRecord;

    //是否处于游戏状态
    private bool m_IsPlaying = false;
    /// <summary>
    /// Upper bound used by PlayMapIndex; level indices above it fall back to map 1.
    /// </summary>
    private int levelCount=60;
    private int m_coins;
    private int m_Gems;
    /// <summary>
    /// Counts runs that reach EndGame past the Trap check, failures included; every second one
    /// shows an interstitial.
    /// </summary>
    private int endNum;//游戏失败或者成功加1
    #region 外部属性

    //模型名
    public override string Name { get { return "M_GameModel"; } }
    //当前关卡数据
    public Level Level { get { return m_level; } }
    //已解锁关卡
    public int GameProgress { get { return m_GameProgress; } }
    //已解锁简单关卡
    public int EasyProgress { get { return m_EasyProgress; } }
    //已解锁地图
    public int MapProgress
    {
        get
        {
            // Each map covers 12 levels and the result is capped at 5: progress 0 or 11 gives map
            // 1, 12 gives 2, and 60 gives 6, which is capped to 5.
            if (gameDifficulty == DifficultyMode.Easy)
            {
                if (m_EasyProgress/12 + 1 <= 5 ) return m_EasyProgress/12 + 1;
                else                    return 5;
            }
            else
            {
            if (m_GameProgress / 12 + 1 <= 5) return m_GameProgress / 12 + 1;
            else return 5;

            }
        }
    }

    //当前关卡
    public int PlayLevelIndex{ get { return m_PlayLevelIndex; } }
    //正在游玩地图
    public int PlayMapIndex
    {
        get
        {
            // Levels 1 to 12 map to 1 and 13 to 24 map to 2, so 60 gives 5. Level 0 gives (-1)/12,
            // which truncates to 0 in C#, so the result is 1.
            if (m_PlayLevelIndex > levelCount) return 1;
            return (m_PlayLevelIndex-1)/12+1;
        }
    }

    //是否正在游戏
    public bool IsPlaying { get { return m_IsPlaying; } set { m_IsPlaying = value; } }

    //游戏慢速
    public bool SlowDown { get { return m_SlowDown; } set { m_SlowDown = value; } }
    //是否获得奖牌
    public bool IsGotCup { get { return m_IsGotCup; } }
    //刷新成绩
    public bool IsNewRecord { get { return m_IsNewRecord; } }
    //过关需要的杯数
    public int PassStarNeed { get { return m_PassStarNeed; } }
    //计时器
    public float RunTimer { get { return m_RunTimer; } set { m_RunTimer = value; } }
     
    public int Coin
    {
        get
        {
            return m_coins;
        }

        set
        {
            // The value is saved before the event goes out, so listeners that read Saver see the
            // new total. Only TotalCoins is filled in on the args.
            m_coins = value;
            Saver.SetCoin(m_coins);
            CoinsArgs args = new CoinsArgs();
            args.TotalCoins = Coin;
            SendEvent("EV_UpdateCoin", args);
        }
    }

    public int Gem
    {
        get
        {
            return m_Gems;
        }

        set
        {
            // Same order as Coin: save first, then send EV_UpdateGem with only TotalGems set.
            m_Gems = value;
            Saver.SetGem(m_Gems);
            CoinsArgs args = new CoinsArgs();
            args.TotalGems = Gem;
            SendEvent("EV_UpdateGem", args);
        }
    }
    #endregion

    #region 外部方法

    public void Init()
    {
        // Going through the Coin and Gem setters writes the values back through Saver and sends
        // EV_UpdateCoin and EV_UpdateGem during startup too.
        Coin = Saver.GetCoin();
        Gem = Saver.GetGem();
        //已解锁关卡
        m_GameProgress = Saver.GetProgress();
        //已解锁简单关卡
        m_EasyProgress = Saver.GetEasyProgress();
        // The stored switches map to full volume or silence; there is no level in between.
        if (Saver.GetSwitchOfBgSound())
        {
            Singleton<Game>.Instance.Sound.BgVolume = 1;
        }
        else
        {
            Singleton<Game>.Instance.Sound.BgVolume = 0;
        }
        if (Saver.GetSwitchOfEffectSound())
        {
            Singleton<Game>.Instance.Sound.EffectVolume = 1;
        }
        else
        {
            Singleton<Game>.Instance.Sound.EffectVolume = 0;
        }

        Saver.SetCarOwn(0);
    }

    //开始游戏
    public void StartGame(int levelIndex)
    {
        // Clearing these here keeps a cup or record flag from the previous run from showing on the
        // next result screen.
        m_RunTimer = 0;
        m_IsGotCup = false;
        m_IsNewRecord = false;

        //当前关卡序号
        m_PlayLevelIndex = levelIndex;
        //读取关卡数据
        m_level = LevelAsset.LoadFromAsset(levelIndex);
        // A mode value other than 1, 2 or 3 leaves levelMode at whatever the previous level set.
        switch (m_level.levelMode)
        {
            case 1:levelMode = LevelMode.Collect;
                break;
            case 2:
                levelMode = LevelMode.Rush;
                break;
            case 3:
                levelMode = LevelMode.Trap;
                break;
        }
        m_PassStarNeed = m_level.cupNum;
        // Sent last, after Level and PlayLevelIndex are updated, because Spawner reads both when
        // it handles this event.
        SendEvent("E_StartLevel", null);
    }

    public void StartRun()
    {
        if (SlowDown)
            Time.timeScale = 0.75f;
        else
            Time.timeScale = 1.0f;

        IsPlaying = true;
    }

    /// <summary>
    /// 游戏关卡结算
    /// </summary>
    public void EndGame(EndLevelArgs ela)
    {
        // Play state and time scale are reset before the Trap check, so Trap runs are stopped too.
        // They skip settlement, the ad counter and the daily mission count.
        m_IsPlaying = false;
        SlowDown = false;
        Time.timeScale = 1.0f;
        if (levelMode == LevelMode.Trap)
            return;

        if (ela.IsSuccess)
        {
            // IsGotCup changes only on success; after a failed run it stays false from StartGame.
            m_IsGotCup = ela.IsGotCup;
            if (gameDifficulty == DifficultyMode.Easy)
            {
                EasySettle();
            }
            else
            {
                Settle();
                
            }
        }
        endNum++;
        if (endNum % 2 == 0)
        {
            Saver.ShowInterstitial("success");
        }
        //走成功 或者失败
        Saver.SetDailyMissionProgress(Saver.GetDailyMissionProgress() + 1);
    }
    //简单关结算
    private void EasySettle()
    {
        float oldTime = Saver.GetLevelCompleteTimeToEasy(PlayLevelIndex);
        
        // A stored time of 0 means no record yet. Otherwise a lower time wins: with 42.5 stored, a
        // run of 40 sets IsNewRecord and replaces it.
        if (oldTime == 0 || m_RunTimer < oldTime)
        {
            m_IsNewRecord = true;
            Saver.SetLevelCompleteTimeToEasy(PlayLevelIndex, m_RunTimer);
        }
        // The cup task counter goes up only the first time a level's cup is earned, never on
        // replays.
        if (IsGotCup && !Saver.GetLevelCupToEasy(PlayLevelIndex))
        {
            Saver.SetLevelCupToEasy(PlayLevelIndex);
            Saver.SetEachTaskProgress("DoneEasyCup", Saver.GetEachTaskProgress("DoneEasyCup") + 1);
        }
        // Progress only moves forward; replaying an earlier level leaves it unchanged. DoneEasy is
        // set to the level index rather than incremented.
        if (PlayLevelIndex > EasyProgress)
        {
            m_EasyProgress = PlayLevelIndex;
            Saver.SetEasyProgress(PlayLevelIndex);
            Saver.SetEachTaskProgress("DoneEasy", PlayLevelIndex);
        }
    }
    //正常关结算
    private void Settle()
    {
        // Works the same way as EasySettle but uses the normal-difficulty keys and GameProgress.
        float oldTime = Saver.GetLevelCompleteTime(PlayLevelIndex);

        if (oldTime == 0 || m_RunTimer < oldTime)
        {
            m_IsNewRecord = true;
            Saver.SetLevelCompleteTime(PlayLevelIndex, m_RunTimer);
        }
        if (IsGotCup && !Saver.GetLevelCup(PlayLevelIndex))
        {
            Saver.SetLevelCup(PlayLevelIndex);
            Saver.SetEachTaskProgress("DoneDifficultyCup", Saver.GetEachTaskProgress("DoneDifficultyCup") + 1);
        }
        if (PlayLevelIndex > GameProgress)
        {
            m_GameProgress = PlayLevelIndex;
            Saver.SetProgress(PlayLevelIndex);
            Saver.SetEachTaskProgress("DoneDifficulty", PlayLevelIndex);
        }
    }


    /// <summary>
    /// Resets only the normal progress, stored and in memory; the easy progress is left untouched.
    /// </summary>
    public void ClearProgress()
    {
        // Only clears the play flag; SlowDown and Time.timeScale are left as they are.
        m_IsPlaying = false;
        m_GameProgress = 0;
        Saver.SetProgress(0); 
    }
    #endregion

}
