/*
 * Plain data records with public fields and no behaviour. They cover upgrade steps, purchase
 * prices, opponent car stats, level and episode setup, shop pack contents and starting balances.
 * Code elsewhere fills and reads them. The records link only through fields: AiCardData holds a
 * CarLevel, and MapData and GoodInfo refer to cars and opponents by integer ids.
 */
using UnityEngine;


/// <summary>
/// 升级数据
/// </summary>
public class CarUpData
{
    public bool isCoins;
    public int price;
    /// <summary>
    /// One float per upgrade step; the code that reads it decides how it applies.
    /// </summary>
    public float theValue;
}

                        
/// <summary>
/// 价格数据
/// </summary>
public class CarPrice
{
    public bool isCoins;
    public int price;
}

/// <summary>
/// ai卡牌数据
/// </summary>
public class AiCardData
{
    public int id;       //编号
    public string carname;
    public CarLevel cl;
    public float maxspeed;
    public float acc;
}

/// <summary>
/// 关卡数据
/// </summary>
public class MapData
{
    public int episodeid;      //大关卡id
    public bool isexam;        //是否是考试关卡
    public int episode_name;  //大关名字索引
    public int level_name;    //小关名字索引
    public string scene_name; //场景名
    public int desc;          //小关描述
    public int mode;        //0-单圈   1-准备赛  2-正式赛
    public int sceneid;     //场景id
    public int levelindex;  //小关卡1-3
    public float passtimer; //通关时间
    public int lap;         //圈数
    public int first_price; //首次价格
    public int record;      //记录
    public int[] price;//3星价格
    public int advice_car; //推荐赛车
    public bool level_unlock_price_type; //关卡解锁价格类型
    public int level_unlock_price; //关卡解锁价格
    /// <summary>
    /// aicount is stored apart from aiids, and nothing here ties it to the array length.
    /// </summary>
    public int aicount;     //ai数量
    public int[] aiids;     //aiid
}

/// <summary>
/// 大关卡数据
/// </summary>
public class EpisodeData
{
    public int episode_name;   //大关名
    public bool exam_price_type;  //考试价格类型  0金币   1钻石
    public int exam_price;      //考试费用
    public int exam_sceneid;    //考试场景id
    public int exam_level_name; //考试关卡名
    public string exam_scene_name; //考试场景名
    public int[] exam_des;      //考试描述
    public int advice_car;      //推荐赛车
}

/// <summary>
/// 礼包信息
/// </summary>
public class GoodInfo
{
    public int id;
    public int good_type;//1 金币  2 钻石  3 赠送金币 钻石 赛车 没去除广告 4 去除广告
    public int page;    //0钻石 1金币 2礼包
    public string itemName;
    public string money;
    public string discount;
    public string cost;
    public int picid;
    public int price;
    public int coinsnum;
    public int diamondnum;
    public int[] carids;
    public int nosnum;
    public bool removeads;
    public bool rebuy; //是否可重复购买
    public int des;
}

/// <summary>
/// 用户数据
/// </summary>
public class PlayerInfo
{
    public int defaultcoins;
    public int defaultdiamond;
    public int defaultnos;
    public int defaultcoinsByAds;//广告金币价格
    public int defaultnosByAds; //广告nos价格
}
