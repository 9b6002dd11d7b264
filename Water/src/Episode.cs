/*
 * Holds one episode: its saved lock flag, its maps in id order, and exam details copied from
 * GameDataGet's episode data. MapManager fills maps and keeps currentMapIndexIn up to date.
 */
using System.Collections.Generic;

public class Episode
{
    private const string EPISODE_LOCKED = "EPISODE_LOCKED";
    private int id;
    /// <summary>
    /// 保存当前地图在该集中的index，用于在切换玩家选择的地图时使用
    /// </summary>
    public int currentMapIndexIn;
    private bool episodeLocked;

    public int episode_name;
    public bool exam_price_type;
    public int exam_price;
    public int exam_sceneid;
    public string exam_scene_name;
    public int exam_level_name;
    public int[] exam_des;
    public List<Map> maps = new List<Map>();

    public Episode(int id)
    {
        this.id = id;

        // An episode with no saved value starts locked.
        episodeLocked =  PreviewLabs.PlayerPrefs.GetBool(EPISODE_LOCKED+id,true);
        var ep = GameDataGet.Instance.GetEpisodeData(id);
        this.episode_name = ep.episode_name;
        this.exam_price_type = ep.exam_price_type;
        this.exam_price = ep.exam_price;
        this.exam_scene_name = ep.exam_scene_name;
        this.exam_level_name = ep.exam_level_name;
        this.exam_des = ep.exam_des;
        this.exam_sceneid = ep.exam_sceneid;

    }

    public bool EpisodeLocked
    {
        get
        {
            return episodeLocked;
        }
        set
        {
            episodeLocked = value;
            // Written back to storage on every set, without a flush.
            PreviewLabs.PlayerPrefs.SetBool(EPISODE_LOCKED+id, value);
        }
    }

    /// <summary>
    /// 用于在进行game中检查是否为考试,每一个关卡的集合表最后一项必须为该关卡
    /// </summary>
    public Map ExamMap
    {
        get
        {
            // Throws when the episode has no maps.
            return maps[maps.Count-1];
        }
    }
}
