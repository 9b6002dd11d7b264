/*
 * Drives the end-of-race screen in two stages. ShowSuccess plays the win or lose banner. Pressing
 * Next hides that button and calls ShowSomeThing, which reads overargs (assigned beforehand) to
 * animate the rank badge, stars, car rows, lap rows and bottom bar. On a win it also stores the
 * coin total in GameContext.gameContext.allRecond and schedules ShowGetPrize. Continue and Run
 * Again both add allRecond to the player's coins, then either load the Garage scene or reload the
 * current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverView : PanelBase<OverView>
{
    public MessageWindow messageWindow;
    public GameObject Rate;
    public GameObject Reward;
    public GameObject Prize;
    public Button btnRunAgain;
    public Button btnGetFreeCoins;
    public Button btnContinue;
    public Button btnNext;
    public Text txtRank;
    public Text txtTime;
    public Text txtFirstPass;

    public Text txtToatl;
    public Text txtRecord;
    public Text txtBestTime;
    public Text txttime;
    public Text txtAllRecond;
    public Text txtFirstPassPrize;
    public Text txtStarPrize;
    public Text txtRecondPrize;
    public Text txtForStar;
    public Image imgWinOrLose;
    public Image imgSettlement;
    public Image imgRank;
    public RectTransform bottom;
    public Image[] stars;
    /// <summary>
    /// Both are copied from overargs in ShowSomeThing; Continue's unlock check reads starNum and
    /// Run Again's map lookup reads currentmapid.
    /// </summary>
    int starNum;
    int currentmapid;

    public OverRankInfo CarsInfoOver;
    public RectTransform CarsInfoOverPos;
    public OverLapInfo overLapInfo;
    public RectTransform overLapInfoPos;
    public SettleAni settleAni;
    public MoveAni moveAni;
    public Sprite[] successorfail;
    public Sprite[] ranksprites;

    /// <summary>
    /// Must be assigned before ShowSomeThing runs, since every value that method displays is read
    /// from it.
    /// </summary>
    public OverArgs overargs;
    Vector3 bottomFrom, bottomTo;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnRunAgain,OnBtnRunAgainClick);
        RegisterBtn(btnGetFreeCoins, OnBtnGetFreeCoinsClick);
        RegisterBtn(btnContinue, OnBtnContinueClick);
        RegisterBtn(btnNext, OnBtnNextClick);
        messageWindow.Init();
        // The free-Nos button and the prize block stay hidden until ShowGetPrize turns them on
        // after a win; Prize is also shown on a loss.
        btnGetFreeCoins.gameObject.SetActive(false);
        Prize.gameObject.SetActive(false);
    }
    private void Start() 
    {
        // Start position of the bottom bar, 300 units below where it sits in the layout.
        bottomFrom = new Vector3(bottom.localPosition.x, bottom.localPosition.y - 300, bottom.localPosition.z);
        bottomTo = bottom.localPosition;
    }
    void OnBtnGetFreeCoinsClick()
    {
        // Grants 3 Nos and writes the new total into the first three GameInfoView.txtNos labels,
        // so that array needs at least three entries.
        PlayerManager.Instance.AddNos(3);
        MessageWindow.Instance.ShowMessageTusi("Get 3 Nos");
        for (int i = 0; i < 3; i++)
        {
            GameInfoView.Instance.txtNos[i].text = PlayerManager.Instance.Nos.ToString();
        }
    }
    void OnBtnContinueClick()
    {
        // An exam map unlocks its episode only when the run earned all three stars; any other star
        // count just returns to the garage.
        if (MapManager.Instance.currentMap.isexam)
        {
            if (starNum == 3)
            {
                MapManager.Instance.UnLockedEpisode(MapManager.Instance.currentMap.episodeid);
            }
        }
        LoadGarage(0, true);
    }
    private void LoadGrage()
    {
        LoadGarage(0, true);
    }
    void GetDoubleReward()
    {
        PlayerManager.Instance.AddCoins(GameContext.gameContext.allRecond * 2);
        MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Get)+
        (GameContext.gameContext.allRecond * 2)+TextLanguageManager.GetStringByTag(TextTag.Coin));
        LoadGarage(1, false);

        btnContinue.interactable = false;
        btnRunAgain.interactable = false;
        btnGetFreeCoins.interactable = false;
        btnNext.interactable = false;
    }
    /// <summary>
    /// Coins are added at once, before the coroutine waits, so a nonzero time delays only the scene
    /// change.
    /// </summary>
    void LoadGarage(float time, bool addCoins)
    {
        if (addCoins)
        {
            PlayerManager.Instance.AddCoins(GameContext.gameContext.allRecond);
        }
        StartCoroutine(Load(time));
    }

    IEnumerator Load(float time)
    {
        if (time > 0)
        {
            yield return new WaitForSeconds(time);
        }
        SoundManager.Instance.PlayAudio("click");
        // GameMgr.bp is set to BackPanel.Map before the load so the value is already in place when
        // the Garage scene starts.
        GameMgr.bp = BackPanel.Map;
        SceneManager.LoadScene("Garage");
    }
    void OnBtnRunAgainClick()
    {
        PlayerManager.Instance.AddCoins(GameContext.gameContext.allRecond);
        SoundManager.Instance.PlayAudio("confirm");
        // Restores currentMap from currentmapid so the reloaded scene runs the same mapList entry.
        MapManager.Instance.currentMap = MapManager.Instance.mapList[currentmapid];
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    void OnBtnNextClick()
    {
        // Next hides itself before ShowSomeThing so a second press cannot instantiate another set
        // of rows.
        btnNext.gameObject.SetActive(false);
        ShowSomeThing();
    }
    public void ShowSuccess(bool win)
    {
        // Slots 0 and 2 are the win pair and slots 1 and 3 the lose pair, so successorfail needs
        // four sprites; each sound plays when settleAni reports completion.
        if (win)
        {
            settleAni.img.sprite = successorfail[0];
            moveAni.img.sprite = successorfail[2];
            settleAni.OnComplete = () =>
            {
                SoundManager.Instance.PlayAudio("upgrade");
            };
        }
        else
        {
            settleAni.img.sprite = successorfail[1];
            moveAni.img.sprite= successorfail[3];
            settleAni.OnComplete = () =>
            {
                SoundManager.Instance.PlayAudio("fail");
            };
        }
        settleAni.ShowAni();
        moveAni.ShowAni();
        // The banner is shown and the settlement view kept hidden until ShowSomeThing swaps them.
        imgWinOrLose.gameObject.SetActive(true);
        imgSettlement.gameObject.SetActive(false);
        UIGameObject.SetActive(true);
    }

    public void ShowSomeThing()
    {
        imgWinOrLose.gameObject.SetActive(false);
        overLapInfoPos.gameObject.SetActive(false);
        UIGameObject.SetActive(true);
        currentmapid = overargs.currentmapid;
        starNum = overargs.star;
        // Every star is hidden first, and only the first starNum are revealed below.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }
        // Ranks 1 to 3 map to ranksprites[0..2]; for example, rank 2 uses ranksprites[1]. Lower
        // placings hide the badge.
        if (overargs.rank <= 3)
        {
            imgRank.sprite = ranksprites[overargs.rank - 1];
            imgRank.GetComponent<SettleAni>().ShowAni();
        }
        else
        {
            imgRank.gameObject.SetActive(false);
        }
        for (int i = 0; i < starNum; i++)
        {
            // Star i appears after 0.5*i seconds and scales from 3x to 1x over 0.5 s, so three
            // stars land at 0, 0.5 and 1.0 s.
            UIAnimation.Instance.ShowOrHideGameObject(stars[i].gameObject, 0.5f * i, true);
            UIAnimation.Instance.TransformScale(stars[i].rectTransform, Vector3.one*3, Vector3.one, 0.5f, 0.5f * i);
        }

        // Row spacing equals the container's own height, so row i sits at y = -height*i.
        float height = CarsInfoOverPos.sizeDelta.y;
        int playerIndex = 0;
        Color transparentColor = Color.white;
        transparentColor.a = 0;
        for (int i = 0; i < overargs.carsArgs.Length; i++)
        {
            OverRankInfo rankRow = Instantiate(CarsInfoOver, CarsInfoOverPos);
            rankRow.Show(overargs.carsArgs[i]);
            // Even-indexed rows get a fully transparent white background, which gives alternating
            // stripes.
            if (i % 2 == 0)
                rankRow.img.color = transparentColor;
            // Each row slides from x = -480 to 0 over 0.3 s, starting 0.2 s after the previous
            // row.
            UIAnimation.Instance.TransformPosition(rankRow.GetComponent<RectTransform>(), new Vector3(-480, -(height * i), 0), new Vector3(0, -(height * i), 0), 0.3f, 0.2f * i);
            // If no car is marked as the player, playerIndex stays 0 and the first car's data fills the
            // player fields.
            if (overargs.carsArgs[i].isPlayer)
            {
                playerIndex = i;
            }
        }

        // With 8 cars this is 8*0.2 + 0.3 = 1.9 s, which is 0.2 s after the last car row settles
        // (delay 1.4 s plus a 0.3 s slide). The bottom bar then follows at 2.1 s.
        float overLapAppearTime = overargs.carsArgs.Length * 0.2f + 0.3f;
        UIAnimation.Instance.ShowOrHideGameObject(overLapInfoPos.gameObject, overLapAppearTime, true);
        // The bar is reset below view first, so the slide starts from bottomFrom even if the bar
        // was visible.
        bottom.localPosition = bottomFrom;
        UIAnimation.Instance.TransformPosition(bottom, bottomFrom, bottomTo, 0.3f, overLapAppearTime + 0.2f);
        SoundManager.Instance.PlayAudio("click", overLapAppearTime + 0.2f);
        // From here height is the lap container's height, used for the lap rows and the total
        // line.
        height = overLapInfoPos.sizeDelta.y;
        // Several laps get one row each. Exactly one lap gets a single row showing the player's
        // total time instead of its lap time. No laps create no row.
        if (overargs.lapdates.Length > 1)
        {
            for (int i = 0; i < overargs.lapdates.Length; i++)
            {
                OverLapInfo lapRow = Instantiate(overLapInfo, overLapInfoPos);
                lapRow.transform.localPosition = new Vector3(0, -(height * i), 0);
                lapRow.Show(overargs.lapdates[i]);
            }
        }
        else if(overargs.lapdates.Length>0)
        {
            OverLapInfo lapRow = Instantiate(overLapInfo, overLapInfoPos);
            lapRow.transform.localPosition = new Vector3(0, -(height * 0), 0);
            lapRow.Show(overargs.lapdates[0]);
            lapRow.time.text = overargs.carsArgs[playerIndex].time;
        }
        txtToatl.text = "Total   " + overargs.carsArgs[playerIndex].time;
        // Places the total line just below the last lap row; for example, 3 laps put it at y =
        // -3*height.
        txtToatl.transform.localPosition = new Vector3(0, -(height * overargs.lapdates.Length), 0);

        txtRank.text = overargs.carsArgs[playerIndex].rank.ToString();
        txtTime.text = overargs.carsArgs[playerIndex].time;
        txtRecord.gameObject.SetActive(overargs.hasBestTime);
        txtBestTime.text = Help.FormatSeconds(overargs.besttime);
        // A negative overargs.time is shown in green as its absolute value; zero or positive is
        // shown in red.
        if (overargs.time < 0)
            txttime.text = "<color=green>" + Help.FormatSeconds(Mathf.Abs(overargs.time)) + "</color>";
        else
            txttime.text = "<color=red>" + Help.FormatSeconds(overargs.time) + "</color>";
        if (overargs.winorlose)
        {
            if (overargs.isExam)
            {
                MessageWindow.Instance.ShowMessageTusi(TextLanguageManager
                .GetStringByTag(TextTag.Youve_passed_the_Exam_and_unlocked_the_Episode));
            }
            // Sums the three awards and multiplies by rewadMultiple, for example (100 + 50 + 0) *
            // 2 = 300. The result goes into allRecond below and is paid out by Continue or Run
            // Again.
            int addCoin = (overargs.firstPassAward + overargs.passAward + overargs.record) * overargs.rewadMultiple;
            btnContinue.gameObject.SetActive(false);
            // With no first-pass award, its row is hidden and the rows below move up. Record takes
            // the star row's spot, then star takes the first-pass spot, and this order is needed
            // because the star row's position must be read before it moves. ShowGetPrize later
            // slides the rows to these new positions.
            if (overargs.firstPassAward == 0)
            {
                txtFirstPass.text = "Pass";
                txtFirstPass.color = Color.white;
                txtFirstPassPrize.transform.parent.gameObject.SetActive(false);
                txtRecondPrize.transform.parent.position = txtStarPrize.transform.parent.position;
                txtStarPrize.transform.parent.position = txtFirstPassPrize.transform.parent.position;
            }
            else
            {
                txtFirstPass.gameObject.SetActive(true);
            }
            if (overargs.record == 0)
            {
                txtRecondPrize.transform.parent.gameObject.SetActive(false);
            }
            GameContext.gameContext.allRecond = addCoin;
            // ShowWin hides Continue and Run Again; ShowGetPrize brings them back 0.5 s later, Run
            // Again only for non-exam maps.
            ShowWin();

            StartCoroutine(ShowPrize(0.5f, !overargs.isExam, overargs.rewadMultiple));
        }
        else
        {
            // On a loss no coin total is computed here and the buttons appear at once; an exam
            // loss leaves only Continue.
            txtBestTime.gameObject.SetActive(false);
            txtFirstPass.text = "Fail";
            txtFirstPass.color = new Color(0.8666667f, 0.1921569f, 0.1921569f);
            Prize.gameObject.SetActive(true);
            ShowLose();
            if (overargs.isExam)
            {
                btnRunAgain.gameObject.SetActive(false);
            }
        }
        // The settlement view is revealed last, once every row, text and animation is set up.
        imgSettlement.gameObject.SetActive(true);
    }
    void ShowWin()
    {
        btnContinue.gameObject.SetActive(false);
        btnRunAgain.gameObject.SetActive(false);
    }
    void ShowLose()
    {
        btnContinue.gameObject.SetActive(true);
        btnRunAgain.gameObject.SetActive(true);
    }
    IEnumerator ShowPrize(float time, bool showRunAgain, int rewardMultiple)
    {
        yield return new WaitForSeconds(time);
        ShowGetPrize(showRunAgain, rewardMultiple);
    }
    /// <summary>
    /// Slides each nonzero prize row in from the right, one after another 0.3 s apart, then the
    /// total row last; shownRows counts the rows shown so the delays stay gap-free.
    /// </summary>
    void ShowGetPrize(bool showRunAgain, int rewardMultiple)
    {
        btnGetFreeCoins.gameObject.SetActive(true);
        Prize.gameObject.SetActive(true);
        float duration = 0.3f;
        int shownRows = 0;
        if (overargs.firstPassAward != 0)
        {
            txtFirstPassPrize.text = overargs.firstPassAward.ToString();
            RectTransform rt = txtFirstPassPrize.transform.parent.GetComponent<RectTransform>();
            // Each row starts one screen width to the right of its current spot and slides back to
            // it.
            Vector3 from = new Vector3(rt.localPosition.x + Screen.width, rt.localPosition.y, 0f);
            Vector3 to = rt.localPosition;
            rt.localPosition = from;
            SoundManager.Instance.PlayAudio("open");
            UIAnimation.Instance.TransformPosition(rt, from, to, duration, 0);
            shownRows++;
        }
        if (overargs.passAward != 0)
        {
            txtStarPrize.text = overargs.passAward.ToString();
            RectTransform rt = txtStarPrize.transform.parent.GetComponent<RectTransform>();

            Vector3 from = new Vector3(rt.localPosition.x + Screen.width, rt.localPosition.y, 0f);
            Vector3 to = rt.localPosition;
            rt.localPosition = from;
            txtForStar.text = string.Format(TextLanguageManager.GetStringByTag(TextTag.For_0_Star), starNum);
            float delay = shownRows * duration;
            SoundManager.Instance.PlayAudio("open", delay);
            UIAnimation.Instance.TransformPosition(rt, from, to, duration, delay);
            shownRows++;
        }
        if (overargs.record != 0)
        {
            float delay = shownRows * duration;
            {
                txtRecondPrize.text = overargs.record.ToString();
                RectTransform rt = txtRecondPrize.transform.parent.GetComponent<RectTransform>();

                Vector3 from = new Vector3(rt.localPosition.x + Screen.width, rt.localPosition.y, 0f);
                Vector3 to = rt.localPosition;
                rt.localPosition = from;
                SoundManager.Instance.PlayAudio("open", delay);
                UIAnimation.Instance.TransformPosition(rt, from, to, duration, delay);
                shownRows++;
            }
        }
        float totalRowDelay = shownRows * duration;
        {
            RectTransform rt = txtAllRecond.transform.parent.GetComponent<RectTransform>();

            Vector3 from = new Vector3(rt.localPosition.x + Screen.width, rt.localPosition.y, 0f);
            Vector3 to = rt.localPosition;
            rt.localPosition = from;
            SoundManager.Instance.PlayAudio("open", totalRowDelay);
            UIAnimation.Instance.TransformPosition(rt, from, to, duration, totalRowDelay);

        }
        // The total shows allRecond, the multiplied sum, while the rows above show the awards
        // before multiplying.
        txtAllRecond.text = GameContext.gameContext.allRecond.ToString();

        // Uses the class field bottomTo, not the local declared inside the earlier blocks.
        UIAnimation.Instance.TransformPosition(bottom, bottomFrom, bottomTo, 0.3f, 1);
        // This sound at 1.3 s marks the end of the bar's 0.3 s slide that starts at 1 s.
        SoundManager.Instance.PlayAudio("open", 1.3f);

        // At most one rate prompt is shown per call, and the three-star check takes priority. Each
        // branch sets its own PlayerManager flag, so that prompt is skipped while the flag stays
        // true.
        if (MapManager.Instance.OneMapThreeStar() == 3 && !PlayerManager.Instance.First_three_star)
        {
            GameObject ratePrompt = Instantiate(Rate, imgSettlement.transform);
            ratePrompt.transform.localPosition = Vector3.one;
            ratePrompt.transform.localScale = Vector3.one;
            PlayerManager.Instance.First_three_star = true;
        }
        else
        if (starNum > 0 && GameMgr.Instance.gameControll.useNosNum > 5 && !PlayerManager.Instance.First_used_nos)
        {
            GameObject ratePrompt = Instantiate(Rate, imgSettlement.transform);
            ratePrompt.transform.localPosition = Vector3.one;
            ratePrompt.transform.localScale = Vector3.one;
            PlayerManager.Instance.First_used_nos = true;
        }
        // Continue always returns here; Run Again only when showRunAgain is true, which the win
        // path passes as !isExam.
        btnContinue.gameObject.SetActive(true);
        if (showRunAgain)
        {
            btnRunAgain.gameObject.SetActive(true);
        }
    }
}
