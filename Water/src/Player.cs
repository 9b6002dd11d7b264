/*
 * Persistent record of the player. The constructor loads each field from PreviewLabs PlayerPrefs
 * under its own key. Coins, tickets and nitro fall back to GameDataGet's PlayerInfo defaults; the
 * other fields fall back to zero or false. Every setter updates the field and writes the same key
 * right away, so storage always matches memory, but nothing in this class calls Flush. Owned items
 * are not cached: CheckForHave and SetGoodHave read and write storage directly under STR_GOOD plus
 * the item id.
 */
using PreviewLabs;
public class Player
{
    /// <summary>
    /// Storage keys. Renaming one would leave progress saved under the old key unread.
    /// </summary>
    public const string STR_COINS= "STR_COINS";
    public const string STR_TICKETS= "STR_TICKETS";
    public const string STR_NOS= "STR_NOS";
    public const string STR_START="STR_START";
    public const string STR_GUIDE_ED = "STR_GUIDE_ED";
    public const string STR_REMOVE_ADS = "STR_REMOVE_ADS";
    public const string STR_PLAYNUM= "STR_PLAYNUM";
    public const string STR_GOOD= "STR_GOOD";
    public const string STR_USEDNOS= "STR_USEDNOS";
    public const string STR_GETCOINS= "STR_GETCOINS";
    public const string STR_USEDDIA= "STR_USEDDIA";

    public const string STR_FRIST_THREE= "STR_FRIST_THREE";
    public const string STR_FRIST_UNLOCKCAR_LEVEL_C= "STR_FRIST_UNLOCKCAR_LEVEL_C";
    public const string STR_FRIST_USEDNOSNUM = "STR_FRIST_USEDNOSNUM";
    private int coins;
    /// <summary>
    /// Backing value for Tickets, stored under STR_TICKETS.
    /// </summary>
    private int diamond;
    private int nos;
    private bool removeAds;
    private bool guideed;
    private int playnum;
    private int startnum;
    private int usednos;
    private int getcoins;
    private int useddia;


    private bool first_three_star;
    private bool first_unlocked_level_c;
    private bool first_used_nos;
    public Player()
    {
        PlayerInfo playerData = GameDataGet.Instance.GetPlayerInfo();
        // Defaults apply only while a key is absent, so a change to PlayerInfo affects only
        // players with no saved value.
        coins = PlayerPrefs.GetInt(STR_COINS, playerData.defaultcoins);
        diamond = PlayerPrefs.GetInt(STR_TICKETS, playerData.defaultdiamond);
        nos = PlayerPrefs.GetInt(STR_NOS, playerData.defaultnos);
        // These three are loaded through their setters, so each loaded value is written straight
        // back to the same key.
        Usednos = PlayerPrefs.GetInt(STR_USEDNOS, 0);
        Getcoins = PlayerPrefs.GetInt(STR_GETCOINS, 0);
        Useddia = PlayerPrefs.GetInt(STR_USEDDIA, 0);
        playnum =  PlayerPrefs.GetInt(STR_PLAYNUM, 0);
        startnum = PlayerPrefs.GetInt(STR_START, 0);
        guideed = PlayerPrefs.GetBool(STR_GUIDE_ED, false);
        removeAds = PlayerPrefs.GetBool(STR_REMOVE_ADS, false);

        first_three_star = PlayerPrefs.GetBool(STR_FRIST_THREE, false);
        first_unlocked_level_c = PlayerPrefs.GetBool(STR_FRIST_UNLOCKCAR_LEVEL_C, false);
        first_used_nos = PlayerPrefs.GetBool(STR_FRIST_USEDNOSNUM, false);
    }

    public int Tickets
    {
        get
        {
            return diamond;
        }
        set
        {
            diamond = value;
            PlayerPrefs.SetInt(STR_TICKETS, diamond);
        }
    }
    public int Nos
    {
        get
        {
            return nos;
        }
        set
        {
            nos = value;
            PlayerPrefs.SetInt(STR_NOS, value);
        }
    }
    public int Coins
    {
        get
        {
            return coins;
        }
        set
        {
            coins=value;
            PlayerPrefs.SetInt(STR_COINS, value);
        }
    }
    public bool RemoveAds
    {
        get
        {
            return removeAds;
        }
        set
        {
            removeAds=value;
            PlayerPrefs.SetBool(STR_REMOVE_ADS,value);
        }
    }

    public bool Guideed
    {
        get
        {
            return guideed;
        }
        set
        {
            guideed=value;
            PlayerPrefs.SetBool(STR_GUIDE_ED, value);
        }
    }

    public int Playnum
    {
        get
        {
            return playnum;
        }
        set
        {
            playnum=value;
            PlayerPrefs.SetInt(STR_PLAYNUM, value);
        }
    }
    public int Startnum
    {
        get
        {
            return startnum;
        }
        set
        {
            startnum=value;
            PlayerPrefs.SetInt(STR_START, value);
        }
    }

    public int Usednos
    {
        get
        {
            return usednos;
        }
        set
        {
            usednos=value;
            PlayerPrefs.SetInt(STR_USEDNOS, value);
        }
    }
    public int Getcoins
    {
        get
        {
            return getcoins;
        }
        set
        {
            getcoins = value;
            PlayerPrefs.SetInt(STR_GETCOINS, value);
        }
    }
    public int Useddia
    {
        get
        {
            return useddia;
        }
        set
        {
            useddia = value;
            PlayerPrefs.SetInt(STR_USEDDIA, value);
        }
    }

    public bool First_three_star
    {
        get
        {
            return first_three_star;
        }
        set
        {
            first_three_star = value;
            PlayerPrefs.SetBool(STR_FRIST_THREE, value);
        }
    }

    public bool First_unlocked_level_c
    {
        get
        {
            return first_unlocked_level_c;
        }
        set
        {
            first_unlocked_level_c = value;
            PlayerPrefs.SetBool(STR_FRIST_UNLOCKCAR_LEVEL_C, value);
        }
    }

    public bool First_used_nos
    {
        get
        {
            return first_used_nos;
        }
        set
        {
            first_used_nos = value;
            PlayerPrefs.SetBool(STR_FRIST_USEDNOSNUM, value);
        }
    }

    /// <summary>
    /// Example: goodid 7 reads the key "STR_GOOD7". An id that was never set reads as false.
    /// </summary>
    public bool CheckForHave(int goodid)
    {
        return PlayerPrefs.GetBool(STR_GOOD+ goodid,false);
    }
    public void SetGoodHave(int goodid)
    {
        // Only ever sets the flag to true; nothing in this class clears ownership.
        PlayerPrefs.SetBool(STR_GOOD+goodid,true);
    }

}
