/*
 * Runs a seven-day sign-in calendar whose count of sign-ins and last sign-in time are saved in
 * PlayerPrefs; each sign-in grants the reward for the current count. Init must run first: it loads
 * the saved state, wires both buttons, hides the panel and decides canSign. ShowSign opens the
 * panel, animates and marks the reward slots, and either shows the sign button or starts the
 * UpdateTime coroutine, which polls until a new calendar day. A click on sign pays out in
 * GetAwardAndUpdateLastSign, then SignUpdate saves the new state, refreshes the slots and closes
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 签到机制
/// </summary>
public class Sign : MonoBehaviour
{
    /// <summary>
    /// Counts completed sign-ins and doubles as the index of the next reward slot; at 7 the
    /// calendar is finished.
    /// </summary>
    private int signNum = 0;
    public DateTime  lastSign;

    /// <summary>
    /// PlayerPrefs keys; the last sign-in time is split into six ints because PlayerPrefs cannot
    /// store a DateTime.
    /// </summary>
    string SIGNNUM = "SIGNNUM";
    string Year = "Year_STR";
    string Month = "Month_STR";
    string Day = "Day_STR";
    string Hour = "Hour_STR";
    string Minute = "Minute_STR";
    string Second = "Second_STR";

    public Button btnSign;              //签到按钮
    public Button btnClose;             //关闭签到界面按钮

    /// <summary>
    /// Parallel per-slot arrays: the loops index Locked with the same i as Geteds, so Locked needs
    /// at least Geteds.Length entries.
    /// </summary>
    public Image[] Geteds;              //已领奖项
    public Image[] Locked;              //未领奖项
    public bool canSign;

    public GameObject RewardPlayScene;


    public void Init()
    {
        // With no saved keys, each part falls back to a fixed default, so a first run compares
        // against that date.
        lastSign = new DateTime(PlayerPrefs.GetInt(Year,2018), PlayerPrefs.GetInt(Month, 10), PlayerPrefs.GetInt(Day, 16), PlayerPrefs.GetInt(Hour, 10), PlayerPrefs.GetInt(Minute, 30), PlayerPrefs.GetInt(Second, 5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);

        //签到按钮
        btnSign.onClick.AddListener(OnBtnSignClick);
        //关闭按钮
        btnClose.onClick.AddListener(OnBtnCloseClick);

        gameObject.SetActive(false);

        // Signing is allowed when more than one whole day has passed or the day or month differs;
        // e.g. last 23:50, now 00:10 next day gives Days 0 but a different Day, so canSign is
        // true.
        if (signNum < 7)
        {
            //判断当前时间相隔上次时间是否大于1天
            if ((System.DateTime.Now - lastSign).Days > 1 || (System.DateTime.Now.Day != lastSign.Day || System.DateTime.Now.Month != lastSign.Month))
            {
                canSign = true;
            }
            else
            {
                canSign = false;
            }
        }
        else
        {
            //签到按钮不可见
            canSign = false;
            // After all seven sign-ins the entry button in CarsView is hidden for good.
            PanelBase<CarsView>.Instance.btnShowSign.gameObject.SetActive(false);
        }


    }
    /// <summary>
    /// 签到按钮回调
    /// </summary>
    private void OnBtnSignClick()
    {
        GetAwardAndUpdateLastSign();
        // The string "JniInit" is passed to the CallAndroid helper after the reward is granted.
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }
    /// <summary>
    /// //关闭按钮的回调
    /// </summary>
    private void OnBtnCloseClick()
    {
        // Stopping by name only affects coroutines started with the same string, as ShowSign does.
        StopCoroutine("UpdateTime");
        PanelBase<CarsView>.Instance.UpdateCoins();
        PanelBase<CarsView>.Instance.UpdateNos();
        PanelBase<CarsView>.Instance.UpdateTickets();
        
        gameObject.SetActive(false);
        PanelBase<CarsView>.Instance.dragCamera.CanWander = true;
    }
    /// <summary>
    /// 显示签到界面
    /// </summary>
    public void ShowSign()
    {
        // Camera wandering is off while the panel is open; close and SignUpdate turn it back on.
        PanelBase<CarsView>.Instance.dragCamera.CanWander = false;
        gameObject.SetActive(true);
        // Stops any earlier poller so repeated ShowSign calls do not stack coroutines.
        StopCoroutine("UpdateTime");

        btnSign.gameObject.SetActive(false);

        Vector3 startAngle = new Vector3(0, -90, 0);
        //遍历 已领奖的ui 界面
        for (int i = 0; i < Geteds.Length; i++)
        {
            // Staggers the flip-in: slot 3 gets an offset of 0.45 s, each parent rotating from -90
            // on Y back to zero over 0.2 s.
            float TimeOffsetCount = 0.15f * i;
            UIAnimation.Instance.TransformRotate(Geteds[i].transform.parent, startAngle, Vector3.zero, 0.2f, TimeOffsetCount);
            if (i < signNum)
            {
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);
            }
            else
            {
                Geteds[i].gameObject.SetActive(false);
                // Only the next slot, and only when signing is allowed, shows without its lock.
                if (i == signNum && canSign)
                {
                    Locked[i].gameObject.SetActive(false);
                }
                else
                {
                    Locked[i].gameObject.SetActive(true);
                }
            }
        }

        if (signNum < 7)
        {
            btnSign.gameObject.SetActive(true);
            //判断当前时间相隔上次时间是否大于1天
            if ((System.DateTime.Now - lastSign).Days >= 1)
            {
                //签到按钮可见
                btnSign.gameObject.SetActive(true);
            }
            else
            {
                btnSign.gameObject.SetActive(false);
                StartCoroutine("UpdateTime");
            }
        }
    }

    /// <summary>
    /// 等待到下一次可签到的时间
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateTime()
    {
        // Repeats Init's day test once per second and ends after showing the button; closing the
        // panel also stops it.
        while (true)
        {
            if ((System.DateTime.Now - lastSign).Days > 1 || (System.DateTime.Now.Day != lastSign.Day || System.DateTime.Now.Month != lastSign.Month ))
            {
                btnSign.gameObject.SetActive(true);
                yield break;
            }
            yield return new WaitForSeconds(1);
        }
    }


    /// <summary>
    /// 签到并且更更新UI
    /// </summary>
    private void GetAwardAndUpdateLastSign()
    {
        //判断签到
        switch (signNum)
        {
            case 0:
                {
                    PlayerManager.Instance.AddNos(5);
                    MessageWindow.Instance.ShowMessageTusi("+ 5 氮气瓶");
                    break;
                }
            case 1:
                {
                    PlayerManager.Instance.AddCoins(6000);
                    MessageWindow.Instance.ShowMessageTusi("+ 6000 金币");
                    break;
                }
            case 2:
                {
                    PlayerManager.Instance.AddTickets(10);
                    MessageWindow.Instance.ShowMessageTusi("+ 10 钻石");
                    break;
                }
            case 3:
                {
                    PlayerManager.Instance.AddNos(10);
                    MessageWindow.Instance.ShowMessageTusi("+ 10 氮气瓶");
                    break;
                }
            case 4:
                {
                    PlayerManager.Instance.AddTickets(20);
                    MessageWindow.Instance.ShowMessageTusi("+ 20 钻石");
                    break;
                }
            case 5:
                {
                    PlayerManager.Instance.AddCoins(24000);
                    MessageWindow.Instance.ShowMessageTusi("+ 24000 金币");
                    break;
                }
            case 6:
                {
                    // The seventh reward unlocks the car at index 6 instead of adding currency.
                    CarManager.Instance.cars[6].Locked = false;
                    MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Log_in_7_days_to_get_Vortex));
                    break;
                }

        }
        //签到
        SoundManager.Instance.PlayAudio("reward");
        // Runs after the payout because the switch above must see signNum before SignUpdate
        // increments it.
        SignUpdate();
    }
    /// <summary>
    /// 更新视频签到
    /// </summary>
    private void GetSignDoubleReward()
    {
        // Repeats the reward for the slot just signed, read from currentSign; for slot 6 no case
        // matches, so nothing is granted.
        switch (currentSign)
        {
            case 0:
                {
                    PlayerManager.Instance.AddNos(5);
                    MessageWindow.Instance.ShowMessageTusi("+ 5 氮气瓶");
                    break;
                }
            case 1:
                {
                    PlayerManager.Instance.AddCoins(6000);
                    MessageWindow.Instance.ShowMessageTusi("+ 6000 金币");
                    break;
                }
            case 2:
                {
                    PlayerManager.Instance.AddTickets(10);
                    MessageWindow.Instance.ShowMessageTusi("+ 10 钻石");
                    break;
                }
            case 3:
                {
                    PlayerManager.Instance.AddNos(10);
                    MessageWindow.Instance.ShowMessageTusi("+ 10 氮气瓶");
                    break;
                }
            case 4:
                {
                    PlayerManager.Instance.AddTickets(20);
                    MessageWindow.Instance.ShowMessageTusi("+ 20 钻石");
                    break;
                }
            case 5:
                {
                    PlayerManager.Instance.AddCoins(24000);
                    MessageWindow.Instance.ShowMessageTusi("+ 24000 金币");
                    break;
                }
        }
    }

    private int currentSign = 0;
    /// <summary>
    /// 签到 奖励
    /// </summary>
    private void SignUpdate()
    {
        // Keeps the index of the slot just claimed for GetSignDoubleReward before signNum moves
        // on.
        currentSign = signNum;
        lastSign = System.DateTime.Now;
        signNum++;
        //存储签到信息
        PlayerPrefs.SetInt(SIGNNUM, signNum);
        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);
        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);

        if (signNum < 7)
        {
            // lastSign was just set to now, so this normally yields false; it is true only if
            // midnight passes between the two Now reads.
            if ((System.DateTime.Now - lastSign).Days > 1 || (System.DateTime.Now.Day != lastSign.Day || System.DateTime.Now.Month != lastSign.Month))
            {
                canSign = true;
            }
            else
            {
                canSign = false;
            }
        }
        else
        {
            canSign = false;
        }
        for (int i = 0; i < Geteds.Length; i++)
        {
            if (i < signNum)
            {
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);
            }
            else
            {
                Geteds[i].gameObject.SetActive(false);
                if (i == signNum && canSign)
                {
                    Locked[i].gameObject.SetActive(false);
                }
                else
                {
                    Locked[i].gameObject.SetActive(true);
                }
            }
        }

        // Closes the panel the same way OnBtnCloseClick does, restoring the camera and refreshing
        // the currency displays.
        btnSign.gameObject.SetActive(false);
        gameObject.SetActive(false);
        PanelBase<CarsView>.Instance.dragCamera.CanWander = true;

        PanelBase<CarsView>.Instance.UpdateCoins();
        PanelBase<CarsView>.Instance.UpdateNos();
        PanelBase<CarsView>.Instance.UpdateTickets();
    }

}
