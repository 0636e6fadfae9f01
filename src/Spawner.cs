/*
 * Runs the 3D scene. It builds the preview map on start and the real map on E_StartLevel, rolls
 * rain and lighting for each level, and switches between the garage and level views. It also
 * passes car selection and purchase to Garage and Player. Level data and the map index come from
 * GameModel, so E_StartLevel must arrive after GameModel.StartGame has loaded the level.
 */
using UnityEngine;

public class Spawner : View
{
    public GameObject RainDrop;
    public GameObject DirectionalLight;
    public Map map;
    public Player player;
    public Garage Garage;
    public GameObject Camera;

    public Transform UI_FX_Top;
    public Color m_GarageColor;
    public Color m_LevelColor;
    private GameModel gModel;
    public override string Name { get { return "V_Spawner"; } }
    #region 回调

    void Start()
    {

       
        // Cached here because the E_StartLevel handler reads the level and map index from it.
        gModel = GetModel<GameModel>();
        DirectionalLight.GetComponent<Light>().color = m_LevelColor;
        // The extra camera is active only while the garage is shown.
        Camera.SetActive(false);
        DefaultState();
    }

    /// <summary>
    /// Sets the Default state, clears rain and restores full light, then builds level 0 with
    /// texture 1 as the idle preview. Called at start and whenever the garage opens.
    /// </summary>
    public void DefaultState()
    {
        Singleton<Game>.Instance.ChangeGameState(GameState.Default);

        RainDrop.SetActive(false);
        DirectionalLight.GetComponent<Light>().intensity = 1.0f;
        //第一张图
        Level level = LevelAsset.LoadFromAsset(0);
        map.CreateMap(level);
        
        map.SetTexture(1);
        
        player.DefaultState(level);
    }

    public void AddEffectFor3DScene(string str, Vector3 pos)
    {
        // Loads the prefab from Resources under Effect/3DFX, places it in UI_FX_Top's local space,
        // and destroys it after 5 seconds.
        GameObject effect = GameObject.Instantiate(Resources.Load("Effect/3DFX/" + str, typeof(GameObject))) as GameObject;
        effect.transform.SetParent(UI_FX_Top);
        effect.transform.localPosition = pos;
        effect.transform.localScale = Vector3.one;
        GameObject.Destroy(effect, 5f);
    }
    //销毁刹车特效
    private void DestroyAllBrakeEffect()
    {
        // Destroy waits until the end of the frame, so children keep their indices while this loop
        // runs and each one is visited.
        for (int i = 0; i < UI_FX_Top.childCount; i++)
        {
            GameObject.Destroy(UI_FX_Top.GetChild(i).gameObject);
        }
    }
    #endregion

    #region MVC

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_StartLevel");
        AttentionEvents.Add("E_ChangeMapTexture");
        AttentionEvents.Add("E_CountDownComplete");
        AttentionEvents.Add("E_UISelectCar");
        AttentionEvents.Add("EB_ChangeShowCar");
        AttentionEvents.Add("E_BuyCarDone");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_StartLevel");
        AttentionEvents.Remove("E_ChangeMapTexture");
        AttentionEvents.Remove("E_CountDownComplete");
        AttentionEvents.Remove("E_UISelectCar");
        AttentionEvents.Remove("EB_ChangeShowCar");
        AttentionEvents.Remove("E_BuyCarDone");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_UISelectCar":
                {
                    // Works as a toggle. If the garage is showing, it closes, the chosen car is
                    // applied and the level light returns. Otherwise the garage opens with its own
                    // light color and the preview map is rebuilt.
                    if (Garage.gameObject.activeSelf)
                    {
                        Garage.Hide();
                        Camera.SetActive(false);
                        player.ChangeCar(Saver.GetCurrentCarID());
                        DirectionalLight.GetComponent<Light>().color = m_LevelColor;
                    }
                    else
                    {
                        Camera.SetActive(true);
                        DirectionalLight.GetComponent<Light>().color = m_GarageColor;
                        Garage.Show();
                        DefaultState();
                    }
                   
                    break;
                }
            case "E_StartLevel":
                                map.CreateMap(gModel.Level);
                                map.SetTexture(gModel.PlayMapIndex);
                                // Clears leftover effects under UI_FX_Top from the last level
                                // before the new one starts.
                                DestroyAllBrakeEffect();
                                // The integer Range excludes its maximum, so rdm is 1, 2 or 3, and
                                // only 3 brings rain: about one level in three.
                                int rdm = UnityEngine.Random.Range(1, 4);
                                Debug.Log("rdm    :" + rdm);
                                bool isRain = false;
                                switch (rdm)
                                {
                                    case 1:
                                    case 2:
                                                RainDrop.SetActive(false);
                                                DirectionalLight.GetComponent<Light>().intensity = 1.0f;
                                        isRain = false;
                                        break;
                                    case 3:
                                                RainDrop.SetActive(true);
                                                // The light is dimmed heavily while it rains.
                                                DirectionalLight.GetComponent<Light>().intensity = 0.08f;
                                        isRain = true;
                                        break;
                                }
                                // The player receives the rain roll so it can react to it.
                                player.StartLevel(gModel.Level, gModel.gameDifficulty, isRain);
                    break;

            case "E_ChangeMapTexture":
                                        // A direct cast, so data that is not a ChangeMapArgs
                                        // throws here.
                                        ChangeMapArgs cm = (ChangeMapArgs)data;
                                        map.SetTexture(cm.MapID);
                    break;
            case "E_CountDownComplete":
                    //音乐
                    Singleton<Game>.Instance.Sound.StopBg();
                    Singleton<Game>.Instance.Sound.PlayBg("bg_music");

                                        Singleton<Game>.Instance.ChangeGameState(GameState.Run);
                                        break;
            case "EB_ChangeShowCar":
                // data must be a ChangeCarArgs; any other type leaves cc null.
                ChangeCarArgs cc = data as ChangeCarArgs;
                                        Garage.ChangeCarPage(cc.IsLeft);
                    break;
            case "E_BuyCarDone":
                {
                    // data must be a boxed int car id. The GetCar task counter goes up once for
                    // each purchase event.
                    int id = (int)data;
                    Garage.BuyCarDone(id);
                        Saver.SetEachTaskProgress("GetCar", Saver.GetEachTaskProgress("GetCar") + 1);
                    }
                    break;

        }
    }

    #endregion

}
