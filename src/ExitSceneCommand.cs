/*
 * Runs when a scene is exited, and for scene index 1 it reverses the entry command. It finds the
 * same spawner, camera and UI panels by tag and child name, then calls UnRegisterEvents on each
 * component so those views drop their event names. Other scene indices are ignored.
 */
using UnityEngine;

/// <summary>
///     退出场景命令，退出时执行的操作：
///     1、移除退出场景的View
/// </summary>
public class ExitSceneCommand : Controller
{
    /// <summary>
    /// Expects a SceneArgs payload. The as-cast yields null for anything else, and reading
    /// SceneIndex then throws.
    /// </summary>
    public override void Execute(object data)
    {
        switch ((data as SceneArgs).SceneIndex)
        {
            case 0:
                //开始场景
                break;
            case 1:
                // The tags and child names must match the ones used on entry. A missing one gives
                // null and throws before any view is unregistered.
                GameObject spawner = GameObject.FindGameObjectWithTag("Spawner");
                GameObject maincamera = GameObject.FindGameObjectWithTag("MainCamera");
                GameObject ui = GameObject.FindGameObjectWithTag("UI");

                GameObject UIStart = ui.transform.Find("UIStart").gameObject;
                GameObject UIWait = ui.transform.Find("UIWait").gameObject;
                GameObject UIWin = ui.transform.Find("UIWin").gameObject;
                GameObject UILost = ui.transform.Find("UILost").gameObject;
                GameObject UIChallengeEnd = ui.transform.Find("UIChallengeEnd").gameObject;
                GameObject UISignIn = ui.transform.Find("UISignIn").gameObject;
                GameObject UISelectLevel = ui.transform.Find("UISelectLevel").gameObject;
                GameObject UIPause = ui.transform.Find("UIPause").gameObject;
                GameObject UIRun = ui.transform.Find("UIRun").gameObject;
                GameObject UISetting = ui.transform.Find("UISetting").gameObject;
                GameObject UITask = ui.transform.Find("UITask").gameObject;
                GameObject UISelectCar = ui.transform.Find("UISelectCar").gameObject;
                GameObject UIShop = ui.transform.Find("UIShop").gameObject;
                // Each view is unregistered by calling its own component directly. For UITask, for
                // example, this removes its four event names from AttentionEvents.
                spawner.GetComponent<Spawner>().UnRegisterEvents();
                maincamera.GetComponent<CameraFlow>().UnRegisterEvents();
                ui.GetComponent<UICanvas>().UnRegisterEvents();
                UIStart.GetComponent<UIStart>().UnRegisterEvents();
                UIWait.GetComponent<UIWait>().UnRegisterEvents();
                UIWin.GetComponent<UIWin>().UnRegisterEvents();
                UILost.GetComponent<UILost>().UnRegisterEvents();
                UIChallengeEnd.GetComponent<UIChallengeEnd>().UnRegisterEvents();
                UISignIn.GetComponent<UISignIn>().UnRegisterEvents();
                UISelectLevel.GetComponent<UISelectLevel>().UnRegisterEvents();
                UIPause.GetComponent<UIPause>().UnRegisterEvents();
                UIRun.GetComponent<UIRun>().UnRegisterEvents();
                UISetting.GetComponent<UISetting>().UnRegisterEvents();
                UITask.GetComponent<UITask>().UnRegisterEvents();
                UISelectCar.GetComponent<UISelectCar>().UnRegisterEvents();
                UIShop.GetComponent<UIShop>().UnRegisterEvents();
                break;
            case 2:
                //商城界面场景
                break;
            default:
                break;

        }
    }
}
