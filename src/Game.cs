/*
 * The application object on the first scene: kept across scene loads, it holds the game state,
 * reaches the singletons beside it, loads scenes and starts the MVC framework.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Game : ApplicationBase<Game>
{
    private GameState m_gState = GameState.Default;

    /// <summary> 当前游戏状态 </summary>
    public GameState gState
    {
        get { return m_gState; }
    }

    public Sound Sound
    {
        get { return Sound.Instance; }
    }

    public StaticData StaticData
    {
        get { return StaticData.Instance; }
    }

    public Timer Timer
    {
        get { return Timer.Instance; }
    }

    public ObjectPool ObjectPool
    {
        get { return ObjectPool.Instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void Start()
    {
        // Every Awake of the first scene has run, so Sound, StaticData and Timer exist.
        RegisterController(Consts.E_StartUp, typeof(StartUpCommand));
        SendEvent(Consts.E_StartUp);
    }

    public void ChangeGameState(GameState state)
    {
        m_gState = state;
    }

    public void LoadScene(int level)
    {
        SceneArgs e = new SceneArgs();
        e.SceneIndex = SceneManager.GetActiveScene().buildIndex;
        SendEvent(Consts.E_ExitScene, e);

        SceneManager.LoadScene(level);
    }

    // The loaded scene's views are registered here, before their Start runs.
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SceneArgs e = new SceneArgs();
        e.SceneIndex = scene.buildIndex;
        SendEvent(Consts.E_EnterScene, e);
    }

    public void UpdateCoins(int num)
    {
        CoinsArgs e = new CoinsArgs();
        e.CoinsChanged = num;
        SendEvent(Consts.E_UpdateCoin, e);
    }

    public void UpdateGems(int num)
    {
        CoinsArgs e = new CoinsArgs();
        e.GemsChanged = num;
        SendEvent(Consts.E_UpdateGem, e);
    }
}
