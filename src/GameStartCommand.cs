/*
 * Starts a level by passing the StartLevelArgs level ID to GameModel.StartGame.
 */
using UnityEngine;

/// <summary>
/// 开始游戏的命令：
///     1、Model层数据初始化
/// </summary>
public class GameStartCommand : Controller
{
    public override void Execute(object data)
    {
        StartLevelArgs args = data as StartLevelArgs;
        GetModel<GameModel>().StartGame(args.LevelID);
    }
}
