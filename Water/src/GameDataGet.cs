/*
 * The game's data tables, read from Resources/GameData.json when the manager is built: the
 * player's starting balances, every car's rank, price and upgrade rows, the episodes, the maps,
 * the AI cars and the shop's goods. Building it sets the static Instance, which every manager
 * built after it reads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameDataGet
{
    public static GameDataGet Instance;
    public PlayerInfo player;
    public CarData[] cars;
    public EpisodeData[] episodes;
    public MapData[] maps;
    public AiCardData[] aiCars;
    public GoodInfo[] goods;

    public GameDataGet()
    {
        Instance = this;
        JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("GameData").text, this);
    }

    public int EpisodeCount
    {
        get { return episodes.Length; }
    }

    public int MapCount
    {
        get { return maps.Length; }
    }

    public int GoodNum
    {
        get { return goods.Length; }
    }

    public EpisodeData GetEpisodeData(int id)
    {
        return episodes[id];
    }

    public PlayerInfo GetPlayerInfo()
    {
        return player;
    }

    /// <summary>
    /// One row per upgrade level, so a car has Count - 1 levels above its base.
    /// </summary>
    public List<CarInfo> GetCarInfos(int id)
    {
        return cars[id].infos;
    }

    public CarLevel GetCarInfoRate(int id)
    {
        return cars[id].rate;
    }

    public CarPrice GetCarInfoCoinOrDiaAndPrice(int id)
    {
        return cars[id].price;
    }

    public CarUpData GetCarInfoSpeed(int id, int level)
    {
        return GetCarInfo(id, level).speed;
    }

    public CarUpData GetCarInfoBrake(int id, int level)
    {
        return GetCarInfo(id, level).brake;
    }

    public CarUpData GetCarInfoNos(int id, int level)
    {
        return GetCarInfo(id, level).nos;
    }

    public CarUpData GetCarInfoAcc(int id, int level)
    {
        return GetCarInfo(id, level).acc;
    }

    /// <summary>
    /// The garage reads the row one past the car's level even at the top level; that gives the
    /// top row again.
    /// </summary>
    private CarInfo GetCarInfo(int id, int level)
    {
        List<CarInfo> infos = cars[id].infos;
        return infos[Mathf.Min(level, infos.Count - 1)];
    }

    /// <summary>
    /// 车数据
    /// </summary>
    public class CarData
    {
        public CarLevel rate;
        public CarPrice price;
        public List<CarInfo> infos;
    }

    /// <summary>
    /// 每级的升级数据
    /// </summary>
    public class CarInfo
    {
        public CarUpData speed;
        public CarUpData brake;
        public CarUpData nos;
        public CarUpData acc;
    }
}
