/*
 * Runs when a scene is entered, and acts only for scene index 1. It finds the spawner, the main
 * camera and the named panels under the object tagged UI, then passes each one's view component to
 * RegisterView. Index 0, index 2 and any other index do nothing. ExitSceneCommand looks up the
 * same objects to undo this.
 */
using UnityEngine;

/// <summary>
///      进入场景命令，进入特定场景时执行的操作：
///     1、进入场景需要注册的View
/// </summary>
public class EnterSceneCommand : Controller
{

    /// <summary>
    /// data must be a SceneArgs. Any other object makes the as-cast null, and reading SceneIndex
    /// then throws.
    /// </summary>
    public override void Execute(object data)
    {
        switch ((data as SceneArgs).SceneIndex)
        {
            case 0:
                //开始场景
                break;
            case 1:
                // These lookups go by tag, so the scene needs objects tagged Spawner, MainCamera
                // and UI. FindGameObjectWithTag returns null for a missing tag, and the
                // GetComponent calls below then throw.
                GameObject spawner = GameObject.FindGameObjectWithTag("Spawner");
                GameObject maincamera = GameObject.FindGameObjectWithTag("MainCamera");
                GameObject ui = GameObject.FindGameObjectWithTag("UI");

                // Panels are found by exact child name directly under the UI object.
                // Transform.Find returns null for a missing or renamed child, so .gameObject
                // throws before any view is registered.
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
                // Each call passes the component of the matching type, so a panel without its
                // script hands null to RegisterView.
                RegisterView(spawner.GetComponent<Spawner>());
                RegisterView(maincamera.GetComponent<CameraFlow>());
                RegisterView(ui.GetComponent<UICanvas>());
                RegisterView(UIStart.GetComponent<UIStart>());
                RegisterView(UIWait.GetComponent<UIWait>());
                RegisterView(UIWin.GetComponent<UIWin>());
                RegisterView(UILost.GetComponent<UILost>());
                RegisterView(UIChallengeEnd.GetComponent<UIChallengeEnd>());
                RegisterView(UISignIn.GetComponent<UISignIn>());
                RegisterView(UISelectLevel.GetComponent<UISelectLevel>());
                RegisterView(UIPause.GetComponent<UIPause>());
                RegisterView(UIRun.GetComponent<UIRun>());
                RegisterView(UISetting.GetComponent<UISetting>());
                RegisterView(UITask.GetComponent<UITask>());
                RegisterView(UISelectCar.GetComponent<UISelectCar>());
                RegisterView(UIShop.GetComponent<UIShop>());
                break;
            case 2:
                //商城界面场景
                break;
            default:
                break;
        }
    }

}
