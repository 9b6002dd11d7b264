/*
 * One map: the fixed values of its MapData record and the player's saved state for it. Lock, stars
 * and best time are read from PreviewLabs PlayerPrefs under a prefix plus the map id, and each
 * setter writes its value back. Id is the map's index in MapManager.mapList.
 */
public class Map
{
    private const string MAP_LOCKED = "MAP_LOCKED";
    private const string MAP_STAR = "MAP_STAR";
    private const string MAP_BESTTIME = "MAP_BESTTIME";

    private int id;
    private bool locked;
    private int starNum;
    private float bestTime;

    public int episodeid;
    public bool isexam;
    public int level_name;
    public int des;
    /// <summary>
    /// Coins paid for one, two and three stars.
    /// </summary>
    public int[] award;
    public int sceneId;
    public int mode;
    public float passtimer;
    public int lap;
    public int first_price;
    public int record;
    public AiCardData[] aiCars;

    public Map(int id)
    {
        this.id = id;
        MapData data = GameDataGet.Instance.maps[id];
        episodeid = data.episodeid;
        isexam = data.isexam;
        level_name = data.level_name;
        des = data.desc;
        award = data.price;
        sceneId = data.sceneid;
        mode = data.mode;
        passtimer = data.passtimer;
        lap = data.lap;
        first_price = data.first_price;
        record = data.record;
        aiCars = new AiCardData[data.aiids.Length];
        for (int i = 0; i < aiCars.Length; i++)
        {
            aiCars[i] = GameDataGet.Instance.aiCars[data.aiids[i]];
        }
        // A map with no saved value starts locked, unplayed.
        locked = PreviewLabs.PlayerPrefs.GetBool(MAP_LOCKED + id, true);
        starNum = PreviewLabs.PlayerPrefs.GetInt(MAP_STAR + id, 0);
        bestTime = PreviewLabs.PlayerPrefs.GetFloat(MAP_BESTTIME + id, 0);
    }

    public int Id
    {
        get { return id; }
    }

    public bool Locked
    {
        get { return locked; }
        set
        {
            locked = value;
            PreviewLabs.PlayerPrefs.SetBool(MAP_LOCKED + id, value);
        }
    }

    public int StarNum
    {
        get { return starNum; }
        set
        {
            starNum = value;
            PreviewLabs.PlayerPrefs.SetInt(MAP_STAR + id, value);
        }
    }

    public float BestTime
    {
        get { return bestTime; }
        set
        {
            bestTime = value;
            PreviewLabs.PlayerPrefs.SetFloat(MAP_BESTTIME + id, value);
        }
    }
}
