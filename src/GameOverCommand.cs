/*
 * Ends a level. The model records the result first, then the background music stops and an end
 * effect plays. After that exactly one result panel opens: UIChallengeEnd with the star count in
 * Trap mode, otherwise UIWin or UILost depending on IsSuccess.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 游戏结束时执行操作的命令：
///     1、数据层记录最终用户数据
///     2、UI层 执行操作（游戏结束的UI信息：显示获取硬币数量，时间等）
/// </summary>
public class GameOverCommand : Controller
{
    public override void Execute(object data)
    {
        EndLevelArgs args = data as EndLevelArgs;

        GameModel gModel = GetModel<GameModel>();
        gModel.EndGame(args);
        //关闭背景音乐，播放结束音乐
        Singleton<Game>.Instance.Sound.StopBg();
        Singleton<Sound>.Instance.PlayEffect("sfx_win");

        if (gModel.levelMode == LevelMode.Trap)
        {
            GetView<UIChallengeEnd>().Show(args.GetStarNum);
        }
        else
        {
            if (args.IsSuccess)
            {
                GetView<UIWin>().Show();
            }
            else
            {
                GetView<UILost>().Show();
            }
        }
    }
}
