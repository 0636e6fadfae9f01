/*
 * Task panel. Show refreshes the coin and gem totals, fills one daily task and a list of the other
 * tasks from static data and saved progress, then slides its parts in. Claiming a task
 * (E_GetTaskOK with a task id) pays the award, marks the task claimed, bumps the DoneAll counter,
 * and shrinks the task's entry before reloading. Hide slides the parts out, and CloseView restores
 * their saved positions and sends E_UIStart. taskMap maps task ids to their instantiated entries
 * and is rebuilt on every load.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class UITask : View
{
    public Text text_coins;
    public Text text_gems;
    public GameObject taskOfDay;
    public GameObject taskOfAll;
    public GameObject DailyMission;
    public Transform box, coins, btnBack, groupItem;
    public GameObject taskPre;
    private Vector3 boxPos, coinsPos, btnBackPos;
    /// <summary>
    /// Duration in seconds of each slide tween in Show and Hide.
    /// </summary>
    private float changeTime = 0.28f;

    /// <summary>
    /// Maps task id to its list entry. Ids start at 2, because task 1 fills the daily slot.
    /// </summary>
    private Dictionary<int, GameObject> taskMap = new Dictionary<int, GameObject> ();
    private GameModel aModel;

    public override string Name
    {
        get { return Consts.V_UITask; }
    }

    /// <summary>
    /// 读取每日任务
    /// </summary>
    private void LoadDailyMission ()
    {
        // Once task 1 is claimed, the daily slot stays hidden.
        if (Saver.GetTaskIsGetOk(1))
        {
            taskOfDay.SetActive(false);
            return;
        }
        taskOfDay.SetActive(true);

        TaskArgs task = new TaskArgs();
        task.taskID = 1;
        // Task 1 takes its progress from a dedicated daily counter instead of the per-name
        // progress used by the listed tasks.
        task.taskInfo = Singleton<Game>.Instance.StaticData.TaskInfo[1].taskInfo;
        task.value = Saver.GetDailyMissionProgress();
        task.icon = Resources.Load(Singleton<Game>.Instance.StaticData.TaskInfo[1].awardIcon, typeof(Sprite)) as Sprite;
        // The daily award text always gets an "x" prefix, so awardNum "10" shows as "x10".
        task.awardNum = "x" + Singleton<Game>.Instance.StaticData.TaskInfo[1].awardNum;
        task.maxValue = Singleton<Game>.Instance.StaticData.TaskInfo[1].taskGoalProgress;

        DailyMission.GetComponent<Task>().InIt(task);
    }

    /// <summary>
    /// 初始化任务列表
    /// </summary>
    private void LoadAllTask()
    {
        // Old entries are destroyed and the map cleared first, so reloading does not duplicate
        // entries or make taskMap.Add throw.
        DestroyTask();
        int num = Singleton<Game>.Instance.StaticData.TaskInfo.Count;
        // Ids run from 1 to Count, so TaskInfo must hold consecutive keys from 1. Task 1 is
        // skipped here.
        for (int i = 1; i <= num; i++)
        {
            if (i == 1)
                continue;

            //创建任务
            GameObject ob = Instantiate(taskPre);
            //任务本身的数据类，记录了任务本身内容以及奖励内容、进度等信息
            TaskArgs task = new TaskArgs();
            task.taskID = i;
            //任务描述
            task.taskInfo = Singleton<Game>.Instance.StaticData.TaskInfo[i].taskInfo;
            //任务目前进度
            task.value = Saver.GetEachTaskProgress(Singleton<Game>.Instance.StaticData.TaskInfo[i].name);
            //当前任务目的地
            task.maxValue = Singleton<Game>.Instance.StaticData.TaskInfo[i].taskGoalProgress;
            //奖励的图标
            task.icon = Resources.Load(Singleton<Game>.Instance.StaticData.TaskInfo[i].awardIcon, typeof(Sprite)) as Sprite;
            //奖杯or宝石
            if (Singleton<Game>.Instance.StaticData.TaskInfo[i].awardType == 1)
            {
                //宝石
                task.awardNum = "x" + Singleton<Game>.Instance.StaticData.TaskInfo[i].awardNum;
            }
            else
            {
                task.awardNum = Singleton<Game>.Instance.StaticData.TaskInfo[i].awardNum;
            }
            //传入具体数值
            ob.GetComponent<Task>().InIt(task);
            taskMap.Add(i, ob);
        }
        // Sorting happens before reparenting. SetParent appends each entry as the last child, so
        // children end up in the map's enumeration order.
        Building_sorting();
        foreach (int i in taskMap.Keys)
        {
            taskMap[i].transform.SetParent(taskOfAll.transform);
            // SetParent keeps world scale by default, which can alter localScale under a scaled
            // canvas, so localScale is reset to one.
            taskMap[i].transform.localScale = Vector3.one;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        aModel = GetModel<GameModel>();
        text_coins.text = Saver.GetCoin().ToString();
        text_gems.text = Saver.GetGem().ToString();

        // Positions are saved before the From tweens start each part 1000 units to the side and
        // bring it back. CloseView restores these values after Hide moves the parts away.
        boxPos = box.localPosition;
        coinsPos = coins.localPosition;
        btnBackPos = btnBack.localPosition;

        LoadDailyMission();
        LoadAllTask();

        groupItem.localPosition = Vector3.zero;
        box.DOLocalMoveX(1000, changeTime).From().SetDelay(0.1f);
        coins.DOLocalMoveX(-1000, changeTime).From().SetDelay(0.1f);
        btnBack.DOLocalMoveX(1000, changeTime).From().SetDelay(0.1f);
    }

    public void Hide()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_click");
        coins.DOLocalMoveX(-1000, changeTime);
        btnBack.DOLocalMoveX(1000, changeTime);
        // Only the box tween calls CloseView. The coins and btnBack tweens share its duration, so
        // all three finish together.
        box.DOLocalMoveX(-1000, changeTime).SetEase(Ease.Linear).OnComplete(CloseView);
    }
    private void CloseView()
    {
        gameObject.SetActive(false);
        box.localPosition = boxPos;
        coins.localPosition = coinsPos;
        btnBack.localPosition = btnBackPos;
        SendEvent(Consts.E_UIStart);
    }

    /// <summary>
    /// 销毁出除每日任务外的所有任务
    /// </summary>
    private void DestroyTask()
    {
        // Child 0 of taskOfAll is kept. Destroy takes effect at the end of the frame, so
        // childCount does not change during this loop.
        for (int i = 0; i < taskOfAll.transform.childCount; i++)
        {
            if (i == 0)
                continue;
            Destroy(taskOfAll.transform.GetChild(i).gameObject);
        }
        taskMap.Clear();
    }

    /// <summary>
    /// 根据任务完成情况进行排序
    /// </summary>
    public void Building_sorting()
    {
        // Rebuilds taskMap with entries in descending Task.Rank order. OrderByDescending is
        // stable, so ties keep their previous order.
        taskMap = taskMap.OrderByDescending(bt => bt.Value.GetComponent<Task>().Rank)
            .ToDictionary(k => k.Key, v => v.Value);
    }

    /// <summary>
    /// 关联商城
    /// </summary>
    public void OnClickShop()
    {
        Singleton<Sound>.Instance.PlayEffect("sfx_click");
        SendEvent(Consts.E_UIShop);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove(Consts.E_UITask);
        AttentionEvents.Remove(Consts.E_GetTaskOK);
        AttentionEvents.Remove(Consts.EV_UpdateCoin);
        AttentionEvents.Remove(Consts.EV_UpdateGem);
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add(Consts.E_UITask);
        AttentionEvents.Add(Consts.E_GetTaskOK);
        AttentionEvents.Add(Consts.EV_UpdateCoin);
        AttentionEvents.Add(Consts.EV_UpdateGem);
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case Consts.E_UITask:
                Show();
                break;
            case Consts.E_GetTaskOK:
                // data is the claimed task id as a boxed int, and any other payload makes this
                // cast throw.
                int i = (int)data;
                //宝石
                if(Singleton<Game>.Instance.StaticData.TaskInfo[i].awardType == 1)
                {
                    TipsEffectArgs tips = new TipsEffectArgs();
                    tips.tipsInfo = "获得";
                    tips.resCount = Singleton<Game>.Instance.StaticData.TaskInfo[i].awardNum;
                    tips.IsGold = false;
                    SendEvent(Consts.E_TipsEffect,tips);
                    // Gem awards parse awardNum as an integer, so "20" adds 20 gems. A non-numeric
                    // value throws before the task is marked claimed.
                    Singleton<Game>.Instance.UpdateGems(int.Parse(Singleton<Game>.Instance.StaticData.TaskInfo[i].awardNum));
                }
                else //奖杯
                {
                    MedalFlyArgs fly = new MedalFlyArgs();
                    fly.name = Singleton<Game>.Instance.StaticData.TaskInfo[i].awardIcon;
                    // Medal awards fly from the entry's AwardIcon child, so this branch needs the
                    // id to be present in taskMap.
                    fly.startPos = taskMap[i].transform.Find("AwardIcon").transform.position;
                    SendEvent(Consts.E_MedalFly,fly);
                    Saver.SetHonor(Singleton<Game>.Instance.StaticData.TaskInfo[i].awardHonor);
                }
                Saver.SetTaskIsGetOk(i, 1);
                // Every claim, whether daily or listed, adds one to the saved DoneAll progress.
                Saver.SetEachTaskProgress("DoneAll", Saver.GetEachTaskProgress("DoneAll") + 1);
                if(i == 1)
                {
                    // After the 1-second shrink the daily slot reloads, and it now hides because
                    // task 1 is marked claimed.
                    taskOfDay.transform.DOScale(Vector3.zero, 1.0f).SetEase(Ease.InOutBack).OnComplete(LoadDailyMission);
                }
                else
                {
                    // For a listed task the whole list is rebuilt after the shrink, which re-reads
                    // saved progress and sorts again.
                    taskMap[i].transform.DOScale(Vector3.zero, 1.0f).SetEase(Ease.InOutBack).OnComplete(LoadAllTask);
                }
                break;
            case Consts.EV_UpdateCoin:
            // Totals update only while the panel is visible. Show reads them fresh from Saver when
            // it opens.
            if (!gameObject.activeSelf) return;
                CoinsArgs args = data as CoinsArgs;
                text_coins.text = args.TotalCoins.ToString();
                break;
            case Consts.EV_UpdateGem:
                if (!gameObject.activeSelf) return;
                CoinsArgs args1 = data as CoinsArgs;
                text_gems.text = args1.TotalGems.ToString();
                break;
            default:
                break;
        }
    }
}
