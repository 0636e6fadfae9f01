/*
 * Game-mode and state enums whose members take implicit values 0, 1, 2 in order; GameState.Run is
 * 5, so inserting a member renumbers the ones after it.
 */
using UnityEngine;
public enum DifficultyMode
{
    Easy,
    Difficulty
}

public enum LevelMode
{
    None,
    Collect,
    Rush,
    Trap
}

public enum GameState
{
    Default,  //默认状态
    Wait,    //等待状态
    CheckMap, //	检查地图
    CheckBack,//返回检查地图
    CountDown,//倒计时状态
    Run,//正常运行状态
    Win,//胜利状态
    End,//游戏结束状态

    Stop,//倒计时结束，等待摄像机回来

    Null,//空状态
}

/// <summary>
/// Empty class that declares no fields, properties or methods.
/// </summary>
public class Enums
{ }
