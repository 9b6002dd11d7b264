/*
 * Holds one car's purchase, upgrade and colour state. Fixed data (name, price, top upgrade level,
 * stat tables) comes from GameContext and GameDataGet. The player's choices are read from
 * PreviewLabs PlayerPrefs under keys made of a constant prefix plus the car id, and each setter
 * writes its value back. All four upgrade tracks (speed, brake, fuel, acceleration) share one top
 * level. The Current, Next and Max properties look up the stat at the current level, one level
 * above it, and the top level. The Next price properties give the cost of the following step.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class Car
{
    /// <summary>
    /// Key prefixes. The car id is appended, so "INT_SPEEDLEVEL" + 2 becomes "INT_SPEEDLEVEL2".
    /// </summary>
    public const string STR_CARACTIVE = "C.active";
    public const string INT_SPEEDLEVEL = "INT_SPEEDLEVEL";
    public const string INT_BRAKELEVEL = "INT_BRAKELEVEL";
    public const string INT_FUELLEVEL = "INT_FUELLEVEL";
    public const string INT_ACCLEVEL = "INT_ACCLEVEL";

    public const string STR_COLOR = "STR_COLOR";
    /// <summary>
    /// This key gets the colour slot index appended instead of the car id, so the ten slot flags
    /// are shared by every car.
    /// </summary>
    public const string STR_COLORLODKED = "STR_COLORLODKED";
    public const string STR_FRIST_SET_COLOR = "STR_FRIST_SET_COLOR";
    public const string STR_INIT_COLOR = "STR_INIT_COLOR";


    private int id;
    public CarLevel carRate;
    /// <summary>
    /// Top upgrade level: the number of info rows for this car minus one. For example, 6 rows gives
    /// levels 0 to 5.
    /// </summary>
    private int maxLevel;

    private bool locked;

    private int fuelLevel;
    private int speedLevel;
    private int brakeLevel;
    private int accLevel;
    private bool initColorSaved;
    public Color initColor;
    public Color color;
    /// <summary>
    /// Ten colour slots. Each stays locked (true) until UnColorLocked clears it.
    /// </summary>
    public bool[] colorLockeds = new bool[10];
    public string carname;
    private bool coinsOrDia;
    public int price;

    public Car(int id, Color defaultColor)
    {
        this.id = id;
        this.carname = GameContext.gameContext.prefabs[id].name;
        maxLevel = GameDataGet.Instance.GetCarInfos(id).Count - 1;
        carRate = GameDataGet.Instance.GetCarInfoRate(id);
        coinsOrDia = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id).isCoins;
        this.price = GameDataGet.Instance.GetCarInfoCoinOrDiaAndPrice(id).price;
        // A car with no saved value starts locked.
        locked = PreviewLabs.PlayerPrefs.GetBool(STR_CARACTIVE + id, true);

        speedLevel = PreviewLabs.PlayerPrefs.GetInt(INT_SPEEDLEVEL + id, 0);
        brakeLevel = PreviewLabs.PlayerPrefs.GetInt(INT_BRAKELEVEL + id, 0);
        fuelLevel = PreviewLabs.PlayerPrefs.GetInt(INT_FUELLEVEL + id, 0);
        accLevel = PreviewLabs.PlayerPrefs.GetInt(INT_ACCLEVEL + id, 0);
        // A saved colour takes precedence. defaultColor is used only when no colour has been stored.
        color = PreviewLabs.PlayerPrefs.GetColor(STR_COLOR + id, defaultColor);

        initColorSaved = PreviewLabs.PlayerPrefs.GetBool(STR_FRIST_SET_COLOR + id, false);
        // The first construction for this id records defaultColor as the car's initial colour and sets the
        // flag. Later runs keep that first colour even if a different defaultColor is passed.
        if (!initColorSaved)
        {
            PreviewLabs.PlayerPrefs.SetColor(STR_INIT_COLOR + id, defaultColor);
            PreviewLabs.PlayerPrefs.SetBool(STR_FRIST_SET_COLOR + id, true);
        }
        initColor = PreviewLabs.PlayerPrefs.GetColor(STR_INIT_COLOR + id, defaultColor);

        for (int i = 0; i < colorLockeds.Length; i++)
        {
            colorLockeds[i] = PreviewLabs.PlayerPrefs.GetBool(STR_COLORLODKED + i, true);
        }
    }



    public int ID
    {
        get
        {
            return id;
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            locked = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_CARACTIVE + id, value);
            // Locking and unlocking is flushed to storage immediately. The upgrade and colour
            // setters only set the value without flushing.
            PreviewLabs.PlayerPrefs.Flush();
        }
    }


    public int SpeedLevel
    {
        get
        {
            return speedLevel;
        }
        set
        {
            speedLevel = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_SPEEDLEVEL + id, value);
        }
    }

    public int BrakeLevel
    {
        get
        {
            return brakeLevel;
        }
        set
        {
            brakeLevel = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_BRAKELEVEL + id, value);
        }
    }

    public int FuelLevel
    {
        get
        {
            return fuelLevel;
        }
        set
        {
            fuelLevel = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_FUELLEVEL + id, value);
        }
    }

    public int AccLevel
    {
        get
        {
            return accLevel;
        }
        set
        {
            accLevel = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_ACCLEVEL + id, value);
        }
    }

    /// <summary>
    /// Becomes true once the track's level reaches the top level. For example, with maxLevel 5, a
    /// speedLevel of 5 is maxed.
    /// </summary>
    public bool SpeedMax
    {
        get
        {
            return speedLevel >= maxLevel;
        }
    }
    public bool FuelMax
    {
        get
        {
            return fuelLevel >= maxLevel;
        }
    }


    public bool BrakeMax
    {
        get
        {
            return brakeLevel >= maxLevel;
        }
    }
    public bool AccMax
    {
        get
        {
            return accLevel >= maxLevel;
        }
    }

    /// <summary>
    /// Price and currency of the next step up from the current level. isCoins set to true means the
    /// step costs coins.
    /// </summary>
    public int NextSpeedPrice
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel + 1).price; }
    }
    public bool NextSpeedCoinOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel + 1).isCoins; }
    }
    public int NextBrakePrice
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id,brakeLevel + 1).price; }
    }
    public bool NextBrakeCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id,brakeLevel + 1).isCoins; }
    }
    public int NextFuelPrice
    {
        // The fuel track reads its prices and values from the GetCarInfoNos tables.
        get { return GameDataGet.Instance.GetCarInfoNos(id,(fuelLevel + 1)).price; }
    }
    public bool NextFuelCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id,(fuelLevel + 1)).isCoins; }
    }
    public int NextAccPrice
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id,(accLevel + 1)).price; }
    }
    public bool NextAccCoinsOrDiamond
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id,(accLevel + 1)).isCoins; }
    }
    public float CurrentMaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel).theValue; }
    }

    public float NextMaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id,speedLevel + 1).theValue; }
    }


    /// <summary>
    /// Value at the top level, regardless of the current upgrade.
    /// </summary>
    public float MaxSpeed
    {
        get { return GameDataGet.Instance.GetCarInfoSpeed(id,maxLevel).theValue; }
    }
    /// <summary>
    ///   <para>Current Brake force.</para>
    /// </summary>
    public float CurrentBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id,brakeLevel).theValue; }
    }
    /// <summary>
    ///   <para>Next Brake force.</para>
    /// </summary>
    public float NextBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id,brakeLevel + 1).theValue; }
    }
    /// <summary>
    ///   <para>Max Brake force.</para>
    /// </summary>
    public float MaxBrake
    {
        get { return GameDataGet.Instance.GetCarInfoBrake(id,maxLevel).theValue; }
    }
    /// <summary>
    ///   <para>Current Fuel force.</para>
    /// </summary>
    public float CurrentFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id,fuelLevel).theValue; }
    }
    /// <summary>
    ///   <para>Next Fuel force.</para>
    /// </summary>
    public float NextFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id,fuelLevel + 1).theValue; }
    }
    /// <summary>
    ///   <para>Max Fuel force.</para>
    /// </summary>
    public float MaxFuel
    {
        get { return GameDataGet.Instance.GetCarInfoNos(id,maxLevel).theValue; }
    }
    /// <summary>
    ///   <para>Current Acc force.</para>
    /// </summary>
    public float CurrentAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel).theValue; }
    }
    /// <summary>
    ///   <para>Next Acc force.</para>
    /// </summary>
    public float NextAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id, accLevel + 1).theValue; }
    }
    /// <summary>
    ///   <para>Max Acc force.</para>
    /// </summary>
    public float MaxAcc
    {
        get { return GameDataGet.Instance.GetCarInfoAcc(id,maxLevel).theValue; }
    }

    public bool CoinsOrDia
    {
        get { return coinsOrDia; }
    }
    public int Level
    {
        get { return maxLevel; }
    }

    /// <summary>
    /// i selects one of the ten shared slots (0–9). The change is saved without a flush.
    /// </summary>
    public void UnColorLocked(int i)
    {
        colorLockeds[i] = false;
        PreviewLabs.PlayerPrefs.SetBool(STR_COLORLODKED+i, false);
    }
}
