/*
 * Builds typed lookup tables from the CSV data when its scene object wakes. Awake registers the
 * singleton instance and makes sure DataTools has loaded its static tables. It then turns each row
 * into a PlayerInfo, CarInfo or TaskInfo object stored under its parsed ID. Other code reaches the
 * results through Instance and the three properties, which hand out the same dictionaries this
 * object fills.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaticData : Singleton<StaticData>
{
    /// <summary>
    /// Keyed by the parsed ID column, which can differ from the row key used to read the row.
    /// </summary>
    Dictionary<int, PlayerInfo> m_playerInfo = new Dictionary<int, PlayerInfo>();

    Dictionary<int, CarInfo> m_carInfo = new Dictionary<int, CarInfo>();

    Dictionary<int, TaskInfo> m_TaskInfo = new Dictionary<int, TaskInfo>();

    protected override void Awake()
    {
        // base.Awake sets Instance first. DataTools.Init must come before the Init methods because
        // their getters read DataTools' static tables.
        base.Awake();
        DataTools.Init();
        InitPlayerInfo();
        InitCarInfo();
        InitTaskInfo();
    }

    /// <summary> 初始化player数据 </summary>
    private void InitPlayerInfo()
    {
        // 开始于自然数1
        int dataIndex = 0;
        int length = DataTools.GetPlayerListLength();
        // Runs dataIndex from 0 to length inclusive and skips 0, so it reads keys "1" to "length".
        // With 3 rows the keys tried are 1, 2 and 3, and the first-column values must be exactly
        // those or KeyNotFoundException is thrown.
        while (dataIndex <= length)
        {
            // Two rows with the same ID make the Add below throw ArgumentException, and Awake then
            // stops before the later tables are built.
            if (dataIndex != 0)
            {
                // 获取csv数据表的数据值
                int id = DataTools.GetPlayerID(dataIndex);
                string name = DataTools.GetPlayerName(dataIndex);
                // moveSpeed is not read from the table and stays 0.
                int price = DataTools.GetPlayerPrice(dataIndex);

                // 将数据值复制到 playerInfo对象中
                PlayerInfo playerInfo = new PlayerInfo
                {
                    id = id,
                    name = name,
                    price = price
                };

                // 保存玩家数据
                m_playerInfo.Add(id, playerInfo);
            }
            dataIndex++;
        }
    }

    public Dictionary<int, PlayerInfo> PlayerInfo
    {
        // Returns the live dictionary, so a caller's changes alter the shared data.
        get { return m_playerInfo; }
    }

    /// <summary> 初始化car数据 </summary>
    private void InitCarInfo()
    {
        int dataIndex = 0;

        // 获取csv数据列表的长度
        int length = DataTools.GetCarListLength();
        // Uses the same walk over keys 1 to Count as the player table, so car rows must be keyed
        // that way too.
        while (dataIndex <= length)
        {
            // 因为dataIndex=0代表csv表格中列名所在的行，所以跳过
            if (dataIndex != 0)
            {
                // 获取csv数据列表第dataIndex个数据
                int id = DataTools.GetCarID(dataIndex);
                string name = DataTools.GetCarName(dataIndex);
                int price = DataTools.GetCarPrice(dataIndex);
                string level = DataTools.GetCarLevel(dataIndex);
                int blood = DataTools.GetCarBlood(dataIndex);
                int fuel = DataTools.GetCarFuel(dataIndex);
                float addSpeed = DataTools.GetCarAddSpeed(dataIndex);
                float subSpeed = DataTools.GetCarSubSpeed(dataIndex);
                float maxSpeed = DataTools.GetCarMaxSpeed(dataIndex);
                float minSpeed = DataTools.GetCarMinSpeed(dataIndex);
                float friction = DataTools.GetCarFriction(dataIndex);
                float turnSpeed = DataTools.GetCarTurnSpeed(dataIndex);
                // Thirteen columns are parsed per row, and any missing column or unparsable number
                // stops the whole load.
                float maxTurnSpeed = DataTools.GetCarMaxTurnSpeed(dataIndex);

                // 对CarInfo对象进行赋值
                CarInfo carInfo = new CarInfo
                {
                    id = id,
                    name = name,
                    price = price,
                    level = level,
                    blood = blood,
                    fuel = fuel,
                    addSpeed = addSpeed,
                    subSpeed = subSpeed,
                    maxSpeed = maxSpeed,
                    minSpeed = minSpeed,
                    friction = friction,
                    turnSpeed = turnSpeed,
                    maxTurnSpeed = maxTurnSpeed,
                };
                // 添加CarInfo对象进字典管理
                m_carInfo.Add(id, carInfo);
            }
            dataIndex++;
        }
    }

    public Dictionary<int, CarInfo> CarInfo
    {
        get { return m_carInfo; }
    }

    private void InitTaskInfo()
    {
        // 开始于自然数1
        int dataIndex = 0;
        // Uses the same key walk, so the task table's rows must also be keyed 1 to Count.
        int length = DataTools.GetTaskListLength();
        while (dataIndex <= length)
        {
            if (dataIndex != 0)
            {
                // 获取csv数据表的数据值
                int id = DataTools.GetTaskID(dataIndex);
                string name = DataTools.GetTaskName(dataIndex);
                string taskInfo = DataTools.GetTaskInfo(dataIndex);
                int taskGoalProgress = DataTools.GetTaskProgress(dataIndex);
                string awardNum = DataTools.GetTaskAwardNum(dataIndex);
                int awardType = DataTools.GetTaskAwardType(dataIndex);
                int awardHonor = DataTools.GetTaskHonor(dataIndex);
                // awardNum stays text because DataTools returns it unparsed.
                string awardIcon = DataTools.GetAwardIcon(dataIndex);
                // 将数据值复制到 TaskInfo对象中
                TaskInfo newTaskInfo = new TaskInfo
                {
                    id = id,
                    name = name,
                    taskInfo = taskInfo,
                    taskGoalProgress = taskGoalProgress,
                    awardNum = awardNum,
                    awardType = awardType,
                    awardHonor=awardHonor,
                    awardIcon=awardIcon,
                };

                // 保存任务数据
                m_TaskInfo.Add(id, newTaskInfo);
            }
            dataIndex++;
        }
    }

    public Dictionary<int, TaskInfo> TaskInfo
    {
        get { return m_TaskInfo; }
    }

}
