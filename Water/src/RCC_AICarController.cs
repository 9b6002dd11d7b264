/*
 * Drives a car either toward the next point of a looping waypoint list or toward a target
 * Transform, and separately tracks race progress and rank along a second looping list of ranking
 * waypoints. Each physics step, a child NavMeshAgent's desired velocity is blended with obstacle
 * raycasts into steer, gas and brake values, which ApplyTorques writes into the
 * RCC_CarControllerV3. Resetting switches the car into reverse when it stays stuck.
 * SetRankWayPoint must run before the rank and position methods, because it is the only place that
 * assigns rankWaypointsContainer and nextRankWayTrans. The distance methods advance lap, pointNum
 * and the ranking indices, and the rank methods compare those fields across every car in a list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads and writes the car controller's AIController, direction, gasInput, steerInput and
/// brakeInput fields, so the controller's own input handling must not overwrite them while this
/// component drives.
/// </summary>
public class RCC_AICarController : MonoBehaviour {

    public enum AIType { FollowWaypoints, ChaseTarget }      // AI types.

    [HideInInspector]
    public RCC_CarControllerV3 carController;

    [HideInInspector]
    public Rigidbody rigid;                     // Main rigidbody.

    public AIWaypointsContainer waypointsContainer;     // Current waypoints holder.
    public Transform target; 
  

    private RankWaypointsContainer rankWaypointsContainer;      // Current waypoints holder.
    /// <summary>
    /// Transform of nextRankWaypoint, cached so the distance methods can project the car head onto
    /// it.
    /// </summary>
    public Transform nextRankWayTrans;      //nextrank  path
    public int startRank;   //startrank
    /// <summary>
    /// Ranking index one step behind nextRankWaypoint in the direction of travel; ranking ties are
    /// broken only between cars sharing this index.
    /// </summary>
    public int currentRankWaypoint = 0;     //currentrank  path
    /// <summary>
    /// Signed projection of the car head onto the next ranking waypoint's forward axis, refreshed
    /// by CalculateForwardDis or CalculateBackDis.
    /// </summary>
    public float distance;   //distance between next path
   
    /// <summary>
    /// Running total of ranking waypoints passed, never wrapped, so it orders cars on the same lap.
    /// </summary>
    public int pointNum = 0;

    public int nextWaypoint = 0;        // Passing waypoint number.
    public int nextRankWaypoint = 1;
    public bool isForward = true;

    /// <summary>
    /// Gates the alltime accumulation; CalculateForwardDis and CalculateBackDis clear it when the
    /// lap count reaches the map's lap limit.
    /// </summary>
    public bool starttime=false;
    public float alltime = 0f;

    public CarLevel cl;    //等级
    public string racername;    //玩家名称
    public string carname;  //车名称
    public Transform info;

    public AIType _AIType;      //type of ai
    public LayerMask obstacleLayers = -1;       // Obstacle layers to raycast.
    public int wideRayLength = 20;      // Length of wide rays in meters.
    public int tightRayLength = 20;     // Length of tight rays in meters.
    public int sideRayLength = 3;       // Length of side rays in meters.

    public float maximumSpeed = 100f;       // Maximum speed.
    public bool smoothedSteer = true;       // Use smoothed steer or not?
    public int nextWaypointPassRadius = 40;     // Next waypoint distance. Minimum value is higher speed to get more smoothed turns.
    public TextMesh carRank;
    public TextMesh racerName;
  
    private Vector3 localForward = new Vector3(0f, 0f, 1f);
    [HideInInspector]
    public bool isPlayer = false;

    public bool isRaycast = false;
    private bool raycasting = false;        // Casting bunch of rays to detect any obstacle.
    private float resetTime = 0f;       // Resetting time. Stuck detection.
    private float steerInput = 0f;      // Target steer input.
    private float gasInput = 0f;        // Target gas input.
    private float brakeInput = 0f;      // Target brake input.

    /// <summary>
    /// When true, gas is scaled down near maximumSpeed in ApplyTorques.
    /// </summary>
    public bool limitSpeed = false;     // Torque / Speed

    private float maximumSpeedInBrakeZone;      // Maximum speed in brake zone. Setting by AIBrakeZone script.
    private bool inBrakeZone = false;       // Are we in the brake zone?

    public int lap = 0;     //lap start 0
    public int rank = 0;    //rank of ai
    public Vector3 currentDir;
    public bool ignoreWaypointNow = false;      // Ignoring waypoints.

    private NavMeshAgent navigator;     // Main NavMeshAgent.
    private GameObject navigatorObject;     // Navigator holder object.


    /// <summary>
    /// Lets the first crossing of startRank pass without counting a lap.
    /// </summary>
    private bool isFirst=true;
    /// <summary>
    /// Starts at -1 so the first rank computed is always written to carRank.
    /// </summary>
    private int shownRank = -1;
    /// <summary>
    /// Last lap value seen by the distance methods, so the lap-limit check runs once per lap
    /// change.
    /// </summary>
    private int lastLap = 0;
    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        carController = GetComponent<RCC_CarControllerV3>();
        // Squared once here so the waypoint check in Navigation can compare against sqrMagnitude
        // without a square root, e.g. 40 becomes 1600, meaning within 40 m; running Awake a second
        // time would square it again.
        nextWaypointPassRadius *= nextWaypointPassRadius;

        //判断是否是玩家
        if (gameObject.CompareTag("Player"))
        {
            // A car tagged Player hands steering back to player input, takes a fixed display name,
            // and loses its Info child, so no look-at marker is registered for it.
            carController.AIController = false;
            racername = "你";
            isPlayer = true;
            info = transform.Find("Info");
            if (info)
            {
                Destroy(info.gameObject);
            }
        }
    }
    void Start()
    {
        // In the Garage scene the component disables itself before the navigator exists, so Update
        // and FixedUpdate, which both use navigator, never run there.
        if (SceneManager.GetActiveScene().name == "Garage")
        {
            enabled = false;
            return;
        }
        alltime = 0;
        // The agent lives on a child object and is used only for its desiredVelocity; Update
        // re-pins its local position every frame so it keeps following the car.
        navigatorObject = new GameObject("Navigator");      // Creating navigator.
        navigatorObject.transform.parent = transform;
        navigatorObject.transform.localPosition = Vector3.zero;
        navigator = navigatorObject.AddComponent<NavMeshAgent>();
        navigator.radius = 1f;
        navigator.speed = 1f;
        navigator.angularSpeed = 1000f;
        navigator.height = 1f;
        navigator.avoidancePriority = 50;
        carController.AIController = true;
        // Lookat info.
        if (info)
        {
            RCC_Camera.Instance.RegisterLookAtMeTran(info);
        }
    }

   
    /// <summary>
    /// set current rank way path
    /// </summary>
    /// <param name="rankway"></param>
    /// <param name="isForward"></param>
    /// <param name="lap"></param>
    /// <param name="startRank"></param>
    /// <param name="aiwaypoint"></param>
    /// <param name="currentRankWaypoint"></param>
    public void SetRankWayPoint(RankWaypointsContainer rankway, bool isForward, int lap, int startRank, int aiwaypoint, int currentRankWaypoint)
    {
        // Disables this component, so Update and FixedUpdate stop until something enables it
        // again.
        enabled = false;            //关闭脚本
        this.currentRankWaypoint = currentRankWaypoint;
        this.isForward = isForward;
        this.lap = lap;
        this.startRank = startRank;
        // The first target is startRank itself, which is why CalculateForwardDis skips the lap
        // count on its first pass through startRank.
        nextRankWaypoint = startRank;
        nextWaypoint = aiwaypoint;
        rankWaypointsContainer = rankway;
        nextRankWayTrans = rankWaypointsContainer.waypoints[nextRankWaypoint];
        // Vector from the current ranking waypoint to the next one.
        currentDir = rankWaypointsContainer.waypoints[nextRankWaypoint].position - rankWaypointsContainer.waypoints[currentRankWaypoint].position;
    }

    void Update()
    {
        //Update Naviator posiotion.
        Vector3 navigatorPosition = Vector3.zero;
        // Centres the agent on the car's axis at the front-left wheel's local height and depth.
        navigatorPosition.x = 0;
        navigatorPosition.y = carController.FrontLeftWheelCollider.transform.localPosition.y;
        navigatorPosition.z = carController.FrontLeftWheelCollider.transform.localPosition.z;
        navigator.transform.localPosition = navigatorPosition;
    }
    void FixedUpdate()
    {
        if (!carController.canControl)
            return;
      
        Navigation();       //ai的导航系统
        if (isRaycast) FixedRaycasts();     //是射线系统
        ApplyTorques();     //輪胎施加扭矩
        Resetting();        //重置位置

        if (isBoosting)
        {
            boostTimer -= Time.deltaTime;
            if (boostTimer <= 0)
            {
                isBoosting = false;
                carController.AIUseFullOver();
            }
        }
    }

    /// <summary>
    /// ai的导航系统
    /// </summary>
    void Navigation()
    {
         // Sideways part of the agent's desired velocity in car space, gained by 1.5 and clamped,
         // e.g. a local x of 0.4 gives 0.6 and 0.8 gives 1.2, clamped to 1.
         float navigatorInput = Mathf.Clamp(transform.InverseTransformDirection(navigator.desiredVelocity).x * 1.5f, -1f, 1f);

        switch (_AIType)
        {
            case AIType.FollowWaypoints: // If AI type is following waypoints...
                // SetDestination is only called while the agent is placed on a NavMesh.
                if (navigator.isOnNavMesh)
                {
                    navigator.SetDestination(waypointsContainer.waypoints[nextWaypoint].position);      // Navigator destination.
                }
                break;

            case AIType.ChaseTarget: // If AI type is chasing a target...
                if (navigator.isOnNavMesh)
                {
                    navigator.SetDestination(target.position);      // Navigator destination.
                }
                break;
        }


        //方向判断

        if (carController.direction == 1)       //方向为前
        {
            if (!ignoreWaypointNow)
            {
                // rayInput holds the last FixedRaycasts result and is 0 until raycasts have run.
                steerInput = Mathf.Clamp(navigatorInput + rayInput, -1f, 1f);
            }

            else
            {
                // When obstacle steering is strong, FixedRaycasts sets ignoreWaypointNow and
                // navigation steering is dropped.
                steerInput = Mathf.Clamp(rayInput, -1f, 1f);
            }
        }
        else
        {
            // While reversing, both inputs are negated so the nose still swings toward the path
            // and away from obstacles; ignoreWaypointNow is not consulted here.
            steerInput = Mathf.Clamp(-navigatorInput - rayInput, -1f, 1f);
        }
        
        if (!inBrakeZone)
        {
            // Above 25 speed, braking grows with the steer amount, e.g. steer 0.5 gives brake
            // 0.425.
            if (carController.CurrentSpeed >= 25f)
                brakeInput = Mathf.Lerp(0f, .85f, Mathf.Abs(steerInput));
            else
                brakeInput = 0f;
        }
        else
        {
            // Brakes in proportion to the excess over the zone's target speed, e.g. speed 80 with
            // a target of 60 gives (80-60)/60 ≈ 0.33; below the target, Lerp clamps t to 0, giving
            // no brake.
            brakeInput = Mathf.Lerp(0f, 1f, (carController.CurrentSpeed - maximumSpeedInBrakeZone) / maximumSpeedInBrakeZone);
        }

        if (!inBrakeZone)
        {
            if (carController.CurrentSpeed >= 10f)
            {
                if (!carController.changingGear)
                {
                    // Gas is 1 - (|nav| - |ray|)/10, kept within 0.75..1; e.g. nav 1 with ray 0
                    // gives 0.9, while nav 0 with ray 1 gives 1.1, clamped to 1.
                    gasInput = Mathf.Clamp(1f - (Mathf.Abs(navigatorInput / 10f) - Mathf.Abs(rayInput / 10f)), .75f, 1f);
                }
                else
                {
                    // No throttle during a gear change.
                    gasInput = 0f;
                }
            }
            else
            {
                if (!carController.changingGear)
                {
                    gasInput = 1f;
                }
                else
                {
                    gasInput = 0f;
                }
            }
        }
        else
        {
            if (!carController.changingGear)
            {
                // Gas fades as speed nears the zone target, e.g. speed 30 with a target of 60
                // gives 0.5, and at or above the target it gives 0.
                gasInput = Mathf.Lerp(1f, 0f, carController.CurrentSpeed / maximumSpeedInBrakeZone);
            }
            else
            {
                gasInput = 0f;
            }
        }

        // Checking distance to waypoint.
        switch (_AIType)
        {
            case AIType.FollowWaypoints: // If AI type is following waypoints...

                // Squared distance against the squared radius from Awake; once inside, the next
                // waypoint becomes the agent's destination.
                if ((transform.position - waypointsContainer.waypoints[nextWaypoint].position).sqrMagnitude < nextWaypointPassRadius)
                {
                    UpdateNextWaypoint();
                }

                break;
        }

    }

    /// <summary>
    /// ai 重置系统
    /// </summary>
    void Resetting()
    {
        // Stuck time accrues only while speed is 5 or less and forward velocity in car space is
        // under 1; it is cleared only at 4 s or at speed 25, so short slow spells add up.
        if (carController.CurrentSpeed <= 5f)
        {
            Vector3 relativeVelocity = transform.InverseTransformDirection(rigid.velocity);

            if (relativeVelocity.z < 1f)
                resetTime += Time.deltaTime;
        }

        if (resetTime >= 2f)
        {
            // After 2 s of accrued stuck time the car reverses; ApplyTorques then cuts gas and
            // routes gasInput into the brake.
            carController.direction = -1;
        }

        // Reversing ends at 4 s, or earlier once speed reaches 25, and the timer restarts.
        if (resetTime >= 4f || carController.CurrentSpeed >= 25f)
        {
            carController.direction = 1;
            resetTime = 0f;
        }

    }

    /// <summary>
    /// Shared between FixedRaycasts, which writes it, and Navigation, which reads it; it keeps its
    /// last value while raycasts are off.
    /// </summary>
    float rayInput;         // Temporary value for casting rays.
    /// <summary>
    /// ai射线系统
    /// 避障系统偏转方向的处理
    /// </summary>
    void FixedRaycasts()
    {
        var forward = transform.TransformDirection(localForward);      // Forward vector.
        // The sensor origin takes x and z from the car's local position and y from the front-left
        // wheel's world height.
        Vector3 raySensorPos = transform.localPosition;     // Center sensor position.
        raySensorPos.y = carController.FrontLeftWheelCollider.transform.position.y;

        RaycastHit hit;
        bool anyHit = false;

        bool leftWideHit = false;
        bool leftTightHit = false;
        bool leftSideHit = false;

        bool rightWideHit = false;
        bool rightTightHit = false;
        bool rightSideHit = false;

        float leftWideSensor = 0f;
        float leftTightSensor = 0f;
        float leftSideSensor = 0f;

        float rightWideSensor = 0f;
        float rightTightSensor = 0f;
        float rightSideSensor = 0f;

        // Rotating forward by +25° about up points the ray to the car's right, and a hit gives a
        // negative value that steers left, away from it; each ray ignores trigger colliders and
        // any collider under this car's root.
        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(25f, transform.up) * forward, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            // Strength falls linearly with distance, e.g. a hit 5 m along a 20 m wide ray gives
            // Lerp(-0.5, 0, 0.25) = -0.375.
            leftWideSensor = Mathf.Lerp(-.50f, 0f, hit.distance / wideRayLength);
            leftWideHit = true;
        }
        else
        {
            leftWideSensor = 0f;
            leftWideHit = false;
        }

        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(-25f, transform.up) * forward, out hit, wideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            rightWideSensor = Mathf.Lerp(.50f, 0f, hit.distance / wideRayLength);
            rightWideHit = true;
        }
        else
        {
            rightWideSensor = 0f;
            rightWideHit = false;
        }

        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(7f, transform.up) * forward, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            // Tight rays at ±7° reach ±1, twice the weight of the wide rays, e.g. a hit 10 m along
            // 20 m gives -0.5.
            leftTightSensor = Mathf.Lerp(-1f, 0f, hit.distance / tightRayLength);
            leftTightHit = true;
        }
        else
        {
            leftTightSensor = 0f;
            leftTightHit = false;
        }

        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(-7f, transform.up) * forward, out hit, tightRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            rightTightSensor = Mathf.Lerp(1f, 0f, hit.distance / tightRayLength);
            rightTightHit = true;
        }
        else
        {
            rightTightSensor = 0f;
            rightTightHit = false;
        }

        // Side rays at ±90° use the shorter sideRayLength and also reach ±1.
        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(90f, transform.up) * forward, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            leftSideSensor = Mathf.Lerp(-1f, 0f, hit.distance / sideRayLength);
            leftSideHit = true;
        }
        else
        {
            leftSideSensor = 0f;
            leftSideHit = false;
        }

        if (Physics.Raycast(raySensorPos, Quaternion.AngleAxis(-90f, transform.up) * forward, out hit, sideRayLength, obstacleLayers) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            rightSideSensor = Mathf.Lerp(1f, 0f, hit.distance / sideRayLength);
            rightSideHit = true;
        }
        else
        {
            rightSideSensor = 0f;
            rightSideHit = false;
        }

        if (leftWideHit || rightWideHit || leftTightHit || rightTightHit || leftSideHit || rightSideHit) raycasting = true;
        else raycasting = false;

        if (raycasting)
        {
            // Opposite-side hits cancel each other; the sum can reach ±2.5, e.g. -0.5 from a tight
            // ray plus -0.375 from a wide ray gives -0.875.
            rayInput = leftWideSensor + rightTightSensor + leftTightSensor + rightWideSensor + leftSideSensor + rightSideSensor;
        }
        else
        {
            rayInput = 0f;
        }

        // A net correction above 0.5 makes Navigation steer by rays alone.
        if (raycasting && Mathf.Abs(rayInput) > .50f)
        {
            ignoreWaypointNow = true;
        }
        else
        {
            ignoreWaypointNow = false;
        }
    }
    /// <summary>
    /// 輪胎施加扭矩
    /// </summary>
    void ApplyTorques()
    {
        if (carController.direction == 1)
        {
            if (!limitSpeed)
            {
                carController.gasInput = gasInput;
            }
            else
            {
                // The factor Lerp(10, 0, speed/max), clamped to 0..1, stays 1 until 90% of
                // maximumSpeed, e.g. with a maximum of 100, speed 95 gives 0.5 and speed 100 gives
                // 0.
                carController.gasInput = gasInput * Mathf.Clamp01(Mathf.Lerp(10f, 0f, carController.CurrentSpeed / maximumSpeed));
            }
        }
        else
        {
            carController.gasInput = 0f;        // Gas input is zero while reversing.
        }

        if (smoothedSteer)
        {
            // Closes 20·deltaTime of the gap each step, e.g. 40% per step with a 0.02 s step.
            carController.steerInput = Mathf.Lerp(carController.steerInput, steerInput, Time.deltaTime * 20f);
        }
        else
        {
            carController.steerInput = steerInput;
        }

        if (carController.direction == 1)
        {
            carController.brakeInput = brakeInput;
        }

        else
        {
            // While reversing, the brake channel is driven by gasInput.
            carController.brakeInput = gasInput;
        }
    }

    void OnTriggerEnter(Collider col)
    {
      
        
        //吃道具
        if (col.CompareTag("NOS1"))
        {
            // Deactivating the pickup keeps it from triggering again while it is inactive.
            col.gameObject.SetActive(false);
            if (!carController.AIController)
            {
                // Only a car not under AI control banks the pickup value; AI cars may spend it at
                // once below.
                GameMgr.Instance.gameControll.AddFull(3);
            }
            SoundManager.Instance.PlayAudio("eat");
            GameObject go = PoolManager.Instance.GetObject("Fire");
            go.transform.position = col.transform.position;
            // Random.Range(0, 100) returns 0..99, so values 21..99 trigger a boost, about a 79%
            // chance.
            if (carController.AIController && Random.Range(0, 100) > 20)
            {
                UseFull();
            }
        }

        //吃陷阱道具
        else if (col.CompareTag("NOS2"))
        {
            col.gameObject.SetActive(false);
            if (!carController.AIController)
            {
                GameMgr.Instance.gameControll.AddFull(5);
            }
            SoundManager.Instance.PlayAudio("eat");
            GameObject go=PoolManager.Instance.GetObject("Fire");
            go.transform.position = col.transform.position;
            // This pickup always boosts an AI car.
            if (carController.AIController)
            {
                UseFull();
            }
        }

        // If triggered by AI Brake Zone...
        else if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {
            inBrakeZone = true;
            // Remembered until OnTriggerExit; Navigation divides by this value while inBrakeZone
            // is set.
            maximumSpeedInBrakeZone = col.gameObject.GetComponent<RCC_AIBrakeZone>().targetSpeed;     // Getting target speed from Brake Zone.
        }
    }
    void OnTriggerExit(Collider col)
    {
        // If no longer in Brake Zone...
        if (col.gameObject.GetComponent<RCC_AIBrakeZone>())
        {
            inBrakeZone = false;
            // Clearing the target speed stops the brake-zone formulas in Navigation.
            maximumSpeedInBrakeZone = 0f;
        }
    }
    
    /// <summary>
    /// ai改变车巡逻点
    /// </summary>
    public void UpdateNextWaypoint()
    {
        // Wraps in both directions, e.g. with 10 waypoints, 9 advances to 0 going forward and 0
        // moves to 9 going backward.
        if (isForward)
        {
            nextWaypoint++;         // Passing waypoint index.

            if (nextWaypoint >= waypointsContainer.waypoints.Count)     // If waypoint index is higher than waypoints count...
            {
                nextWaypoint = 0;       // Reset it to zero.
            }
        }
        else
        {
            nextWaypoint--;         // Passing waypoint index.

            if (nextWaypoint < 0)     // If waypoint index is lower than zero...
            {
                nextWaypoint = waypointsContainer.waypoints.Count - 1;       // Reset it to waypoints count.
            }
        }
    }
    /// <summary>
    /// 计算ai和玩家差距向量积
    /// </summary>
    public void CalculateForwardDis()
    {
        // The cosine times the length is the projection of (waypoint − head) onto the waypoint's
        // forward axis, e.g. 10 m before the waypoint gives 10, and 2 m past it gives -2; zero or
        // below counts as passed.
        distance = Mathf.Cos(Vector3.Angle((nextRankWayTrans.position - carController.carHead.position), nextRankWayTrans.forward) * Mathf.Deg2Rad) * Vector3.Distance(nextRankWayTrans.position, carController.carHead.position);

        if (distance <= 0)
        {
            // Setting current to the last index means the increment below wraps it to 0, keeping
            // it one behind next.
            if (nextRankWaypoint == 0)
            {
                currentRankWaypoint = rankWaypointsContainer.waypoints.Count - 1;
            }
            // Every crossing of startRank after the first adds a lap.
            if (nextRankWaypoint == startRank)
            {
                if (!isFirst)
                {
                    lap++;
                }

                isFirst = false;

            }
            nextRankWaypoint++;
            pointNum++;
            currentRankWaypoint++;

            if (nextRankWaypoint >= rankWaypointsContainer.waypoints.Count)     // If waypoint index is higher than waypoints count...
            {
                nextRankWaypoint = 0;       // Reset it to zero.
            }
            if (currentRankWaypoint >= rankWaypointsContainer.waypoints.Count)     // If waypoint index is higher than waypoints count...
            {
                currentRankWaypoint = 0;       // Reset it to zero.
            }
            nextRankWayTrans = rankWaypointsContainer.waypoints[nextRankWaypoint];
            currentDir = rankWaypointsContainer.waypoints[nextRankWaypoint].position - rankWaypointsContainer.waypoints[currentRankWaypoint].position;

            // The timer stops once the lap count reaches the map's lap total.
            if (lastLap != lap)
            {
                lastLap = lap;
                if (lastLap >= MapManager.Instance.currentMap.lap)
                {
                    starttime = false;
                }
            }


            // Recomputed against the new waypoint; one call advances at most one waypoint.
            distance = Mathf.Cos(Vector3.Angle((nextRankWayTrans.position - carController.carHead.position), nextRankWayTrans.forward) * Mathf.Deg2Rad) * Vector3.Distance(nextRankWayTrans.position, carController.carHead.position);
        }
    }
    public void CalculateBackDis()
    {

        if (starttime)
        {
            // Accrues race time while starttime is set.
            alltime += Time.deltaTime;
        }

        // This works out to the same (waypoint − head)·forward value, but a car travelling against
        // the waypoints' forward axis approaches with a negative value and passes once it reaches
        // zero.
        distance = Mathf.Cos(Vector3.Angle((carController.carHead.position - nextRankWayTrans.position), -nextRankWayTrans.forward) * Mathf.Deg2Rad) * Vector3.Distance(nextRankWayTrans.position, carController.carHead.position);
        if (distance >= 0)
        {
            // Setting current to 0 means the decrement below wraps it to the last index, keeping
            // it one above next.
            if (nextRankWaypoint == rankWaypointsContainer.waypoints.Count - 1)
            {
                currentRankWaypoint = 0;
            }
            // Every pass of startRank adds a lap, including the first.
            if (nextRankWaypoint == startRank)
            {
                lap++;
            }
            nextRankWaypoint--;
            pointNum++;
            currentRankWaypoint--;
            if (nextRankWaypoint < 0)     // If waypoint index is lower than zero...
            {
                nextRankWaypoint = rankWaypointsContainer.waypoints.Count - 1;       // Wrap to the last waypoint.
            }
            if (currentRankWaypoint < 0)     // If waypoint index is lower than zero...
            {
                currentRankWaypoint = rankWaypointsContainer.waypoints.Count - 1;       // Wrap to the last waypoint.
            }
            nextRankWayTrans = rankWaypointsContainer.waypoints[nextRankWaypoint];
            currentDir = rankWaypointsContainer.waypoints[nextRankWaypoint].position - rankWaypointsContainer.waypoints[currentRankWaypoint].position;
            if (lastLap != lap)
            {
                lastLap = lap;
                // Going backward, the timer stops only once the lap count exceeds the map's lap
                // total.
                if (lastLap > MapManager.Instance.currentMap.lap)
                {
                    starttime = false;
                }
            }
        }
    }
    /// <summary>
    /// 计算排名时间
    /// </summary>
    public void CalculateTime()
    {
        if (starttime)
        {
            alltime += Time.deltaTime;
        }
    }
    /// <summary>
    /// 前进行计算rank
    /// </summary>
    /// <param name="cars"></param>
    public void CalculateRankForward(List<RCC_AICarController> cars)
    {
        // Rank is 1 plus the number of other cars ahead: more laps; on the same lap, more
        // waypoints passed; or, at the same current waypoint, less distance left.
        rank = 1;
         for (int i = 0; i < cars.Count; i++)
        {
            if (cars[i] == this)
            {
                continue;
            }
            if (cars[i].lap > lap)
            {
                rank++;
            }
            else if (cars[i].lap == lap)
            {
                if (cars[i].pointNum > pointNum)
                {
                    rank++;
                }
                else if (cars[i].currentRankWaypoint == currentRankWaypoint && cars[i].distance < distance)
                {
                    rank++;
                }
            }
        }
        // The label is rewritten only when the rank changes and only for non-player cars, so
        // carRank must be set on AI cars.
        if (shownRank != rank && !isPlayer)
        {
            shownRank = rank;
            carRank.text = rank.ToString();
        }
    }
    /// <summary>
    /// 后退行计算rank
    /// </summary>
    /// <param name="cars"></param>
    public void CalculateRankBack(List<RCC_AICarController> cars)
    {
        int newRank = 1;
        for (int i = 0; i < cars.Count; i++)
        {
           
            if (cars[i] == this)
            {
                continue;
            }
            if (cars[i].lap > lap)
            {
                newRank++;
            }
            else if (cars[i].lap==lap)
            {
                if (cars[i].pointNum > pointNum)
                {
                    newRank++;
                }
                else if (cars[i].currentRankWaypoint == currentRankWaypoint && cars[i].distance >= distance)
                {
                    newRank++;
                    
                }
            }
        }

        if (rank != newRank)
        {
            rank = newRank;
        }
    }
    /// <summary>
    /// 重置位置
    /// </summary>
    public void ResetPos()
    {
        // Velocity is zeroed before moving, so the car starts from rest.
        rigid.velocity = Vector3.zero;
        if (isForward)
        {

            transform.position = rankWaypointsContainer.waypoints[currentRankWaypoint].position;
            transform.rotation = rankWaypointsContainer.waypoints[currentRankWaypoint].rotation;
            RCC_Camera.Instance.SetStartCameraPos();
        }
        else
        {
            transform.position = rankWaypointsContainer.waypoints[currentRankWaypoint].position;
            // Adds 180° of yaw so a reverse-direction car faces against the waypoint's forward.
            transform.rotation =  Quaternion.Euler(new Vector3(rankWaypointsContainer.waypoints[currentRankWaypoint].eulerAngles.x, rankWaypointsContainer.waypoints[currentRankWaypoint].eulerAngles.y + 180, rankWaypointsContainer.waypoints[currentRankWaypoint].eulerAngles.z));
            RCC_Camera.Instance.SetStartCameraPos();
        }
    }
    /// <summary>
    /// 设置ai对手的车信息
    /// </summary>
    /// <param name="racername"></param>
    /// <param name="carname"></param>
    /// <param name="cl"></param>
    /// <param name="maxspeed"></param>
    /// <param name="acc"></param>
    public void SetAiInfo(int id,string racername,string carname ,CarLevel cl,float maxspeed,float acc)
    {
        // The object is renamed to its numeric id.
        transform.name = id.ToString();
        this.racername = racername;
        this.carname = carname;
        this.cl = cl;
        carController.engineTorque = acc;
        carController.maxspeed = maxspeed;
        // maximumSpeed is kept equal to the controller's top speed, so the limitSpeed scaling
        // tapers near that speed.
        maximumSpeed = maxspeed;
        if (racerName)
        {
            racerName.text = racername;
        }
       
    }
    bool isBoosting = false;
    float boostTimer = 4f;

    /// <summary>
    /// ai使用道具
    /// </summary>
    public void UseFull()
    {
        // A pickup during an active boost neither stacks nor extends it.
        if (isBoosting) return;
        isBoosting = true;
        // Counted down in FixedUpdate, which calls AIUseFullOver at zero; this overwrites the
        // field's initial 4.
        boostTimer = 5;
        carController.AIUseFull();
    }

    /// <summary>
    /// 获取当前点所在每排最接近终点的点
    /// </summary>
    /// <returns></returns>
    public Transform GetBackPoint(LayerMask lm)
    {
        int index;
        // Checks the current ranking waypoint and the three before it, returning the first one
        // with no collider of layers lm within 5 m, or null if all four are occupied.
        for (int i=0;i<4;i++)
        {
            index = currentRankWaypoint - i;

            if (index < 0)
            {
                // Negative indices wrap by one Count, e.g. with current 1 and 50 waypoints the
                // order is 1, 0, 49, 48; this stays in range only with at least four waypoints.
                Transform point = rankWaypointsContainer.waypoints[rankWaypointsContainer.waypoints.Count + index];
                if (Physics.OverlapSphere(point.position, 5, lm).Length == 0)
                {
                    return point;
                }
            }
            else
            {

                Transform point = rankWaypointsContainer.waypoints[index];
                if (Physics.OverlapSphere(point.position, 5, lm).Length == 0)
                {
                    return point;
                }
            }
        }
        return null;
    }
}
