/*
 * Keeps a per-second game clock and triggers a daily reset of counters. Awake reads the saved
 * next-reset timestamp and starts a coroutine that adds one to GameTime each second. When GameTime
 * reaches that timestamp, the coroutine clears the daily counters through Saver and PlayerPrefs
 * and moves the timestamp past the current time. OnApplicationPause sets GameTime again from Saver
 * when the app resumes.
 */
using UnityEngine;
using System.Collections;

public class Timer:Singleton<Timer>
{

    /// <summary>
    /// Starts at 0 and is set from outside through GameTime or on resume; until then the reset
    /// check compares against that raw count.
    /// </summary>
    private long m_GameTime;

    //记录当前日期所有行为的时间（需要在每日重置的时间）
    private long m_UpdateTime;

    /// <summary> 游戏时间戳 </summary>
    public long GameTime
    {
        get { return m_GameTime; }
        set { m_GameTime = value; }
    }

    protected override void Awake()
    {
        base.Awake();

        // 游戏退出时记录的时间
        m_UpdateTime = long.Parse(Saver.GetUpdateTime());
        // long.Parse above throws if the saved value is not an integer string, and the coroutine
        // is then never started.
        StartCoroutine(RegisterTime());
    }

    IEnumerator RegisterTime()
    {
        while (true)
        {
            m_GameTime++;

            if (m_GameTime >= m_UpdateTime)
            {
                //计算已经过了几天
                long day = (m_GameTime - m_UpdateTime) / 86400;  //给游戏间隔的天数
                //设置当前时间点下一天的时间
                if (!Saver.GetOpenSign())
                {
                    //找到离当前时间点最近的倒计时时间点
                    Saver.SetSignIsTime(3);
                }
                PlayerPrefs.SetInt("GetVideoNum", 0);
                Saver.SetFirstShare(0);
                Saver.SetCanChallenge(0);
                Saver.SetVideoNum(0);

                // 当日任务没有登陆了，设置任务内容为未完成
                Saver.SetTaskIsGetOk(1, 0);
                // 每日完成任务次数
                Saver.SetDailyMissionProgress(0);

                // Advances by whole days so the next reset lands after the current time, and
                // several missed days collapse into one reset. With a reset point of 1000 and
                // GameTime 91000, day is 1 and the new point is 1000 + 172800 = 173800.
                m_UpdateTime += 86400 * (day + 1);
                Saver.SetUpdateTime(m_UpdateTime.ToString());
            }

            // WaitForSeconds follows Time.timeScale, so the clock stops while the time scale is 0.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Unity passes true when the app pauses and false when it resumes, so the first branch runs on
    /// leaving and the second on returning.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        //获取时间戳
        if (pauseStatus)
        {
            Debug.Log("离开游戏   :" + m_GameTime);
        }
        else
        {
            Debug.Log("进入游戏   :" + m_GameTime);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("没有网络  :");
                //没有网络
                m_GameTime = Saver.GetNowTime();
            }
            else
            {
                Debug.Log("有网络  :");
                // On iPhone with a network, only Saver.GetTime is called here and m_GameTime is
                // left unchanged.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    //从服务器获取时间()
                    Saver.GetTime();
                }
                else
                {
                    m_GameTime = Saver.GetNowTime();
                }
            }
        }
    }

}
