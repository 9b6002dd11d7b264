/*
 * Declares, in the global namespace, the delegate signatures used as callbacks and the enums that
 * name languages, localized text keys, panels, input modes, map points, driving behaviours, game
 * modes, rewards and car grades, plus a one-method click interface. Any script can use them
 * without a using directive. Several enums rely on their numeric values, so reordering or
 * renumbering members changes what stored or cast integers mean.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Callback shapes for events that pass an int, one or two bools, a button, a language, a
/// GameObject or a name, or nothing at all.
/// </summary>
public delegate void RegisterNum(int num);
public delegate void RegisterBool(bool b);
public delegate void RegisterTwoBool(bool b,bool b2);
public delegate void RegisterButton(Button btn);
public delegate void RegisterButtonLanguage(LanguageType lt);
/// <summary>
/// Values are implicit and follow declaration order, so English is 0 and Korean is 9. Inserting a
/// member in the middle shifts every later language's number.
/// </summary>
public enum LanguageType { 
    English,
    Chinese,
    French,
    Spainish,
    Portuguese,
    German,
    Russian,
    Arabic,
    Japanese,
    Korean
}

// All game tags
public enum TextTag
{
    /// <summary>
    /// Values are explicit and run without gaps from 0 to 105. ShopView passes members such as
    /// NOT_Enough_Diamond to TextLanguageManager.GetStringByTag, so a new tag should take the next
    /// free number rather than reuse one.
    /// </summary>
    Initial = 0,
    Front = 1,
    Back = 2,
    Coin = 3,
    Diamond = 4,
    Gift = 5,
    NEXT = 6,
    Purchased = 7,
    Use_it = 8,
    Prizeclaimed = 9,
    Mission_complete = 10,
    Loading = 11,
    FINISH = 12,
    Check_point = 13,
    Resume = 14,
    Restart = 15,
    Exit = 16,
    Music = 17,
    Sound = 18,
    Camera = 19,
    Replay = 20,
    Tap_to_continue = 21,
    Out = 22,
    Get_the_Prize = 23,
    Continue = 24,
    Run_Again = 25,
    OK = 26,
    Cancel = 27,
    More_Ads = 28,
    Cost = 29,
    Lucky_Draw = 30,
    START = 31,
    Free = 32,
    Unlock = 33,
    Remove_Ads = 34,
    _7Days_gifts = 35,
    Paint = 36,
    Upgrade = 37,
    Setting = 38,
    Speed = 39,
    Acc = 40,
    Nos = 41,
    Brake = 42,
    Gift_Pack = 43,
    Login_prize = 44,
    Download = 45,
    Download_for_free = 46,
    Unlock_Episode = 47,
    pause = 48,
    First_Pass = 49,
    Pass =50,
    Fail = 51,
    Free_nos = 52,
    Watch_Ad_to_get_rewards = 53,
    Message_Pls_unlock_the_car_firstly = 54,
    Message_You_may_also_like = 55,
    Log_in_7_days_to_get_Vortex = 56,
    Message_sorry_we_can = 57,
    Message_The_use_of_nitrogen_can_greatly_increase_your_speed = 58,
    Message_Nitrogen_propulsion_can_give = 59,
    Message_Fair_use_of_nitrogen_propulsion = 60,
    Message_Try_to_ensure_your_safe_driving = 61,
    Message_Paying_more_attention = 62,
    Message_Click_on_the_car = 63,
    Message_All_events_will_give_you_coins = 64,
    Message_Get_more_coins_and_diamonds = 65,
    Message_The_harder_the_level_is = 66,
    Message_When_you_need_gold_coins = 67,
    Message_Sometimes_upgrading_a_car_may_be = 68,
    MessageOneParameter_car_unlocked = 69,
    MessageOneParameter_Time_remain =70,
    MessageOneParameter_LAP = 71,
    MessageOneParameter_Drive = 72,
    MessageOneParameter_Driving_is_easy_to_pass = 73,
    MessageOneParameter_add_coins = 74,
    MessageOneParameter_Free_in = 75,
    MessageOneParameter_Cost_Diamond = 76,
    MessageOneParameter_Insufficient_want_to_buy = 77,
    MessageTwoParameter_Succeed_in_upgrading_to_level =78,
    MessageTwoParameter_Watch_Ad_and_get = 79,
    MessageTwoParameter_Use_to_buy_coins = 80,
    MessageTwoParameter_Insufficient_use_to_buy = 81,
    Get = 82,
    NOT_Enough_Diamond = 83,
    NOT_Enough_Coins = 84,
    Locked = 85,
    Success = 86,
    Highest_Level = 87,
    Youve_passed_the_Exam_and_unlocked_the_Episode = 88,
    Rate_us_5_stars_if_you_like_this_game = 89,
    Double_Rewards = 90,
    MENU = 91,
    Result = 92,
    New_Recond = 93,
    For_0_Star = 94,
    FreeCoin = 95,
    SET_UP = 96,
    PLAY = 97,
    Retrofit_kit = 98,
    Additional_nitrogen_tank = 99,
    Double_the_rewards_you_get_in_the_game = 100,
    Nitrogen_full_in_the_game = 101,
    Upgrade_your_cars_performance = 102,
    Increase_your_nitrogen_capacity = 103,
    Y_match = 104,
    activated = 105
}
/// <summary>
/// Same signature as RegisterGameObj below; the two are distinct delegate types and cannot be
/// assigned to each other.
/// </summary>
public delegate void VoidDelegate(GameObject go);
/// <summary>
/// The trailing comma after Map is legal C#; the members are numbered 0 to 5 in order.
/// </summary>
public enum BackPanel
{
    Normal,
    Cars,
    NextCar,
    CarUP,
    Gift,
    Map,
    
}



public enum InputType
{
    Mobile,
    Keyboard
}

/// <summary>
/// Implicit values from Hide = 0 through Medical = 5.
/// </summary>
public enum PointType
{
    Hide,
    Top,
    Free,
    BombBreak,
    PlayerPos,
    Medical,
}

public delegate void RegisterNull();
public delegate void RegisterButtonInt(Button btn,int i);
public delegate void RegisterName(string btnName);
public delegate void RegisterGameObj(GameObject go);

/// <summary>
/// Implicit values from Simulator = 0 through Custom = 5.
/// </summary>
public enum BehaviorType
{
    Simulator,
    Racing,
    SemiArcade,
    Drift,
    Fun,
    Custom
}
public enum RewardPanelInPanel
{ 
    OverPanel,
    SignPanel,
    BounsPanel
}
public enum GameMode
{
    Classics,
    LimitTime,
    WeedOut,
    Exam
}

/// <summary>
/// With no access modifier this interface is internal, so it is visible only within its own
/// assembly.
/// </summary>
interface IClick
{
    void OnClick();
}
public enum IndicatorsOn
{
    Off,
    Right,
    Left,
    All
}
/// <summary>
/// Implicit values Coins = 0, Diamond = 1, Nos = 2.
/// </summary>
public enum RewardType
{
    Coins,
    Diamond,
    Nos
}
/// <summary>
/// Grades ascend with their values, C = 0 up to SSS = 5, so comparing the numbers orders cars by
/// grade.
/// </summary>
public enum CarLevel
{ 
    C,
    B,
    A,
    S,
    SS,
    SSS
}
