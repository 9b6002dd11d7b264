/*
 * Runs a race scene. In Start, after every Awake of the scene (Level collects its spawn points in
 * Awake), it gives GameMgr the controller for this scene and the current map's mode, sets the race
 * up in order (GameStart, InitPlayer, LoadMaps) and starts it. Each frame it then drives the race
 * clock and boosts, the ranking and the minimap, until GameOver disables it. CreateObjInGO puts the
 * lap and finish signs on the start line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GamePlay : MonoBehaviour
{
    public static GamePlay Instance;
    public Level currentLevel;
    public RankWaypointsContainer rankWay;
    public AIWaypointsContainer[] points;
    public Cubemap cm;
    public GameObject prefabsGo;
    public GameObject prefabsLAP2;
    public GameObject prefabsLAP3;
    public GameObject prefabsFINISH;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // A lost race pays nothing from an earlier win.
        GameContext.gameContext.allRecond = 0;
        if (GameMgr.Instance == null)
        {
            new GameMgr();
        }
        Map map = MapManager.Instance.currentMap;
        GameMode mode = map.isexam ? GameMode.Exam : (GameMode)map.mode;
        GameControll gameControll = GameControll.CreateControl(SceneManager.GetActiveScene().name == "Guide", mode);
        GameMgr.Instance.gameControll = gameControll;
        gameControll.GameStart(points, currentLevel.aiSpawnPoint);
        gameControll.InitPlayer();
        gameControll.LoadMaps();
        GameMgr.Instance.GameStart();
    }

    void Update()
    {
        GameMgr.Instance.GameUpdate();
    }

    void LateUpdate()
    {
        GameMgr.Instance.gameControll.LateUpdate();
        MiniMap.Instance.MyFixedUpdate();
    }

    /// <summary>
    /// Replaces the sign on the start line with a copy of prefab and shows it.
    /// </summary>
    public void CreateObjInGO(GameObject prefab)
    {
        Destroy(currentLevel.currentLAP);
        GameObject sign = Instantiate(prefab, currentLevel.Go.transform);
        sign.transform.localPosition = Vector3.zero;
        sign.transform.localScale = Vector3.one * 3;
        sign.transform.localEulerAngles = Vector3.zero;
        currentLevel.currentLAP = sign;
        currentLevel.Go.SetActive(true);
    }
}
