/*
 * Drives a race through a GameControll instance that must be assigned before GameStart. GameStart
 * arms it and starts racing. GameUpdate then applies nitro and advances the race timer each frame
 * while start is set. GamePause toggles the race panels and the time scale. The constructor stores
 * itself in the static Instance, so the last one built wins.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMgr  
{
    public static BackPanel bp;//暂停界面礼包
    public GameControll gameControll;
    public int playnum;
    public int tgcount;//记录调头多少次，调太多次赛车会报废

    private int inputControll;
   

    public static GameMgr Instance=null;

    public GameMgr()
    {
        Instance = this;
    }

    /// <summary>
    /// 运行开始
    /// </summary>
	public void GameStart()
    {
        inputControll = SetManager.Instance.ControlType;
        // playnum counts starts, checked before the increment, so bp becomes Gift on the first,
        // fourth, seventh race and so on.
        if (playnum % 3 == 0)
        {
            bp = BackPanel.Gift;
        }
        playnum++;
        gameControll.start = true;
        gameControll.GameRacing();
    }


    /// <summary>
    /// 运行更新
    /// </summary>
    public void GameUpdate()
    {
        if (!gameControll.start)
            return;

        //玩家氮气运用
        gameControll.PlayerUseFull();
        //ai氮气运用
        gameControll.AiNos();

        // Time.deltaTime is scaled, so the timer stops while timeScale is 0.
        gameControll.time += Time.deltaTime;
        gameControll.CalculateAndUpdateTime();

    }
    /// <summary>
    /// 游戏暂停
    /// </summary>
    /// <param name="resume"></param>
    public void GamePause(bool resume)
    {
        // true shows the race panels and sets timeScale to 1; false hides them and freezes time
        // with timeScale 0.
        if (resume)
        {
            PanelBase<GameView>.Instance.ShowPanel();
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(true);
            Time.timeScale = 1;
        }
        else
        {
            PanelBase<GameView>.Instance.Hide();
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// 改变视角
    /// </summary>
    public void SetCamera()
    {
        RCC_Camera.Instance.PlayerChangeCamera();
    }
    /// <summary>
    /// 改变控制方式
    /// </summary>
    public void SetControll()
    {
        // Toggles between modes 0 and 1, starting from the value GameStart read from SetManager.
        inputControll++;
        if (inputControll > ControlType.A)
        {
            inputControll = ControlType.G;
        }
        InputSystem.Instance.SwitchController(inputControll);
    }
}
