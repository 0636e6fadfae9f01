/*
 * Unity's part of the game: what the player does when it loads the game's two scenes. It creates
 * the objects, tags, named children, components, prefabs and inspector references that the
 * scripts look up. References a script leaves null get blank children named after the field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Components that a blank child needs beside its field's type, by "Class.field".
    private static readonly Dictionary<string, Type> s_extra = new Dictionary<string, Type>
    {
        { "UISelectLevel.levelBtns", typeof(Button) },
        { "UIGoodComment.tog_types", typeof(Toggle) },
        { "UIMedal.HonorItems", typeof(Image) },
        { "UIStart.btn_simply", typeof(Animator) },
        { "UIWait.but_Check", typeof(Image) },
        { "UIRun.goalTitle", typeof(Image) },
        { "UIRun.img_cup", typeof(Image) },
        { "UIWin.img_winPage_cup", typeof(Image) },
        { "UIChallengeEnd.img_winPage_cup", typeof(Image) },
        { "UIChallengeEnd.awardInfo", typeof(Text) },
        { "UISetting.but_EffectSound", typeof(Image) },
        { "UISetting.but_BgSound", typeof(Image) },
        { "TipsEffect.resItem", typeof(Image) },
        { "Spawner.DirectionalLight", typeof(Light) },
        { "Spawner.Camera", typeof(Camera) },
    };

    private static readonly string[] s_views =
    {
        "UIStart", "UIWait", "UIWin", "UILost", "UIChallengeEnd", "UISignIn", "UISelectLevel",
        "UIPause", "UIRun", "UISetting", "UITask", "UISelectCar", "UIShop"
    };

    /// <summary>The object the native layer calls by the name "SDKInteractive".</summary>
    public static SDKInteractive SDK { get; private set; }

    /// <summary>
    /// A fresh start of the player: resets the engine, keeps PlayerPrefs in the given file (or
    /// the default one), registers the scenes and prefabs and loads scene 0.
    /// </summary>
    public static void Start(string prefsPath = null)
    {
        Engine.Reset();
        if (prefsPath != null)
        {
            PlayerPrefs.FilePath = prefsPath;
        }
        Engine.RegisterScene(0, BuildScene0);
        Engine.RegisterScene(1, BuildScene1);
        RegisterPrefabs();
        Engine.LoadScene(0);
    }

    private static void RegisterPrefabs()
    {
        GameObject windowTips = Engine.CreatePrefab("WindowTips");
        windowTips.AddComponent<WindowTips>();
        Fill(windowTips);
        Engine.RegisterPrefab("Effect/UIFX/WindowTips", windowTips);

        GameObject tipsEffect = Engine.CreatePrefab("TipsEffectPre");
        tipsEffect.AddComponent<TipsEffect>();
        Fill(tipsEffect);
        Engine.RegisterPrefab("Effect/UIFX/TipsEffectPre", tipsEffect);

        GameObject medal = Engine.CreatePrefab("MedalFly");
        medal.AddComponent<Image>();
        Engine.RegisterPrefab("Effect/UIFX/MedalFly", medal);
    }

    public static void BuildScene0()
    {
        GameObject game = new GameObject("Game");
        game.AddComponent<Game>();
        game.AddComponent<Sound>();
        game.AddComponent<ObjectPool>();
        game.AddComponent<StaticData>();
        game.AddComponent<Timer>();

        // The native layer calls this object by name.
        SDK = new GameObject("SDKInteractive").AddComponent<SDKInteractive>();
    }

    public static void BuildScene1()
    {
        int cars = StaticData.Instance.CarInfo.Count;

        GameObject spawnerGo = new GameObject("Spawner");
        spawnerGo.tag = "Spawner";
        Spawner spawner = spawnerGo.AddComponent<Spawner>();

        GameObject playerGo = Child(spawnerGo, "Player");
        playerGo.tag = "Player";
        spawner.player = playerGo.AddComponent<Player>();
        playerGo.AddComponent<BoxCollider>();
        playerGo.AddComponent<SphereCollider>();
        GameObject car = Child(playerGo, "car");
        car.AddComponent<MeshFilter>();
        car.AddComponent<MeshRenderer>();
        spawner.player.effect = Engine.CreatePrefab("effect");
        spawner.player.trails = new ParticleSystem[cars];
        spawner.player.carMeshes = new Mesh[cars];

        spawner.map = Child(spawnerGo, "Map").AddComponent<Map>();
        Map map = spawner.map;
        map.m_player = playerGo;
        map.tex_block_world = new Texture[5];
        map.tex_floor_world = new Texture[5];
        map.tex_sea_world = new Texture[5];
        map.m_floor = MeshPrefab("floor", Quad());
        map.m_floor_angle = MeshPrefab("floor_angle", Quad());
        map.m_block = MeshPrefab("block", Quad());
        map.m_coin = ItemPrefab("coin", "Coin");
        map.m_cup = ItemPrefab("cup", "Cup");
        map.m_bomb = ItemPrefab("bomb", "Bomb");
        map.m_end_point = ItemPrefab("end_point", "EndPoint");
        map.m_floor_slope = Engine.CreatePrefab("floor_slope");
        map.m_floor_road = Engine.CreatePrefab("floor_road");

        GameObject garage = Child(spawnerGo, "Garage");
        garage.SetActive(false);
        spawner.Garage = garage.AddComponent<Garage>();
        GameObject carPrefab = Engine.CreatePrefab("car");
        carPrefab.AddComponent<Car>().car_mesh = new Mesh[cars];
        GameObject carMesh = Child(carPrefab, "Mesh");
        carMesh.AddComponent<MeshFilter>();
        carMesh.AddComponent<MeshRenderer>();
        Child(carPrefab, "platform").AddComponent<MeshRenderer>();
        Fill(carPrefab);
        spawner.Garage.car = carPrefab;

        Fill(spawnerGo);

        GameObject sea = new GameObject("Sea");
        sea.tag = "Sea";
        sea.AddComponent<MeshFilter>().mesh = Quad();
        sea.AddComponent<BoxCollider>();
        sea.AddComponent<FacetedWater>();

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraFlow>();

        BuildUI();
    }

    private static void BuildUI()
    {
        GameObject ui = new GameObject("UI");
        ui.tag = "UI";
        ui.AddComponent<UICanvas>();
        foreach (string view in s_views)
        {
            GameObject go = Child(ui, view);
            go.SetActive(false);
            go.AddComponent(typeof(View).Assembly.GetType(view));
        }

        UIStart start = View<UIStart>(ui);
        Child(start.gameObject, "UIGift").AddComponent<UIGift>();
        start.challenge = Child(start.gameObject, "challenge");
        start.challenge.SetActive(false);
        start.challenge.AddComponent<ChallengeOfDay>();
        start.comment = Child(start.gameObject, "comment");
        start.comment.SetActive(false);
        start.comment.AddComponent<UIGoodComment>();
        start.UIMedal = Child(start.gameObject, "UIMedal");
        start.UIMedal.SetActive(false);
        start.UIMedal.AddComponent<UIMedal>();

        UISelectCar selectCar = View<UISelectCar>(ui);
        selectCar.gameObject.AddComponent<InputSwipeDetector>();
        selectCar.BuyBtn = Child(selectCar.gameObject, "BuyBtn");
        Child(selectCar.BuyBtn, "text").AddComponent<Text>();
        Child(selectCar.BuyBtn, "coinImg").AddComponent<Image>();

        UISetting setting = View<UISetting>(ui);
        setting.RedeemCode = Child(setting.gameObject, "RedeemCode");
        setting.RedeemCode.AddComponent<UIRedeemCode>();

        // The list's child 0 holds the daily mission, which DestroyTask keeps.
        UITask task = View<UITask>(ui);
        task.taskOfAll = Child(task.gameObject, "taskOfAll");
        task.taskOfDay = Child(task.taskOfAll, "taskOfDay");
        task.DailyMission = Child(task.taskOfDay, "DailyMission");
        task.DailyMission.AddComponent<Task>();
        task.taskPre = Engine.CreatePrefab("taskPre");
        task.taskPre.AddComponent<Task>();
        Fill(task.taskPre);

        UISelectLevel selectLevel = View<UISelectLevel>(ui);
        selectLevel.levelBtns = new GameObject[12];
        UISignIn signIn = View<UISignIn>(ui);
        signIn.img_SignsOk = new GameObject[7];
        signIn.days = new GameObject[7];
        UIShop shop = View<UIShop>(ui);
        shop.buyItems = new Button[6];
        shop.hotTips = new Image[4];
        shop.txt_hotTips = new Text[4];
        start.comment.GetComponent<UIGoodComment>().tog_types = new GameObject[5];
        start.UIMedal.GetComponent<UIMedal>().HonorItems = new GameObject[10];

        Fill(ui);
        foreach (GameObject btn in selectLevel.levelBtns)
        {
            Child(btn, "img_cup").AddComponent<Image>();
            Child(btn, "text_timer").AddComponent<Text>();
            Child(btn, "text_level").AddComponent<Text>();
        }
    }

    private static T View<T>(GameObject ui) where T : Component
    {
        return ui.transform.Find(typeof(T).Name).GetComponent<T>();
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go;
    }

    private static GameObject MeshPrefab(string name, Mesh mesh)
    {
        GameObject go = Engine.CreatePrefab(name);
        go.AddComponent<MeshFilter>().mesh = mesh;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    private static GameObject ItemPrefab(string name, string tag)
    {
        GameObject go = Engine.CreatePrefab(name);
        go.tag = tag;
        go.AddComponent<SphereCollider>();
        return go;
    }

    // A flat tile of one map cell (4 units), four vertices.
    private static Mesh Quad()
    {
        Mesh mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(-2, 0, -2), new Vector3(2, 0, -2), new Vector3(-2, 0, 2), new Vector3(2, 0, 2) };
        mesh.normals = new[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
        return mesh;
    }

    // Gives every null inspector reference of the game's scripts under root a blank value: a child
    // named after the field with the field's component, or a blank asset; arrays get their elements.
    private static void Fill(GameObject root)
    {
        Queue<Component> queue = new Queue<Component>();
        Enqueue(root, queue);
        while (queue.Count > 0)
        {
            Component c = queue.Dequeue();
            for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false))
                    {
                        continue;
                    }
                    s_extra.TryGetValue(t.Name + "." + f.Name, out Type extra);
                    object value = f.GetValue(c);
                    if (f.FieldType.IsArray && value is Array array && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            if (array.GetValue(i) == null)
                            {
                                array.SetValue(Blank(c.gameObject, f.Name + i, f.FieldType.GetElementType(), extra, queue), i);
                            }
                        }
                    }
                    else if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && (UnityEngine.Object)value == null)
                    {
                        f.SetValue(c, Blank(c.gameObject, f.Name, f.FieldType, extra, queue));
                    }
                    if (f.Name.StartsWith("img_") && f.Name.EndsWith("_total") && f.GetValue(c) is Transform target && target.Find("txt_coins") == null)
                    {
                        Child(target.gameObject, "txt_coins").AddComponent<Text>();
                    }
                }
            }
        }
    }

    private static void Enqueue(GameObject go, Queue<Component> queue)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (mb.GetType().Assembly == typeof(View).Assembly)
            {
                queue.Enqueue(mb);
            }
        }
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Enqueue(go.transform.GetChild(i).gameObject, queue);
        }
    }

    private static UnityEngine.Object Blank(GameObject owner, string name, Type type, Type extra, Queue<Component> queue)
    {
        if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject))
        {
            UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
        GameObject go = Child(owner, name);
        if (extra != null)
        {
            go.AddComponent(extra);
        }
        if (type == typeof(GameObject))
        {
            return go;
        }
        Component c = type.IsInstanceOfType(go.transform) ? go.transform : go.AddComponent(type);
        Enqueue(go, queue);
        return c;
    }
}
