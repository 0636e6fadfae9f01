/*
 * Drives a physics car through three phases selected by the shared game state: an idle loop in
 * Default, mouse-steered driving in Run, and a scripted win or crash sequence. ChangeCar copies
 * one car's tuning from the static CarInfo table into the _02 fields. StartLevel then resets the
 * level counters and calls Init to place the car. While the state is Run, FixedUpdate hands each
 * physics step to MouseControl, and the trigger and collision callbacks count pickups and apply
 * hazards. Every ending goes through the GameOver coroutine, which changes the state and finally
 * sends E_GameOver with the collected totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof (Rigidbody ))]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Per-car tuning filled by ChangeCar. friction_02 multiplies velocity on each drifting step,
    /// the two turn values bound the yaw ramp, and the four speed values drive speed_02.
    /// </summary>
    float friction_02;
    float turnSpeed_02;
    float maxTurnSpeed_02;
    /// <summary>
    /// Forward force magnitude applied on every Run step; it rises by addSpeed_02 while cruising
    /// and falls by subSpeed_02 while drifting.
    /// </summary>
    private float speed_02;
    private float addSpeed_02;
    private float subSpeed_02;
    private float maxSpeed_02;
    private float minSpeed_02;

    public Mesh[] carMeshes;  //車子外型

    public GameObject effect;  //車子特效

    public Transform TrailRenderers;
    public Transform gird_items;


    /// <summary>
    /// Fixed tuning used only by the Default-state idle loop.
    /// </summary>
    private float turnSpeed_01 = 1.1f;
    private float speed_01 = 550f;
    private float friction_01 = .995f;
    /// <summary>
    /// Yaw added per drifting step while below maxTurnSpeed_02; with turn values of 2 and 3, the
    /// ramp takes about 50 steps.
    /// </summary>
    private float turnAcceleration_02 = 0.02f;
    /// <summary>
    /// Skid mark currently parented under TrailRenderers; it is replaced on each new on-road drift.
    /// </summary>
    private GameObject _brakeMap;

    public ParticleSystem[] trails;
    private ParticleSystem trail;
    /// <summary>
    /// Writing enabled on this module switches emission of the selected trail particle system on or
    /// off.
    /// </summary>
    private ParticleSystem.EmissionModule trailEm;
    public GameObject lights;
    /// <summary>
    /// Current yaw per drifting step; it is reset to turnSpeed_02 whenever the button is released
    /// or a skid mark is detached.
    /// </summary>
    private float tempTurnSpeed_02;

    private Rigidbody rb;

    private bool isEnd = false;
    /// <summary>
    /// The drift sound plays once per drift, on the 11th consecutive held step, and the counter
    /// resets on release.
    /// </summary>
    private bool onSoundDrift;
    private int onDriftCount;
    /// <summary>
    /// Coins required to win, coins collected, and whether a Cup was touched; the last two are
    /// reported in E_GameOver.
    /// </summary>
    int m_PassStarNeed;
    int getStarNum;
    bool isGotCup;


    DifficultyMode gameDifficulty;
    /// <summary>
    /// Win spin flag, cleared by FixedUpdate after rotTime reaches one second.
    /// </summary>
    private bool IsCarStopEffect = false;

    /// <summary>
    /// True while touching a Floor collider; skid marks are only spawned while it holds.
    /// </summary>
    private bool IsRoad = false;
    private bool IsShowBrakeEffect = false;
    /// <summary>
    /// Set for 1.2 seconds after a Block hit outside Difficulty mode, so repeated contacts in that
    /// window are ignored.
    /// </summary>
    private bool IsCollisionBlock = false;

    private float rotTime;

    /// <summary>
    /// Index into trails, carMeshes and the material name; CarInfo is read at m_carID + 1.
    /// </summary>
    private int m_carID;

    public void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // Loading the saved car here means the tuning fields are filled before any StartLevel call
        // reads them.
        m_carID = Saver.GetCurrentCarID();
        ChangeCar(m_carID);
    }

    /// <summary>
    /// Places the car for the idle loop without touching speed or counters, with lights off.
    /// </summary>
    public void DefaultState(Level level)
    {
        Init(level);
        SetCarLight(false);
    }

    public void StartLevel(Level level, DifficultyMode DifficultyMode, bool isRain)
    {

        // Switching to Wait first makes FixedUpdate skip MouseControl and makes the callbacks
        // ignore contacts while the level is being reset.
        Singleton<Game>.Instance.ChangeGameState(GameState.Wait);

        gameDifficulty = DifficultyMode;

        if (gameDifficulty == DifficultyMode.Easy)
        {
            // Easy values overwrite the ones ChangeCar loaded from CarInfo; other modes keep
            // them, and they persist until the next ChangeCar.
            maxSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[m_carID + 1].maxSpeed * 0.85f;
            friction_02 = Singleton<Game>.Instance.StaticData.CarInfo[m_carID + 1].friction - 0.007f;
        }


        // The level's cupNum sets how many Coin pickups end the level in a win.
        m_PassStarNeed = level.cupNum;

        getStarNum = 0;

        isGotCup = false;


        // Resets the drift turn rate and the speed so a new level does not inherit the ramp built
        // up during the previous one.
        tempTurnSpeed_02 = turnSpeed_02;
        speed_02 = minSpeed_02;
        Init(level);
        SetCarLight(isRain);


    }

    private void Init(Level level)
    {
        // Rotation is frozen so forces cannot tip the car, and only scripted Rotate calls turn it.
        // The failure path of GameOver clears these constraints and swaps colliders, so Init
        // restores both.
        rb.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = true;

        // Zeroing velocity keeps momentum from the last run from carrying into the new heading.
        rb.velocity = new Vector3(0, 0, 0);
        SetCarDirection(level.origin_direction);

        // The car is assumed to start on the road, so a drift right away can lay a skid mark
        // before any Floor contact.
        IsRoad = true;
        IsCollisionBlock = false;

        rb.useGravity = true;
    }

    void FixedUpdate()
    {
        // In the Default state the car circles on its own: constant force and a fixed yaw of 1.1
        // degrees per physics step, with no player input.
        if (Singleton<Game>.Instance.gState == GameState.Default)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so this force and the 0.995
            // velocity factor are applied once per physics step.
            rb.AddForce(transform.forward * speed_01 * Time.deltaTime);
            rb.velocity *= friction_01;
            transform.Rotate(0f, turnSpeed_01, 0f);
            return;
        }
        else
        {
            if (IsCarStopEffect)
            {
                // The win spin adds 1.8 degrees and keeps 90% of velocity per step until one
                // second has accumulated; at a 0.02 s step that is 50 steps.
                rotTime += Time.deltaTime;

                rb.AddForce(transform.forward * 600f * Time.deltaTime);
                rb.velocity *= 0.9f;
                transform.Rotate(0f, 1.8f, 0f);
                if (rotTime >= 1f)
                {
                    IsCarStopEffect = false;
                }
            }
        }

        // Once the spin branch is done, only the Run state goes on to player control.
        if (Singleton<Game>.Instance.gState != GameState.Run)
        {
            return;
        }

        MouseControl();
    }

    private void MouseControl()
    {
        // Because the test is <=, speed can end one increment above the maximum; with max 1000 and
        // add 10, it goes 1000 → 1010 and then stops rising.
        if (speed_02 <= maxSpeed_02)
        {
            speed_02 += addSpeed_02;
        }

        rb.AddForce(transform.forward * speed_02 * Time.deltaTime);

        // Holding the left button is the drift. It slows the car, bleeds velocity through
        // friction_02 and yaws toward the pointer's screen half.
        if (Input.GetMouseButton(0))
        {


            if (!onSoundDrift)
            {
                // Counts consecutive held steps until the sound fires.
                onDriftCount++;

                if (onDriftCount > 10)
                {
                    onSoundDrift = true;
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_car_drift");
                }
            }

            // The same one-step overshoot applies here, so speed can settle one subSpeed_02 below
            // the minimum.
            if (speed_02 >= minSpeed_02)
            {
                speed_02 -= subSpeed_02;
            }

            rb.velocity *= friction_02;

            if (tempTurnSpeed_02 < maxTurnSpeed_02)
            {
                tempTurnSpeed_02 += turnAcceleration_02;
            }

            // The right half of the screen gives positive yaw, and the left half, including the
            // exact middle, gives negative yaw.
            if (Input.mousePosition.x > Screen.width / 2)
            {
                transform.Rotate(0f, tempTurnSpeed_02, 0f);
            }
            else
            {
                transform.Rotate(0f, -tempTurnSpeed_02, 0f);
            }


            if (IsRoad)
            {

                // One skid mark is spawned per drift. It is parented under TrailRenderers so it
                // follows the car, and it is rotated to the car's current heading.
                if (!IsShowBrakeEffect)
                {
                    IsShowBrakeEffect = true;
                    _brakeMap = Instantiate(effect);
                    _brakeMap.transform.SetParent(TrailRenderers);
                    _brakeMap.transform.localPosition = Vector3.zero;
                    _brakeMap.transform.localScale = Vector3.one;
                    _brakeMap.transform.rotation = transform.rotation;
                }
            }
            else
            {
                // Leaving the road mid-drift detaches the current mark, so the next on-road step
                // of the same drift spawns a new one.
                if (IsShowBrakeEffect)
                {
                    SetBrakeNull();
                }
            }

            // Trail emission follows the button alone, on road or off.
            trailEm.enabled = true;
        }
        else
        {
            trailEm.enabled = false;
            transform.Rotate(0f, 0f, 0f);

            if (IsShowBrakeEffect)
            {
                SetBrakeNull();
            }
        }

        // Any step without the button held resets the sound counter and turn rate, so a release
        // between physics steps is not missed and the next drift ramps from the base speed again.
        if (!Input.GetMouseButton(0))
        {
            onDriftCount = 0;
            onSoundDrift = false;

            tempTurnSpeed_02 = turnSpeed_02;

        }
    }

    private void SetBrakeNull()
    {
        if (_brakeMap != null)
        {
            // The mark is reparented, not destroyed, so it stays in the scene as a track.
            // IsShowBrakeEffect is cleared only when a mark exists.
            _brakeMap.transform.SetParent(gird_items);

            IsShowBrakeEffect = false;
            // Because SetBrakeNull also clears the counter and the turn ramp, a drift that
            // continues off road replays the sound after 10 more steps and restarts its turn ramp.
            onDriftCount = 0;
            onSoundDrift = false;

            tempTurnSpeed_02 = turnSpeed_02;
        }

    }

    /// <summary>
    /// Ends the level. The state leaves Run before the first yield, and E_GameOver is sent only
    /// after the timed sequence of either branch has finished.
    /// </summary>
    IEnumerator GameOver(bool isSuccess)
    {
        // The skid mark is detached and the trail is stopped, so nothing keeps following the car
        // during the end sequence.
        SetBrakeNull();

        trailEm.enabled = false;

        if (isSuccess)
        {
            // Win must be set before IsCarStopEffect; FixedUpdate runs the spin only outside the
            // Default state.
            Singleton<Game>.Instance.ChangeGameState(GameState.Win);
            Singleton<Game>.Instance.Sound.PlayEffect("sfx_car_stop");

            IsCarStopEffect = true;
            rotTime = 0f;

            // The win effect is placed at height 1 under the car's x and z.
            transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_win", new Vector3(transform.position.x, 1f, transform.position.z));
            // The spin lasts one second of this 1.5-second wait; Stop follows after it.
            yield return new WaitForSeconds(1.5f);
            Singleton<Game>.Instance.ChangeGameState(GameState.Stop);

        }
        else
        {
                Singleton<Game>.Instance.ChangeGameState(GameState.End);

                // Unfreezing rotation lets the explosion force tumble the car. After 0.8 seconds
                // the box collider replaces the sphere.
                rb.constraints = RigidbodyConstraints.None;
                rb.AddExplosionForce(400f, transform.position, 360f);

                yield return new WaitForSeconds(0.8f);

                GetComponent<BoxCollider>().enabled = true;
                GetComponent<SphereCollider>().enabled = false;
                Singleton<Game>.Instance.ChangeGameState(GameState.Stop);

                yield return new WaitForSeconds(1f);
        }

        // Totals are read only after the waits, so they reflect everything collected before the
        // end.
        MVC.SendEvent("E_GameOver", new EndLevelArgs() {IsSuccess = isSuccess,IsGotCup = isGotCup ,GetStarNum= getStarNum});
    }

    private void SetCarDirection(int origin_direction)
    {
        // Direction codes 2, 4, 6 and 8 map to yaws of 180, -90, 90 and 0. Any other value keeps
        // the current rotation.
        switch (origin_direction)
        {
            case 2:
                transform.eulerAngles = new Vector3(0, 180, 0);
                break;
            case 4:
                transform.eulerAngles = new Vector3(0, -90, 0);
                break;
            case 6:
                transform.eulerAngles = new Vector3(0, 90, 0);
                break;
            case 8:
                transform.eulerAngles = new Vector3(0, 0, 0);
                break;

            default:
                break;
        }
    }

    private void SetCarLight(bool IsOpen = false)
    {
        if (IsOpen)
        {
            lights.SetActive(true);
        }
        else
        {
            lights.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Pickups and hazards count only while the state is Run.
        if (Singleton<Game>.Instance.gState != GameState.Run)
        {
            return;
        }

        switch (other.gameObject.tag)
        {
            case "Coin":
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_coin");
                Saver.SetVibrator(50);
                Destroy(other.gameObject);
                transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_coin", transform.position);
                MVC.SendEvent("E_ShowTargetNum" ,null);
                getStarNum += 1;

                // The test uses >=, so a level whose cupNum is 0 or less is won on its first coin.
                if (getStarNum >= m_PassStarNeed)
                {
                    StartCoroutine(GameOver(true));
                }

                break;

            // A Cup only sets the flag and plays feedback; it never ends the level.
            case "Cup":
                isGotCup = true;
                Saver.SetVibrator(100);
                Destroy(other.gameObject);
                transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_coin", transform.position);
                MVC.SendEvent("E_CupFly", null);
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_cup");

                break;

            case "Bomb":
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_bomb");
                Destroy(other.gameObject);
                transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_explosion", transform.position);
                // A Bomb pushes the car in every mode but ends the level only in Difficulty mode.
                rb.AddExplosionForce(600f, transform.position, 360f);
                MVC.SendEvent("E_PlayUIEffect", new EffectArgs() {name = "face_Bomb" });

                if (gameDifficulty == DifficultyMode.Difficulty)
                {
                    StartCoroutine(GameOver(false));
                }

                break;
            case "Sea":
                Singleton<Game>.Instance.Sound.PlayEffect("sfx_water");
                transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_water", transform.position);
                MVC.SendEvent("E_PlayUIEffect", new EffectArgs() { name = "face_Flood" });
                // Sea always ends the level in failure, whatever the difficulty.
                StartCoroutine(GameOver(false));
                break;
            default:
                break;
        }
    }

    void OnCollisionEnter(Collision other)
    {
        if (Singleton<Game>.Instance.gState != GameState.Run)
        {
            return;
        }

        switch (other.gameObject.tag)
        {
            case "Floor":
                if (IsRoad==false)
                {
                    // IsRoad follows Floor contacts only. Leaving one Floor collider while still
                    // touching another clears it until the next Floor enter.
                    IsRoad = true;
                }
                break;
            case "Block":
                
                // Sound, effect and UI feedback play only on the first hit within each 1.2-second
                // guard window.
                if (IsCollisionBlock == false)
                {
                    if (gameDifficulty == DifficultyMode.Difficulty)
                    {
                        StartCoroutine(GameOver(false));
                    }
                    else
                    {
                        IsCollisionBlock = true;
                        StartCoroutine(SetCollisionFalse());
                    }
                    Singleton<Game>.Instance.Sound.PlayEffect("sfx_hit_wall");
                    transform.parent.gameObject.GetComponent<Spawner>().AddEffectFor3DScene("fx_explosion", transform.position);
                    MVC.SendEvent("E_PlayUIEffect", new EffectArgs() { name = "face_Bomb" });
                }
                break;
            case "EndPoint":
                // Reaching EndPoint wins regardless of how many coins were collected.
                StartCoroutine(GameOver(true));
                break;
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (Singleton<Game>.Instance.gState != GameState.Run)
        {
            return;
        }

        switch (other.gameObject.tag)
        {
            case "Floor":
                if (IsRoad)
                {
                    IsRoad = false;
                }
                break;
        }
    }

    IEnumerator SetCollisionFalse()
    {
        // Reopens Block handling 1.2 seconds after the hit that set the guard.
        yield return new WaitForSeconds(1.2f);
        IsCollisionBlock = false;
    }

    public void ChangeCar(int num)
    {
        // num must be a valid index into trails and carMeshes, and CarInfo must hold an entry at
        // num + 1.
        m_carID = num;
        // Every trail is hidden so that only the selected car's trail is active, and its emission
        // starts off until the next drift.
        for (int t = 0; t < trails.Length; t++)
        {
            trails[t].gameObject.SetActive(false);
        }
        trails[m_carID].gameObject.SetActive(true);
        trail = trails[m_carID];
        trailEm = trail.emission;
        trailEm.enabled = false;
        transform.Find("car").GetComponent<MeshFilter>().mesh = carMeshes[num];
        // The material is looked up by car ID under Resources, and the `as` cast yields null when
        // no Material is found at that path.
        transform.Find("car").GetComponent<MeshRenderer>().material = Resources.Load("Model/Materials/CarMesh/Car" + m_carID,typeof(Material)) as Material;

        // These assignments overwrite any Easy-mode overrides from StartLevel, and speed then
        // restarts from the minimum.
        friction_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].friction;
        turnSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].turnSpeed;
        maxTurnSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].maxTurnSpeed;
        addSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].addSpeed;
        subSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].subSpeed;
        maxSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].maxSpeed;
        minSpeed_02 = Singleton<Game>.Instance.StaticData.CarInfo[num + 1].minSpeed;

        speed_02 = minSpeed_02;
    }


}
