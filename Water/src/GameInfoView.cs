using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameInfoView : PanelBase<GameInfoView>
{
    /// <summary>到第三名的速度階段以後車輛變小位置</summary>
    private Vector3 propPos;
    private Vector3 propScale;
    private bool aniing;
    /// <summary>Full Speeding計時用圖片</summary>
    public Image imgFuel;
    /// <summary>三阶段Nos进度条</summary>
    public Image[] imgNostime;
    public Image imgNixing;
    public Text[] txtNos;
    /// <summary>车速</summary>
    public Text txtCurrentSpeed;
    /// <summary>参赛人数</summary>
    public Text txtCarsNum;
    /// <summary>当前名次</summary>
    public Text txtRank;
    /// <summary>当前圈数</summary>
    public Text txtLap;
    /// <summary>当前关卡剩余时间</summary>
    public Text txtNexteltminationTime;
    /// <summary>玩家超时/OUT!显示的位置</summary>
    public Text txtPlayerOutTime;
    /// <summary>玩家超时显示：out</summary>
    public Text txtOut;
    /// <summary>玩家超时显示：分</summary>
    public Text txtMinute;
    /// <summary>玩家超时显示：秒</summary>
    public Text txtSecond;
    /// <summary>玩家超时显示：百分秒</summary>
    public Text txtMilliSecond;
    /// <summary>总圈数</summary>
    public Text txtLapNum;

    public Text txtOneStar;
    /// <summary>排名变化动画的播放位置</summary>
    public RectTransform rankAniPos;

    public Sprite[] smallIcon;
    private bool show;
    /// <summary>排名变化动画预制体</summary>
    public RankAni rankAni;
    private bool isInstance;
    /// <summary>
    /// 關動態生成的物體
    /// </summary>
    public void DestroySomeThing()
    {
        // Removes the parent of the remaining-time text, so its label and frame go too. Any call
        // that uses these fields afterwards will touch destroyed objects.
        Destroy(txtNexteltminationTime.transform.parent.gameObject);
        Destroy(txtPlayerOutTime.gameObject);
        Destroy(txtOut.gameObject);
    }
    /// <summary>
    /// 显示圈数
    /// </summary>
    public void Show(int lap, int carNum, int lapNum)
    {
        // 显示参赛人数和圈数
        txtCarsNum.text = "/" + carNum;
        txtLapNum.text = "/" + lapNum;
        txtLap.text = lap.ToString();
    }

    public void ShowLimitTime(float time)
    {
        // Shows three limit marks, 20 and 10 seconds before the limit and at it. Each call writes
        // the same text field, so only the last one, the full limit, stays visible.
        ShowLimitTime(time - 20, 3);
        ShowLimitTime(time - 10, 2);
        ShowLimitTime(time, 1);
    }
    /// <summary>
    /// The index argument is not read. All three tiers write to txtOneStar.
    /// </summary>
    private void ShowLimitTime(float time,int index)
    {
        // Splits seconds into minutes, whole seconds and the fraction. For 125.37 that gives minutes=2,
        // wholeSeconds=5 and fraction of about 0.37, shown as the hundredths 37.
        int minutes = ((int)time) / 60;
        float seconds = time - minutes * 60;
        int wholeSeconds = (int)seconds;
        float fraction = seconds - wholeSeconds;
        txtOneStar.text = minutes.ToString("00") + ":" + wholeSeconds.ToString("00") + ":" + ((int)(fraction * 100)).ToString("00");
        txtOneStar.gameObject.SetActive(true);
    }
   /// <summary>
   /// 表示3阶段做完了
   /// </summary>
    public void ShowNiXing()
    {
        show = true;
        // Started by name, so the coroutine is found through its string; a loop left from an
        // earlier call is stopped first, so only one blinks the image.
        StopCoroutine("Nixing");
        StartCoroutine("Nixing");
    }
    public void HideNiXing()
    {
        // The loop only checks this flag at the top of each cycle. The warning can blink up to one
        // more time before it stops.
        show = false;
    }
    IEnumerator Nixing()
    {
        // Blinks once a second, 0.5 s on and 0.5 s off, and plays the "wrong" sound on every
        // cycle.
        while (show)
        {
            imgNixing.gameObject.SetActive(true);
            SoundManager.Instance.PlayAudio("wrong");
            yield return new WaitForSeconds(0.5f);
            imgNixing.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// 第三阶段进入full 时调用
    /// </summary>
    public void full2Animation()
    {
    }
    /// <summary>
    /// 玩家超时显示：out
    /// </summary>
    /// <param name="str"></param>
    public void ShowtxtOut(string str)
    {
        txtOut.text = str;
        // Each call restarts the one-second hide, so an older timer cannot hide text that a newer
        // call just showed.
        StopCoroutine("HideOut");
        StartCoroutine("HideOut");
    }
    IEnumerator HideOut()
    {
        txtOut.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        txtOut.gameObject.SetActive(false);
    }

    /// <summary>
    /// 玩家超时显示：time
    /// </summary>
    /// <param name="str"></param>
    public void ShowPlayerOutTime(string str)
    {
        SoundManager.Instance.PlayAudio("timeout");
        txtPlayerOutTime.gameObject.SetActive(true);

        txtPlayerOutTime.text = str;
        // Animates the font size between 100 and 20 over 0.9 s. The text is shown before the
        // animation starts so the first frame is visible.
        UIAnimation.Instance.TransFontSize(txtPlayerOutTime, 100,20, 0.9f, true);
    }
    /// <summary>
    /// 显示排名变化动画
    /// </summary>
    public void ShowRankChange(int rank)
    {
        // The prefab is instantiated only on the first call. After that the field holds the live
        // instance instead of the prefab, and later calls reuse it.
        if (!isInstance)
        {
            isInstance = true;
            rankAni = Instantiate<RankAni>(rankAni, rankAniPos);
        }
        rankAni.ShowAni();
        rankAni.SetImg(rank);
    }
}
