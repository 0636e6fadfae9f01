using UnityEngine;

/// <summary>
/// 启动框架命令：
///     1、注册数据层Model
///     2、注册Controller：进入游戏场景、退出场景、开始游戏、重开游戏、游戏结束、硬币获得数改变、宝石获得数改变、倒计时结束
///     3、配置Model层，以及跳转到开始场景
/// </summary>
public class StartUpCommand : Controller
{
    public override void Execute(object data)
    {
        // The model is registered before the commands and before Init, because commands fetch it
        // through GetModel.
        RegisterModel(new GameModel());

        RegisterController(Consts.E_EnterScene, typeof(EnterSceneCommand));
        RegisterController(Consts.E_ExitScene, typeof(ExitSceneCommand));
        RegisterController(Consts.E_GameStart, typeof(GameStartCommand));
        RegisterController(Consts.E_Restart, typeof(RestartGameCommand));
        RegisterController(Consts.E_GameOver, typeof(GameOverCommand));
        // These two events are registered by literal names, not Consts constants, so senders
        // must use the same strings.
        RegisterController("E_UpdateCoin", typeof(UpdateCoinCommnad));
        RegisterController("E_UpdateGem", typeof(UpdateGemCommnad));
        RegisterController(Consts.E_CountDownComplete, typeof(CountDownCompleteCommand));

        GetModel<GameModel>().Init();

        // Startup goes straight to scene 1.
        Singleton<Game>.Instance.LoadScene(1);
    }
}
