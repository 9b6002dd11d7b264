/*
 * Drives one race from setup to results. GameStart spawns the opponents and the player's car
 * stopped on the grid, InitPlayer sets the player's stats and boost fuel, LoadMaps wires input,
 * camera and HUD, and GameRacing releases every car. While the race runs, LateUpdate re-ranks all
 * cars, reacts to rank and lap changes and checks for wrong-way driving, while PlayerUseFull,
 * CalculateAndUpdateTime and AiNos advance boosts, the clock and opponent boosts on each call.
 * Once the player's lap counter reaches the map's lap count, GameOver freezes the clock, hands the
 * car to its AI and builds the results. GameStart fills cars, activeCars and playerCarControll,
 * which every later method reads, so it must run first; subclasses from CreateControl override the
 * virtual steps and star scoring.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Collections;
public class GameControll  {
    /// <summary>
    /// Set once GameOver has run; it blocks a second GameOver and stops LateUpdate's ranking and
    /// direction checks.
    /// </summary>
    public bool over;
    public bool start;

    /// <summary>
    /// True while either boost is active; PlayerUseFull clears it once both usingFullTime and
    /// usingNosTime are false.
    /// </summary>
    public bool useFull;
    public int star;
    /// <summary>
    /// Seconds the current boost has run; reset to 0 when the boost ends.
    /// </summary>
    public float useFullTime;
    /// <summary>
    /// Per-lap counters that are copied into the LapdateArgs for a finished lap and then reset to
    /// 0.
    /// </summary>
    public int useNosNum;
    public int collisionNum;
    public float time;
    /// <summary>
    /// Small boost flag: while set, fullTime drains at decliningrate units per second.
    /// </summary>
    public bool usingFullTime;
    /// <summary>
    /// Big boost flag: while set, nosTime counts down from 8 seconds.
    /// </summary>
    public bool usingNosTime;
    /// <summary>
    /// Fuel for the small boost, capped by AddFull at playerCarControll.initialFuel; drifting
    /// refills it and the small boost drains it.
    /// </summary>
    public float fullTime;
    public float nosTime;
    /// <summary>
    /// 0 with no boost, 1 during a small boost and 2 during a big one; it sets the fuel drain rate
    /// and the shake amplitude, and UseNosInGame starts only when it is 0.
    /// </summary>
    public int decliningrate;
    /// <summary>
    /// Target maximum camera FOV while boosting, 75 for the small boost and 90 for the big one;
    /// without a boost the FOV eases back to 60.
    /// </summary>
    public float cameraMaxFov;
    public int minute;
    public int second;
    /// <summary>
    /// Holds fractional seconds in [0, 1), not milliseconds; CalculateAndUpdateTime carries whole
    /// seconds out of it into second.
    /// </summary>
    public float millisecond;
    /// <summary>
    /// Total race seconds, built in GameOver as minute * 60 + second + millisecond, e.g. 1:23 with
    /// 0.45 left over gives 83.45.
    /// </summary>
    public float alltime;
    /// <summary>
    /// Player rank from the previous ranking pass; a difference from the current rank triggers the
    /// rank voice and HUD update.
    /// </summary>
    protected int rankTemp;
    /// <summary>
    /// Player lap counter from the previous pass; a difference marks a lap change.
    /// </summary>
    protected int lapTemp;

    /// <summary>
    /// Percent chances, compared with Random.Range(0, 100), that an opponent at a given rank boosts
    /// on an AiNos check; they are 75, or 150 on exam maps, where every roll is below them.
    /// </summary>
    private float probability0;
    private float probability1;
    private float probability2;

    public RCC_CarControllerV3 playerCarControll;
    public RCC_AICarController playerAICarControll;
    public AIWaypointsContainer PlayerAiWay;
    /// <summary>
    /// All racers, opponents first and the player's car last; Settlement builds the results from
    /// this list.
    /// </summary>
    public List<RCC_AICarController> cars;
    /// <summary>
    /// Cars used for ranking and opponent boosts; GameStart fills it with the same entries as cars.
    /// </summary>
    public List<RCC_AICarController> activeCars;
    /// <summary>
    /// One LapdateArgs per lap the player completes, passed on to the results.
    /// </summary>
    public List<LapdateArgs> lapdates;

    /// <summary>
    /// Radial blur on the race camera, enabled by a boost when the blur setting is on and disabled
    /// when the boost ends.
    /// </summary>
    public RadialBlur radialBlur;

    public int currentMapid;

    /// <summary>
    /// Time.time of the last rank voice check, used to space those checks at least 3 seconds apart.
    /// </summary>
    private float lastPlayAudioTime;

    /// <summary>
    /// Makes the fire object on one-lap maps activate only once.
    /// </summary>
    private bool fireactive;

    /// <summary>
    /// Each flag makes its lap or finish prop spawn only once per race.
    /// </summary>
    private bool createdLap2;
    private bool createdLap3;
    private bool createdFinish;

    /// <summary>
    /// Voice clips picked at random when the player's rank improves; rank_DownMusicName is used
    /// when it drops.
    /// </summary>
    protected string[] rank_UpMusicName = new string[] {
        "voice/voice_yeah",
          "voice/voice_wow"
    };
    protected string[] rank_DownMusicName = new string[] {
     "voice/voice_hey",
    "voice/voice_ola",
     "voice/voice_uoh"
    };
    /// <summary>
    /// Voice clips for the small boost; big_NosMusicName serves the big one.
    /// </summary>
    protected string[] small_NosMusicName = new string[] {
        "voice/voice_yaho",
        "voice/perfect",
    };
    protected string[] big_NosMusicName = new string[] {
        "voice/voice_yaho",
        "voice/voice_yahaho",
        "voice/gogogo"
    };
    #region Code优化

    /// <summary>
    /// Seconds since the hundredths and speed readouts were last refreshed; they update about ten
    /// times a second rather than on every call.
    /// </summary>
    public float txtUpdateTimer;
    bool uifollowtarget = true;

    /// <summary>
    /// HUD format pieces: m is the separator, and mm and mmm are two- and three-digit zero-padded
    /// numeric formats.
    /// </summary>
    public string m = ":";

    public string mm = "00";

    public string mmm = "000";

    /// <summary>
    /// Ramp from 0 to 1 over half a second of boosting that fades in the camera shake; reset when
    /// the boost ends.
    /// </summary>
    float shakeFade;
    /// <summary>
    /// Seconds the player has kept facing more than 130 degrees away from the track direction.
    /// </summary>
    float checkDirTime;

    /// <summary>
    /// Set while the wrong-way warning is shown; nixingTimer counts how long it has been up.
    /// </summary>
    bool nixing;
    float nixingTimer;

    /// <summary>
    /// Timer for AiNos; starting at 6 puts the first opponent boost roll about 2 seconds into the
    /// calls, then every 8 seconds.
    /// </summary>
    float aiNosTimer;

    /// <summary>
    /// Reused rotation for the camera shake; only its x component is changed.
    /// </summary>
    Vector3 shakeEuler = Vector3.zero;

    string s = "0.0";

    /// <summary>
    /// Whether the GameView color animation is shown; a small boost hides it and drifting shows it
    /// again once fullTime passes 1.
    /// </summary>
    bool imgfullGLactive = true;

    #endregion
    /// <summary>
    /// Reads the current map from MapManager, so a map must be selected before construction;
    /// opponent boost chances are 75, doubled on exam maps.
    /// </summary>
    public GameControll ()
    {
        over = false;
        currentMapid = MapManager.Instance.currentMap.Id;
        lapdates = new List<LapdateArgs>();
        star = 0;
        minute = 0;
        second = 0;
        millisecond = 0;
        alltime = 0;
        lapTemp = 0;
        collisionNum = 0;
        useNosNum = 0;
        time = 0;
        txtUpdateTimer = 0;

        usingFullTime = false;
        usingNosTime = false;

        int examMultiplier = 1;
        if(MapManager.Instance.currentMap.isexam)
        {
            examMultiplier = 2;
        }
        probability0 = 75 * examMultiplier;
        probability1 = 75 * examMultiplier;
        probability2 = 75 * examMultiplier;
        
        aiNosTimer = 6;
    }
    /// <summary>
    /// Returns the guide controller before the guide view is disabled, so the guide scene keeps
    /// that view; otherwise it disables the guide view and picks the subclass for the mode,
    /// returning null for an unlisted mode.
    /// </summary>
    public static GameControll CreateControl(bool guideScene,GameMode gm)
    {

        if (guideScene)//是否是引导场景
        {
            return new GC_Guide();
        }
        PanelBase<GuideView>.Instance.enabled = false;

        switch (gm)
        {
            case GameMode.Classics:
                return new GC_Classics();
            case GameMode.LimitTime:
                return new GC_LimitTime();
            case GameMode.WeedOut:
                return new GC_WeedOut();
            case GameMode.Exam:
                return new GC_Exam();
            default:
                return null;
        }
    }
    /// <summary>
    /// Spawns one opponent per AI entry of the map at the matching aiSpawnPoint and the player's
    /// car at aiSpawnPoint[7], so aiSpawnPoint needs at least eight entries and at least one per AI
    /// car. Every car is left stopped with its controller off until GameRacing.
    /// </summary>
    public virtual void GameStart(AIWaypointsContainer[] points, Transform[] aiSpawnPoint)
    {
        //初始化对象池
        PoolManager.Instance.InitAllPool();
        PlayerManager.Instance.PlayNum++;
        // The player's route is always the first waypoint container, while opponents get random
        // ones.
        PlayerAiWay = points[0];

        cars = new List<RCC_AICarController>();
        activeCars = new List<RCC_AICarController>();
        List<RCC_AICarController> tempcars = new List<RCC_AICarController>();

        #region 模拟选手
      
        List<string> racerNames = new List<string>();

        // Copies the racer names, then removes random ones until exactly one remains per AI car,
        // so each opponent gets a distinct name; the name list must hold at least as many names as
        // the map has AI cars, or racerNames[i] is out of range.
        for (int i = 0; i < TextLanguageManager.aiRacerName.Count; i++)
        {
            racerNames.Add(TextLanguageManager.aiRacerName[i]);
        }
        while (racerNames.Count>MapManager.Instance.currentMap.aiCars.Length)
        {
            racerNames.RemoveAt(Random.Range(0, racerNames.Count));
        }

        for (int i = 0; i < MapManager.Instance.currentMap.aiCars.Length; i++)
        {

            GameObject go =
               Object.Instantiate(GameContext.gameContext.GetAICarByName(MapManager.Instance.currentMap.aiCars[i].carname), aiSpawnPoint[i].position, aiSpawnPoint[i].rotation);
            RCC_AICarController aiRCCAICarController = go.GetComponent<RCC_AICarController>();

            // Several opponents may end up on the same randomly chosen route.
            aiRCCAICarController.waypointsContainer = points[Random.Range(0, points.Length)];
            aiRCCAICarController.isRaycast = true;
            AiCardData aicar = MapManager.Instance.currentMap.aiCars[i];
            aiRCCAICarController.SetAiInfo(aicar.id, racerNames[i], aicar.carname, aicar.cl, aicar.maxspeed,
                aicar.acc);


            tempcars.Add(aiRCCAICarController);

        }
        #endregion
        // The level's player spawn is overwritten with the eighth AI spawn point before the
        // player's car is placed there.
        GamePlay.Instance.currentLevel.playerSpawnPoint = GamePlay.Instance.currentLevel.aiSpawnPoint[7];
        #region 仿制玩家

        GameObject player =
            Object.Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.ID].gameObject, GamePlay.Instance.currentLevel.playerSpawnPoint.position, GamePlay.Instance.currentLevel.playerSpawnPoint.rotation);
    
        playerCarControll = player.GetComponent<RCC_CarControllerV3>();

        playerAICarControll = player.GetComponent<RCC_AICarController>();

		// Both the car's lap and lapTemp start from the level's startLap, so the first ranking
		// pass sees no lap change.
		playerAICarControll.lap=GamePlay.Instance.currentLevel.startLap;

        lapTemp = GamePlay.Instance.currentLevel.startLap;

        // Registers the player in the ranking data with id 0 and the current car's stats.
        playerAICarControll.SetAiInfo(0, "你", CarManager.Instance.currentCar.carname, CarManager.Instance.currentCar.carRate,
           CarManager.Instance.currentCar.CurrentMaxSpeed, CarManager.Instance.currentCar.CurrentAcc);

        if (GamePlay.Instance.cm)
        {
            player.GetComponent<PlayShare>().SetCubeMap(GamePlay.Instance.cm);
        }
        playerAICarControll.waypointsContainer = points[0];

        playerAICarControll.currentRankWaypoint = GamePlay.Instance.currentLevel.currentRankWayPoint;
          // Every waypoint container targets the player's transform.
          for (int i = 0; i < points.Length; i++)
        {
            points[i].target = playerAICarControll.transform;
        }

        #endregion
        cars = tempcars;
        // Stops and disables each opponent so nothing moves before GameRacing turns them back on.
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].carController.Run(false);
            cars[i].carController.enabled = false;
        }
        cars.Add(playerAICarControll);
        playerAICarControll.carController.Run(false);
        playerCarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;

        radialBlur = RCC_Camera.Instance.cam.GetComponent<RadialBlur>();
        //将Cars里的对象加入到ActiveCars列表中
        for (int i = 0; i < cars.Count; i++)
        {
            activeCars.Add(cars[i]);
            //告诉Ai他们的目的地
            cars[i].SetRankWayPoint(GamePlay.Instance.rankWay,GamePlay.Instance.currentLevel.isForward, GamePlay.Instance.currentLevel.startLap,
             GamePlay.Instance.currentLevel.startRank,GamePlay.Instance.currentLevel.startRank, GamePlay.Instance.currentLevel.currentRankWayPoint);
        }
        #region 默认赋值 排名

        // rankTemp starts at the field size, so if the first ranking pass places the player
        // higher, UpdateRankAndLapView treats it as a rank change and refreshes the rank HUD,
        // possibly with a voice.
        rankTemp = activeCars.Count;
        CalcuCarsDisAndRank();
        #endregion
        racerNames = null;
    }
    /// <summary>
    /// 玩家相关初始化:提速等等
    /// </summary>
    public void InitPlayer()
    {
        start = false;
        useFull = false;
        decliningrate = 0;
        #region 增加氮气
        int doubleNosAdd = GameContext.gameContext.gameConfig.doubleNosTime ? 2 : 1;
        if (GameContext.gameContext.gameConfig.carPropertyToMax)
        {
            playerCarControll.initialBrakeTorque = CarManager.Instance.currentCar.MaxBrake;
            playerCarControll.initialFuel = CarManager.Instance.currentCar.MaxFuel * doubleNosAdd;
            playerCarControll.initialEngineTorque = CarManager.Instance.currentCar.MaxAcc;
            playerCarControll.initialMaxSpeed = CarManager.Instance.currentCar.MaxSpeed;
        }
        else
        {
            playerCarControll.initialBrakeTorque = CarManager.Instance.currentCar.CurrentBrake;
            playerCarControll.initialFuel = CarManager.Instance.currentCar.CurrentFuel * doubleNosAdd;
            playerCarControll.initialEngineTorque = CarManager.Instance.currentCar.CurrentAcc;
            playerCarControll.initialMaxSpeed = CarManager.Instance.currentCar.CurrentMaxSpeed;
        }
         
        // Stores the current RPM limit as the restore point, since boosts add 1000 to
        // maxEngineRPM.
        playerCarControll.initialMaxEngingeRPM = playerCarControll.maxEngineRPM;
        playerCarControll.brakeTorque = playerCarControll.initialBrakeTorque;
        playerCarControll.engineTorque = playerCarControll.initialEngineTorque;
        playerCarControll.maxspeed =playerCarControll.initialMaxSpeed;
        playerCarControll.gasInput = 1;
        fullTime = playerCarControll.initialFuel;
        // With fullTime full, the small-boost button shows whenever capacity exceeds 5.
        BtnNOSFULL_Set();
        #endregion

        #region 界面
        imgfullGLactive = true;
        PanelBase<GameView>.Instance.ShowOrHideColorAAni(imgfullGLactive);         
        #endregion
    }
    /// <summary>
    /// Sets up the pause panel, the nitro count labels and the HUD, then points input and the race
    /// camera at the player's car, leaving the camera script off until GameRacing; it reads
    /// cars.Count, so GameStart must have run.
    /// </summary>
    public virtual void LoadMaps()
    {
        //创建暂停界面
        PanelBase<PauseView>.Instance.SetController();
        PanelBase<PauseView>.Instance.SetCamera();
        PanelBase<PauseView>.Instance.Init();

        #region 创建关卡数据
        //创建氮气
        for (int i = 0; i < 3; i++)
        {
            PanelBase<GameInfoView>.Instance.txtNos[i].text = "X" + PlayerManager.Instance.Nos;
        }
        //整体
        PanelBase<GameInfoView>.Instance.Show(1, cars.Count, MapManager.Instance.currentMap.lap);

        #endregion

        #region 开始游戏（构造玩家）

        InputSystem.Instance.carController = this.playerCarControll;
        RCC_Camera.Instance.playerCar = playerCarControll.transform;
        RCC_Camera.Instance.GetPlayerCar();
        RCC_Camera.Instance.enabled = false;
        RCC_Camera.Instance.InitCameraType(SetManager.Instance.CameraType);

        #endregion
        // The fuel bar shows fullTime over capacity, read through GameMgr's controller.
        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount=GameMgr.Instance.gameControll.fullTime/playerCarControll.initialFuel;
        PanelBase<GameView>.Instance.InitInGameScene();
      
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Enables and starts every car, the player's included, then turns the player's AI driver off
    /// again, so the player drives while the AI component stays in cars and activeCars for ranking.
    /// </summary>
    public virtual void GameRacing()
    {
        #region 资源构造完成设置开始
        RCC_Camera.Instance.cam.enabled = true;
        // 遍历汽车
        for (int i = 0; i < cars.Count; i++)
        {
            cars[i].enabled = true;
            cars[i].carController.enabled = true;
            cars[i].starttime = true;
            cars[i].carController.Run(true);
        }
        playerAICarControll.enabled = false;
        playerCarControll.rigid.isKinematic = false;
        #endregion

        PanelBase<GameInfoView>.Instance.Show();
        PanelBase<GameView>.Instance.ShowPanel();
        PanelBase<GameInfoView>.Instance.txtRank.text = playerAICarControll.rank.ToString();
        RCC_Camera.Instance.enabled = true;
      
    }
    /// <summary>
    /// Runs once: freezes the clock, makes a final ranking pass, scores stars for the player's
    /// rank, hands the car to its AI to drive on past the line, hides the race UI, builds the
    /// results and starts the results panel.
    /// </summary>
    public virtual void GameOver()
    {
        if (over)
            return;

        start = false;
        float oldTime = MapManager.Instance.currentMap.BestTime;
        // hasBestTime is true whenever the map already has a nonzero BestTime; alltime - oldTime is
        // passed along with it.
        bool hasBestTime = !(oldTime == 0);
        #region 计时
        alltime = (minute * 60);
        alltime += second;
        alltime += (millisecond);
        #endregion
        #region 计算自身排名

        // Final ranking pass so CalculateStar and Settlement see current ranks; when reached from
        // a lap change, lapTemp already equals the player's lap, so this nested pass does not call
        // GameOver again.
        CalcuCarsDisAndRank();
        CalculateStar(playerAICarControll.rank);
        #endregion
        #region
        // The player's car switches to AI driving and heads for its next rank waypoint.
        playerCarControll.AIController = true;

        playerAICarControll.enabled = true;

        if (playerCarControll.skidSound)
            playerCarControll.skidSound.Stop();

        playerAICarControll.nextWaypoint = playerAICarControll.nextRankWaypoint;
        #endregion
        #region 关闭界面

        PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
        PanelBase<GameView>.Instance.Hide();
        InputSystem.Instance.enabled = false;
        #endregion
        #region 控制加载
        GamePlay.Instance.enabled = false;

        #endregion
        #region 数据初始化
        OverArgs oa =this.Settlement();
        oa.SetInfo(hasBestTime,oldTime,alltime-oldTime,MapManager.Instance.currentMap.first_price, MapManager.Instance.currentMap.record);
       
        // The reward is read at index star - 1, so award needs an entry for each possible star
        // count; zero stars gives no reward and no unlock.
        if (oa.star > 0)
        {
            //结算之后才能增长奖励
            oa.passAward = MapManager.Instance.currentMap.award[oa.star - 1];
            //解锁
            MapManager.Instance.UnLockedNextEpisodeOrNextMap();
        }

        // GameControll is not a MonoBehaviour, so the coroutine is run on the OverView panel.
        PanelBase<OverView>.Instance.StartCoroutine(ShowOverPanel(oa));
        #endregion
        over = true;
    }
    /// <summary>
    /// Named like a Unity callback, but the class is a plain object, so it runs only when called;
    /// once over is set it stops ranking and wrong-way checks.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (!over)
        {
            CalcuCarsDisAndRank();
            CheckDir();
        }

      

    }
    /// <summary>
    /// 补充氮气
    /// </summary>
    /// <param name="fuel"></param>
    public void AddFull(int fuel)
    {
        fullTime += fuel;

        if (fullTime > playerCarControll.initialFuel)
        {
            fullTime = playerCarControll.initialFuel;
        }

        PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;

        BtnNOSFULL_Set();

    }
    /// <summary>
    /// 遍历计算其他AIcar与玩家车的距离
    /// </summary>
    public void CalcuCarsDisAndRank()
    {
        #region 遍历所有车，便于计算发完成后自己距阶段目的地的距离
        for (var i = 0; i < activeCars.Count; i++)
        {
            activeCars[i].CalculateForwardDis();
        }
        #endregion
        #region  根据计算的距离遍历平局计算所有车的排名
        for (int i = 0; i < activeCars.Count; i++)
        {
            activeCars[i].CalculateRankForward(activeCars);
        }
        UpdateRankAndLapView();
        #endregion
    }
    /// <summary>
    /// Compares the player's rank and lap with those from the last pass, plays a voice and updates
    /// the HUD on a rank change, records a LapdateArgs on a lap change, ends the race after the
    /// map's lap count and spawns lap and finish props as the player nears showEndPos.
    /// </summary>
    void UpdateRankAndLapView()
    {

        #region 排名
        if (rankTemp != playerAICarControll.rank)
        {
            // A rank voice is considered at most every 3 seconds and plays 7 times in 10, since
            // Random.Range(0, 10) returns 0 to 9 and only 3 to 9 pass; rankTemp and the HUD update
            // either way.
            if ((Time.time - lastPlayAudioTime) > 3)
            {
                lastPlayAudioTime = Time.time;
                if (Random.Range(0, 10)>2)
                {
                    if (playerAICarControll.rank < rankTemp)
                    {
                        SoundManager.Instance.PlayAudioUninterrupted(rank_UpMusicName[Random.Range(0, rank_UpMusicName.Length)], true);
                    }
                    else
                    {
                        SoundManager.Instance.PlayAudioUninterrupted(rank_DownMusicName[Random.Range(0, rank_DownMusicName.Length)], true);
                    }
                }
             
            }
            rankTemp = playerAICarControll.rank;
            PanelBase<GameInfoView>.Instance.txtRank.text = rankTemp.ToString();
            PanelBase<GameInfoView>.Instance.ShowRankChange(rankTemp);
        }
        #endregion
        #region 加圈点击
        if (lapTemp != playerAICarControll.lap)    //进入下一圈
        {
            // The args are built before lapTemp changes and number the finished lap lapTemp + 1,
            // e.g. leaving counter 0 records lap 1.
            LapdateArgs la = new LapdateArgs(lapTemp + 1, time, useNosNum, collisionNum);
            lapTemp = playerAICarControll.lap;
            // If the lap counter went to 0, lapTemp follows but no lap is recorded and the
            // counters are kept.
            if (lapTemp == 0)
                return;
            collisionNum = 0;
            useNosNum = 0;
            time = 0;
            lapdates.Add(la);
            // The lap counter is 0-based, so the HUD shows it plus one.
            PanelBase<GameInfoView>.Instance.txtLap.text = (lapTemp + 1).ToString();
            // On a 3-lap map, counter values 1 and 2 record laps, and reaching 3 records the third
            // and ends the race.
            if (lapTemp >= MapManager.Instance.currentMap.lap)      //游戏结束
            {
                GameOver();
            }
        }
        #endregion

        #region 终点线Prefabs

        // Each prop spawns once when the player's next rank waypoint is showEndPos: the fire and
        // FINISH prop on one-lap maps; on longer maps LAP2, then LAP3 on three-lap maps, then
        // FINISH, chosen by the player's current lap counter.
        if (MapManager.Instance.currentMap.lap == 1)
        {
            //火堆
            if (!fireactive)
            {
                if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                {
                    fireactive = true;
                    GamePlay.Instance.currentLevel.fireStartPos.SetActive(true);
                }
            }
           
            if (!createdFinish)
            {
                if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                {
                  
                    GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                    createdFinish = true;
                }
            }
           
        
        }
        else if (MapManager.Instance.currentMap.lap == 2)
        {
            if (playerAICarControll.lap == 0)
            {
                //第二圈
                if (!createdLap2)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP2);

                        createdLap2 = true;
                    }
                }
            }
            else if (playerAICarControll.lap == 1)
            {
                //最后一圈
                if (!createdFinish)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                        createdFinish = true;
                    }
                }
            }
        }
        else if (MapManager.Instance.currentMap.lap == 3)
        {
            if (playerAICarControll.lap == 0)
            {
                //第二圈
                if (!createdLap2)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP2);

                        createdLap2 = true;
                    }
                }
            }
            else if (playerAICarControll.lap == 1)
            {
                //第三圈
                if (!createdLap3)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsLAP3);

                        createdLap3 = true;
                    }
                }
            }
            else if (playerAICarControll.lap == 2)
            {
                //最后一圈
                if (!createdFinish)
                {
                    if (playerAICarControll.nextRankWaypoint == GamePlay.Instance.currentLevel.showEndPos)
                    {
                        GamePlay.Instance.CreateObjInGO(GamePlay.Instance.prefabsFINISH);
                        createdFinish = true;
                    }
                }
            }
        }

        #endregion
    }

    #region 结算逻辑
    /// <summary>
    /// Builds one OverRankInfoArgs per car, taking the player's time from alltime and each
    /// opponent's from its own, and places each at index rank - 1, so ranks must be exactly 1 to
    /// cars.Count without duplicates or a slot stays empty.
    /// </summary>
    public virtual OverArgs Settlement()
    {

        //绑定信息到面板
        List<OverRankInfoArgs> ranks = new List<OverRankInfoArgs>();


        OverRankInfoArgs[] rankarray = new OverRankInfoArgs[cars.Count];
        //链接字符
        StringBuilder sb = new StringBuilder();

        for (int i = 0; i < cars.Count; i++)
        {
            OverRankInfoArgs rankInfo;
            if (cars[i] != playerAICarControll)
            {
                rankInfo = new OverRankInfoArgs(cars[i].rank, cars[i].racername, cars[i].cl, cars[i].carname, cars[i].alltime, cars[i].isPlayer, cars[i].lap);
            }
            else
            {
                rankInfo = new OverRankInfoArgs(cars[i].rank, cars[i].racername, cars[i].cl, cars[i].carname, alltime, cars[i].isPlayer, cars[i].lap);
            }
          
            ranks.Add(rankInfo);
            sb.Append((rankInfo.rank) + "_");
        }
        for (int i = 0; i < ranks.Count; i++)
        {
            rankarray[ranks[i].rank - 1] = ranks[i];
        }

        #region 核对时间
        // Finds the player's place in the sorted array, 0 if no entry is marked as the player.
        int curPlayerIndex = 0;
        for (int i = 0; i < rankarray.Length; i++)
        {
            if(rankarray[i].isPlayer)
            {
                curPlayerIndex = i;
                break;
            }
        }
        if (curPlayerIndex < rankarray.Length)
        {
            // Each car behind the player gets 0.6 seconds times its index added to its time, e.g.
            // with the player at index 2, the cars at indices 3 and 4 gain 1.8 and 2.4 seconds.
            for (int i = curPlayerIndex+1; i < rankarray.Length; i++)
            {
                rankarray[i].timer += (i*0.6f);
                rankarray[i].SetTime();
            }
        }

        #endregion

        // The results carry the sorted ranks, the player's lap records, the stars from
        // CalculateStar, map and episode info, the player's rank and the reward multiplier.
        return new OverArgs(rankarray, lapdates.ToArray(), star,
            MapManager.Instance.currentMap.Id,
            MapManager.Instance.currentMap.isexam,
            MapManager.Instance.Episodes[MapManager.Instance.GetCurrentMapInEpisode()].episode_name,
            playerAICarControll.rank,GameContext.gameContext.gameConfig.rewadMultiple);
    }
    /// <summary>
    /// Shows the win or lose banner with a small drag on the car, waits 1.2 seconds, switches the
    /// camera automatically and then swaps the banner for the Next button.
    /// </summary>
    IEnumerator ShowOverPanel(OverArgs oa)
    {
        //显示Over ;
        PanelBase<OverView>.Instance.overargs = oa;

        playerCarControll.rigid.drag = 0.05f;
        PanelBase<OverView>.Instance.ShowSuccess(oa.winorlose);
        yield return new WaitForSeconds(1.2f);
        //自动切换
        RCC_Camera.Instance.AutoChange();

        PanelBase<OverView>.Instance.imgWinOrLose.gameObject.SetActive(false);
        PanelBase<OverView>.Instance.btnNext.gameObject.SetActive(true);
    }
    /// <summary>
    /// 规定排名的范围
    /// </summary>
    /// <param name="rank"></param>
    protected virtual void CalculateStar(int rank)
    {
    }
    /// <summary>
    /// 当前关卡通过
    /// </summary>
    protected void PassCurrentMap()
    {
        if (MapManager.Instance.currentMap.isexam)
        {
            if (!MapManager.Instance.Episodes[MapManager.Instance.Episodes.Length - 1].maps.Contains(MapManager.Instance.currentMap))
            {
                MapManager.Instance.UnLockedEpisode(MapManager.Instance.currentMap.episodeid);
            }   
        }
        else
        {
            MapManager.Instance.currentMap.BestTime = alltime;
        }
    }


    #endregion
    /// <summary>
    /// Advances the race clock by the frame time, carrying each full second out of millisecond into
    /// second and each 60 seconds into minute; the second and minute labels update only on a carry.
    /// </summary>
    public virtual void CalculateAndUpdateTime()
    {
        millisecond += Time.deltaTime;
        if (millisecond >= 1)
        {
            millisecond--;
            second++;
            if (second >= 60)
            {
                minute++;
                second = 0;
                PanelBase<GameInfoView>.Instance.txtMinute.text = minute.ToString(mm) + m;
            }
            PanelBase<GameInfoView>.Instance.txtSecond.text = second.ToString(mm) + m;
        }
        txtUpdateTimer += Time.deltaTime;
        if (txtUpdateTimer > 0.1f)
        {
            // Hundredths come from scaling the fraction, e.g. 0.437 becomes 43.7 and shows as 44;
            // the speed readout is CurrentSpeed times 1.5, padded to three digits.
            PanelBase<GameInfoView>.Instance.txtMilliSecond.text = (millisecond * 100).ToString(mm);
            txtUpdateTimer = 0;
            PanelBase<GameInfoView>.Instance.txtCurrentSpeed.text = (playerCarControll.CurrentSpeed*1.5f).ToString(mmm);
        }
        
    }
    
    /// <summary>
    /// Boost update for each call. With a boost active it drains fullTime (small) or nosTime (big),
    /// shakes the third-person camera and widens the FOV, and once both flags are off it restores
    /// the stats stored by InitPlayer and turns the effects off. With no boost it eases the FOV
    /// back to 60 and refills fullTime at 3 per second while drifting.
    /// </summary>
    public void PlayerUseFull()
    {
        if (useFull)
        {
            if (usingFullTime)
            {
                #region 震动
                // The shake needs the rear-left wheel grounded, speed above 100 and the TPS
                // camera; its angle is up to ±0.3 degrees per decliningrate, faded in by shakeFade and
                // scaled by speed over maxspeed, e.g. a big boost at full speed with shakeFade at 1 tilts
                // up to 0.6 degrees.
                if (playerCarControll.RearLeftWheelCollider.isGround)
                {
                    if (playerCarControll.CurrentSpeed > 100)
                    {
                        if (RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.TPS)
                        {
                            shakeFade += Time.deltaTime * 2;
                            shakeFade = Mathf.Clamp01(shakeFade);
                            shakeEuler.x = Random.Range(-0.3f * decliningrate, 0.3f * decliningrate) * shakeFade;
                            RCC_Camera.Instance.cam.transform.localEulerAngles = shakeEuler * playerCarControll.CurrentSpeed / playerCarControll.maxspeed;

                        }
                    }

                }
                #endregion
                RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, cameraMaxFov, Time.deltaTime * 5f);
                useFullTime += Time.deltaTime;
                // With decliningrate 1, the 5 fuel a small boost needs lasts about 5 seconds.
                fullTime -= Time.deltaTime * decliningrate;
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;
                // Running dry only clears usingFullTime; the shared reset below ends the boost.
                if (fullTime <= 0)
                {
                    usingFullTime = false;
                    BtnNOSFULL_Set();
                }
            }
            else if (usingNosTime)
            {
                #region 震动
                if (playerCarControll.RearLeftWheelCollider.isGround)
                {
                    if (playerCarControll.CurrentSpeed > 100)
                    {
                        if (RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.TPS)
                        {
                            shakeFade += Time.deltaTime * 2;
                            shakeFade = Mathf.Clamp01(shakeFade);
                            shakeEuler.x = Random.Range(-0.3f * decliningrate, 0.3f * decliningrate) * shakeFade;
                            RCC_Camera.Instance.cam.transform.localEulerAngles = shakeEuler * playerCarControll.CurrentSpeed / playerCarControll.maxspeed;

                        }
                    }

                }
                #endregion
                useFullTime += Time.deltaTime;
                nosTime -= Time.deltaTime;
                // nosTime starts at 8, so the three time bars show the fraction left.
                float nosFraction = nosTime / 8f;
                for (int i = 0; i < 3; i++)
                {
                    PanelBase<GameInfoView>.Instance.imgNostime[i].fillAmount = nosFraction;
                }
                RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, cameraMaxFov, Time.deltaTime * 5f);
                if (nosTime <= 0)
                {
                    usingNosTime = false;
                    // When the big boost ends, the bars refill only if nitro items remain and stay
                    // empty otherwise.
                    if (PlayerManager.Instance.Nos > 0)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            PanelBase<GameInfoView>.Instance.imgNostime[i].fillAmount = 1;
                        }
                    }
                }
            }
            // Shared exit for both boosts: resetting to the initial values undoes the +20 speed,
            // +1000 RPM and +3000 torque the boost added.
            if (!usingNosTime && !usingFullTime)
            {
              
                shakeFade = 0;
                useFull = false;
                radialBlur.enabled = false;
                decliningrate = 0;
                playerCarControll.maxspeed = playerCarControll.initialMaxSpeed;
                playerCarControll.engineTorque = playerCarControll.initialEngineTorque;
                playerCarControll.maxEngineRPM = playerCarControll.initialMaxEngingeRPM;
                RCC_Camera.Instance.speedf = 150;
                playerCarControll.Flame1.SetActive(false);
                playerCarControll.Flame2.SetActive(false);
                useFullTime = 0;
                playerCarControll.NOSSound.Stop();
            }
        }
        else
        {
            RCC_Camera.Instance.maximumFOV = Mathf.Lerp(RCC_Camera.Instance.maximumFOV, 60f, Time.deltaTime * 5f);

            // Drifting refills fuel at 3 per second while below capacity and shows the color
            // animation again once fuel passes 1.
            if (playerCarControll.driftingNow && fullTime < playerCarControll.initialFuel)
            {
                fullTime += Time.deltaTime * 3;
                PanelBase<GameInfoView>.Instance.imgFuel.fillAmount = fullTime / playerCarControll.initialFuel;
                BtnNOSFULL_Set();
                if (!imgfullGLactive && fullTime > 1)
                {
                    imgfullGLactive = true;
                    PanelBase<GameView>.Instance.ShowOrHideColorAAni(true);
                }
            }
        }
    }
    /// <summary>
    /// 引导场景使用,重新构造方法
    /// </summary>
    public virtual void UseFullInGuide()
    {
    }
    /// <summary>
    /// 使用小氮气
    /// </summary>
    public void UseNosInGame()
    {
        if (fullTime < 5)
        {
            return;
        }
        if (imgfullGLactive)
        {
            imgfullGLactive = false;
            PanelBase<GameView>.Instance.ShowOrHideColorAAni(false);
        }
        if (decliningrate == 0)
        {
            #region 声效

            // The voice plays 7 times in 10, while the smallnos sound always plays.
            if ((Random.Range(0, 10) > 2))
            {
                SoundManager.Instance.PlayAudioUninterrupted(small_NosMusicName[Random.Range(0, small_NosMusicName.Length)], true);
            }
           
            #endregion
            useFull = true;
            usingFullTime = true;
            if (SetManager.Instance.Blur)
            {
                if (!radialBlur.enabled)
                {
                    radialBlur.enabled = true;
                }
            }
            playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
            playerCarControll.NOSSound.Play();
            playerCarControll.Flame1.SetActive(true);
            // Adds fixed amounts to the current stats; PlayerUseFull later resets to the initial
            // values instead of subtracting them.
            decliningrate = 1;
            playerCarControll.maxspeed += 20;
            playerCarControll.maxEngineRPM += 1000;
            playerCarControll.engineTorque += 3000f;
            cameraMaxFov = 75;
            RCC_Camera.Instance.speedf = 100;
            SoundManager.Instance.PlayAudio("smallnos");
        }
    }
    /// <summary>
    /// 使用大的NOS氮气
    /// </summary>
    public void UseFullInGame()
    {
        if (PlayerManager.Instance.Nos <= 0)
        {
            PanelBase<PauseView>.Instance.ShowGetNos();
        }
        else
        {
            if (!useFull)
            {

                #region 声效
               if (Random.Range(0, 10)>2)
                {
                    SoundManager.Instance.PlayAudioUninterrupted(big_NosMusicName[Random.Range(0, big_NosMusicName.Length)], true);
                }

                #endregion
                useFull = true;
                usingNosTime = true;
                if (SetManager.Instance.Blur)
                {
                    if (!radialBlur.enabled)
                    {
                        radialBlur.enabled = true;
                    }
                }

                playerCarControll.NOSSound.volume = SetManager.Instance.SoundVolume;
                playerCarControll.NOSSound.Play();
                PlayerManager.Instance.GetNos(1);
                useNosNum++;
                nosTime = 8f;
                decliningrate = 2;
                playerCarControll.Flame2.SetActive(true);
                for (int i = 0; i < 3; i++)
                {
                    PanelBase<GameInfoView>.Instance.txtNos[i].text = "X" + PlayerManager.Instance.Nos;
                }

                playerCarControll.maxspeed += 20;
                playerCarControll.maxEngineRPM += 1000;
                playerCarControll.engineTorque += 3000f;
                playerCarControll.Flame2.SetActive(true);
                cameraMaxFov = 90;
                RCC_Camera.Instance.speedf = 100;
                SoundManager.Instance.PlayAudio( "bignos");
            }
        }
    }

    /// <summary>
    /// Facing more than 130 degrees from currentDir for 2 seconds shows the wrong-way warning, and
    /// still facing wrong 2 seconds later resets the car with ResetPos, about 4 seconds in all;
    /// turning back within either span clears both timers and hides the warning.
    /// </summary>
    public void CheckDir()
    {
        if (Vector3.Angle(playerAICarControll.currentDir, playerAICarControll.transform.forward) > 130)
        {
            checkDirTime += Time.deltaTime;
        }
        else
        {
            checkDirTime = 0;
            nixingTimer = 0;
            if (nixing)
            {
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
            nixing = false;
        }

        if (checkDirTime >= 2 && (!nixing))
        {
            nixing = true;
            PanelBase<GameInfoView>.Instance.ShowNiXing();
            checkDirTime = 0;
        }

        if (nixing)
        {
            nixingTimer += Time.deltaTime;
            if (nixingTimer > 2)
            {
                playerAICarControll.ResetPos();
                nixing = false;
                nixingTimer = 0;
                checkDirTime = 0;
                PanelBase<GameInfoView>.Instance.HideNiXing();
            }
        }
    }
    /// <summary>
    /// Every 8 seconds of calls, each opponent at rank 6, 2 or 1 gets one roll against its
    /// probability to call UseFull; other ranks and the player never boost here.
    /// </summary>
    public void AiNos()
    {
        aiNosTimer += Time.deltaTime;
        if (aiNosTimer > 8)
        {
            aiNosTimer = 0;
            for (int i = 0; i < activeCars.Count; i++)
            {
                if (activeCars[i] != playerAICarControll)
                {
                    if (activeCars[i].rank == 6)
                    {
                        if (Random.Range(0, 100) < probability0)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                    else if (activeCars[i].rank == 2)
                    {
                        if (Random.Range(0, 100) < probability1)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                    else if (activeCars[i].rank == 1)
                    {
                        if (Random.Range(0, 100) < probability2)
                        {
                            activeCars[i].UseFull();
                        }
                    }
                }

            }
        }
    }
   
    /// <summary>
    /// Shows the small-boost button above 5 fuel and the big-boost button otherwise, following the
    /// minimum of 5 that UseNosInGame requires.
    /// </summary>
    void BtnNOSFULL_Set()
    {

        if (fullTime > 5)
        {
            PanelBase<GameView>.Instance.ActiveBtnNos();
        }
        else
        {
            PanelBase<GameView>.Instance.ActiveBtnFull();
        }
    }
}
