using UnityEngine;

/// <summary>
/// 游戏重开命令：
///     重置对象池 and 重新加载场景
/// </summary>
public class RestartGameCommand : Controller
{
    public override void Execute(object data)
    {
        // Pooled objects are returned before the scene reloads, so none are left pointing at
        // destroyed objects.
        Singleton<ObjectPool>.Instance.UnspawnAll();
        Singleton<Game>.Instance.LoadScene(1);
    }
}
