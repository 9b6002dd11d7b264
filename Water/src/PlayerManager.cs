/*
 * Wraps a single Player record and serves as the game-wide access point for coins, tickets, nitro,
 * counters and achievement flags. Spending methods check the balance first. When the balance is
 * too small they return false and change nothing. When it is enough they also add to the matching
 * lifetime total (Usednos or Useddia), while AddCoins adds to Getcoins. Every write goes through
 * Player's setters, which store the value in PreviewLabs PlayerPrefs. Star is not stored; it is
 * summed live from MapManager, so MapManager must exist before Star is read.
 */
using UnityEngine;

public class PlayerManager
{
    /// <summary>
    /// Set by the constructor, so it always refers to the most recently built PlayerManager.
    /// </summary>
    public static PlayerManager Instance;
    private Player player;
   
    public PlayerManager()
    {
        Instance = this;
        player = new Player();
        // Each construction counts as one game start, and the new count is saved through
        // Player.Startnum.
        StartNum++;
    }

    /// <summary>
    /// 增加氮气
    /// </summary>
    /// <param name="amount"></param>
    public void AddNos(int amount)
    {
        // amount is added exactly as given, with no range check.
        player.Nos += amount;
    }

    /// <summary>
    /// 使用氮气
    /// </summary>
    /// <param name="amount"></param>
    /// <returns></returns>
    public bool GetNos(int amount)
    {
        // Example: with Nos 5, GetNos(3) leaves 2 and adds 3 to Usednos. GetNos(6) returns false
        // and changes nothing.
        if (amount <= player.Nos)
        {
            player.Nos -= amount;
            player.Usednos += amount;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 增加金币
    /// </summary>
    /// <param name="amount"></param>
    public void AddCoins(int amount)
    {
        player.Coins += amount;
        // Getcoins is the running total of coins ever earned. GetCoins does not reduce it.
        player.Getcoins += amount;
    }

    /// <summary>
    /// 花费金币
    /// </summary>
    /// <param name="amount"></param>
    /// <returns></returns>
    public bool GetCoins(int amount)
    {
        if (amount <= player.Coins)
        {
            player.Coins -= amount;
            return true;
        }
        return false;
    }


    public int Coins
    {
        get { return player.Coins;}
       
    }

    public int Tickets
    {
        get { return player.Tickets; }
    }
    public int Nos
    {
        get { return player.Nos; }
    }

    public int UsedNos
    {
        get { return player.Usednos; }
    }

    public int Getcoins
    {
        get { return player.Getcoins; }
    }

    public int UsedDia
    {
        get { return player.Useddia; }
    }

    public void AddTickets(int amount)
    {
        // Adding tickets leaves the Useddia total unchanged.
        player.Tickets += amount;
    }
    public bool GetTickets(int amount)
    {
        if (amount <= player.Tickets)
        {
            player.Tickets -= amount;
            // Spent tickets are tallied in Useddia, which the UsedDia property exposes.
            player.Useddia += amount;
            return true;
        }
        return false;
    }

    /// <summary>
    /// 计算当前有多少星星
    /// </summary>
    public int Star
    {
        get
        {
            // Recomputed from every map's StarNum on each read.
            int star = 0;
            for (int i = 0; i < MapManager.Instance.mapList.Count; i++)
            {
                star += MapManager.Instance.mapList[i].StarNum;
            }

            return star;
        }
    }


    /// <summary>
    /// 检查是否购买过该商品
    /// </summary>
    /// <param name="goodid"></param>
    /// <returns></returns>
    public bool CheckForHave(int goodid)
    {
        return player.CheckForHave(goodid);
    }

    /// <summary>
    /// 当购买过商品后调用该商品记录
    /// </summary>
    /// <param name="goodid"></param>
    public void SetGoodHave(int goodid)
    {
        player.SetGoodHave(goodid);
    }

    /// <summary>
    /// 有无广告
    /// </summary>
    public bool RemoveAds
    {
        get { return player.RemoveAds; }
        set { player.RemoveAds = value; }
    }

    public bool GuideEd
    {
        get
        {
            return player.Guideed;
        }
        set { player.Guideed = value; }
    }

    public int PlayNum
    {
        get
        {
            return player.Playnum;
        }
        set { player.Playnum = value; }
    }
    public int StartNum
    {
        get
        {
            return player.Startnum;
        }
        set { player.Startnum = value; }
    }


    /// <summary>
    /// 成就:一局比赛获得三星与
    /// </summary>
    public bool First_three_star
    {
        get
        {
            return player.First_three_star;
        }
        set
        {
            player.First_three_star = value;
            
        }
    }
    /// <summary>
    /// 成就:解锁C级车
    /// </summary>
    public bool First_unlocked_level_c
    {
        get
        {
            return player.First_unlocked_level_c;
        }
        set
        {
            player.First_unlocked_level_c = value;
        }
    }
    /// <summary>
    /// 成就:累积使用nos
    /// </summary>
    public bool First_used_nos
    {
        get
        {
            return player.First_used_nos;
        }
        set
        {
            player.First_used_nos = value;
        }
    }
}
