/*
 * Camera follower driven by the global game state: each physics step it eases its x and z toward
 * the player or the map origin, and eases its orthographic size toward a target for that state,
 * never changing its own height. Awake caches the Camera on this object and the object tagged
 * Player, and Start applies the default size. The event handlers snap the size back to that
 * default when a level or the start UI begins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class CameraFlow : View
{
    private GameObject player;
    private Camera Camera;
    /// <summary>
    /// The Lerp factor is Time.deltaTime times this value, doubled while following the player. With
    /// a 0.02 s fixed step that gives 0.06, so each step closes 6% of the remaining gap, and the
    /// target is approached but never reached.
    /// </summary>
    private float moveSpeed = 1.5f;
    private int DefaultOrthographicSize = 21;

    public override string Name
    {
        get { return "V_CameraFlow"; }
    }

    void Awake()
    {
        Camera = GetComponent<Camera>();
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void Start()
    {
        Camera.orthographicSize = DefaultOrthographicSize;
    }

    void FixedUpdate()
    {
        //不在游戏玩
        if (Singleton<Game>.Instance.gState == GameState.Stop)
        {
            // Leaves position and zoom wherever the previous state put them.
            return;
        }
        //Ready
        if (Singleton<Game>.Instance.gState == GameState.Default)
        {
            // Follows the player but keeps the current zoom.
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, Time.deltaTime * moveSpeed * 2f), transform.position.y, Mathf.Lerp(transform.position.z, player.transform.position.z, Time.deltaTime * moveSpeed * 2f));
        }
        //关卡展示
        if (Singleton<Game>.Instance.gState == GameState.CheckMap)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, 0, Time.deltaTime * moveSpeed), transform.position.y, Mathf.Lerp(transform.position.z, 0, Time.deltaTime * moveSpeed));
            // Zooms out toward 32 at half the follow rate while panning to the origin.
            Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, 32, Time.deltaTime * moveSpeed);
        }
        //游戏中
        if (Singleton<Game>.Instance.gState == GameState.Run ||
            Singleton<Game>.Instance.gState == GameState.CountDown ||
            Singleton<Game>.Instance.gState == GameState.Wait ||
            Singleton<Game>.Instance.gState == GameState.CheckBack ||
            Singleton<Game>.Instance.gState == GameState.End)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, Time.deltaTime * moveSpeed * 2f), transform.position.y, Mathf.Lerp(transform.position.z, player.transform.position.z, Time.deltaTime * moveSpeed * 2f));
            // Example: easing from 21 toward 13 at a factor of 0.06 drops the size to 20.52 after
            // one step.
            Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, 13, Time.deltaTime * moveSpeed * 2f);
        }
        //胜利
        if (Singleton<Game>.Instance.gState == GameState.Win)
        {
            transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, Time.deltaTime * moveSpeed * 2f), transform.position.y, Mathf.Lerp(transform.position.z, player.transform.position.z, Time.deltaTime * moveSpeed * 2f));
            // Zooms in close, toward 5, at the slower undoubled rate.
            Camera.orthographicSize = Mathf.Lerp(Camera.orthographicSize, 5, Time.deltaTime * moveSpeed);
        }
    }
    //取消关注事件
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_StartLevel");
        AttentionEvents.Remove("E_UIStart");
        AttentionEvents.Remove("EB_CheckMap");
    }
    //关注事件
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_StartLevel");
        AttentionEvents.Add("E_UIStart");
        AttentionEvents.Add("EB_CheckMap");
    }
    //处理事件
    public override void HandleEvent(string eventName, object data)
    {
        // Only the two start events act, and they set the size directly instead of easing it.
        if (eventName == "E_StartLevel" || eventName == "E_UIStart")
        {
            Camera.orthographicSize = DefaultOrthographicSize;
        }
    }

}
