/*
 * Connects the race screen's touch buttons to driving input and to the game manager, and switches
 * which handlers those buttons use as the guide moves through its stages. Most press and release
 * handlers look at the pressed GameObject's name to choose an action, so each button's object name
 * must match a case label. In the guide, each stage binds one-time handlers. Their first press
 * notifies GuideView and then rebinds the buttons to the general guide handlers. The rebinding
 * works because AddEventAlways and AddEventDown assign the listener delegates instead of adding to
 * them. canDift, btnBrakeGDown and fullPressCount carry guide progress between these handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameView : PanelBase<GameView>
{
    /// <summary>
    /// 方向盘的左箭头按钮
    /// </summary>
   public Button btnSteerLeft;
    /// <summary>
    /// 方向盘右箭头按钮
    /// </summary>
    public Button btnSteerRight;
    /// <summary>
    /// 在GameScene中的G键位
    /// </summary>
    public Button btnFullG;
    /// <summary>
    /// 在RePlayScene中的FullSpeed按钮、MobaiScene中的a1
    /// </summary>
    public Button btnFullA1;
    /// <summary>
    /// 在RePlayScene中的FullSpeed按钮、MobaiScene中的a2
    /// </summary>
    public Button btnFullA2;
    /// <summary>
    /// 在GameScene中的G键位
    /// </summary>
    public Button btnBrakeG;
    /// <summary>
    /// 在RePlayScene中的Brake按钮、MobaiScene中的a1
    /// </summary>
    public Button btnBrakeA1;
    /// <summary>
    /// 在RePlayScene中的Brake按钮、MobaiScene中的a2
    /// </summary>
    public Button btnBrakeA2;
    /// <summary>
    /// 游戏中转换摄像机视角键位
    /// </summary>
    public Button btnCamera;
    /// <summary>
    /// 游戏中转换控制键位
    /// </summary>
    public Button btnControll;
    /// <summary>
    /// 游戏中暂停键位
    /// </summary>
    public Button btnPause;
    /// <summary>
    /// 游戏中截图键位
    /// </summary>
    public Button btnScreenShot;
    /// <summary>
    /// 截屏预制体
    /// </summary>
    public GameObject JieTu;
    /// <summary>
    /// 在GameScene中的G键位
    /// </summary>
    public Button btnNosG;
    /// <summary>
    /// 在RePlayScene中的FullSpeed按钮、MobaiScene中的a1
    /// </summary>
    public Button btnNosA1;
    /// <summary>
    /// 在RePlayScene中的FullSpeed按钮、MobaiScene中的a2
    /// </summary>
    public Button btnNosA2;

    /// <summary>
    /// Passed as the second argument to every guide-mode Brake call. In the shown code only
    /// BtnSteerInGuideSceneSecond writes it, copying the left-steer pressed state.
    /// </summary>
    [HideInInspector]
    /// <summary>指引的移交剎車了,或者是滑鍵過後設置為TRUE,只有第一關第二錯時滑鍵!!才會為TRUE</summary>
    public bool canDift = false;

    public ColorAAni[] fullanis;
    /// <summary>
    /// 指示新手第二阶段玩家是否已经移交剎車的變量(剎車弄錯的情況下跳回True)
    /// </summary>
    [HideInInspector]
    public bool btnBrakeGDown = false;
    /// <summary>
    /// Counts full-speed presses in the guide. Only the first and second presses trigger GuideView
    /// callbacks, and nothing here resets the count.
    /// </summary>
    private int fullPressCount = 0;

    static Dictionary<string, int> dw;

    /// <summary>
    /// The screenshot button gets a handler only when the game context's test flag is set;
    /// otherwise it is hidden so it cannot be pressed.
    /// </summary>
    private void Start()
    {
        if (GameContext.gameContext.isTest)
        {
            RegisterBtn(btnScreenShot, OnBtnScreenShot);
        }
        else
        {
            btnScreenShot.gameObject.SetActive(false);
        }
    }
    private void OnBtnScreenShot()
    {
        // Hides this panel's parent and freezes game time. ShowPanel later sets timeScale back to
        // 1 and reactivates the UI.
        transform.parent.gameObject.SetActive(false);
        Time.timeScale = 0f;
        // The JieTu copy is created under the UI object and then detached to the scene root, so
        // hiding the UI does not hide it.
        GameObject go = Instantiate(JieTu,UIGameObject.transform);
        go.transform.parent = null;
    }



    /// <summary>
    /// 初始化游戏中主场景界面按钮
    /// </summary>
    public void InitInGameScene()
    {
        RegisterBtn(btnPause, OnBtnPauseClick);
        RegisterBtn(btnCamera, OnBtnCameraClick);
        RegisterBtn(btnControll, OnBtnControllClick);
        // Full and nos buttons react only to press-down. Each press is one use, so no release
        // handler is needed.
        AddEventDown(btnFullG, OnDownOnlyInGameScene);
        AddEventDown(btnFullA1, OnDownOnlyInGameScene);
        AddEventDown(btnFullA2, OnDownOnlyInGameScene);

        AddEventDown(btnNosA1, OnNosDownClick);
        AddEventDown(btnNosA2, OnNosDownClick);
        AddEventDown(btnNosG, OnNosDownClick);

        // Brake and steering are held inputs, so they need both down and up handlers to set the
        // state on press and clear it on release.
        AddEventAlways(btnBrakeG, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA2, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGameScene, OnUpAlwaysInGameScene);
    }
    /// <summary>
    /// 初始化教程第三关界面按钮
    /// </summary>
    public void InitInGuideScene()
    {
        //圖片不設為FALSE避免BUTTON消失but也不支援射線
        AddEventForBrakeFirstInGuideScene();

        // With raycasts off, the images receive no pointer hits, so the buttons stay visible but
        // cannot be pressed until a later guide step turns raycasts back on.
        btnBrakeG.image.raycastTarget = false;
        btnBrakeA1.image.raycastTarget = false;
        btnBrakeA2.image.raycastTarget = false;
        btnSteerLeft.image.raycastTarget = false;
        btnSteerRight.image.raycastTarget = false;
        btnFullG.image.raycastTarget = false;
        btnFullA1.image.raycastTarget = false;
        btnFullA2.image.raycastTarget = false;
    }
    public void InitFullGuideScene()
    {
        // Full presses in this guide stage go to the counting handler OnDownOnlyInGuideScene
        // rather than the in-game one.
        AddEventDown(btnFullG, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA1, OnDownOnlyInGuideScene);
        AddEventDown(btnFullA2, OnDownOnlyInGuideScene);
        // Pointer hits are turned back on here for the G and A1 full buttons.
        btnFullG.image.raycastTarget = true;
        btnFullA1.image.raycastTarget = true;
    }
    /// <summary>
    /// 暂停按钮
    /// </summary>
    private void OnBtnPauseClick()
    {
        // FindObjectsOfType returns only active objects. Disabling a source stops its playback, so
        // every found sound except the background music stops while paused.
        AudioSource[] audios = GameObject.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audios.Length; i++)
        {
            if (audios[i] != SoundManager.Instance.BgmAudioSource)
            {
                audios[i].enabled = false;
            } 
        }
        UIGameObject.SetActive(false);
        PanelBase<PauseView>.Instance.ShowPanel();
        // Sends a fixed message string to the Android bridge once the pause panel is shown.
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("zanting");
    }
    /// <summary>
    /// 切换摄像机
    /// </summary>
    private void OnBtnCameraClick()
    {
        GameMgr.Instance.SetCamera();
    }
    /// <summary>
    /// 切换玩家控制
    /// </summary>
    private void OnBtnControllClick()
    {
        GameMgr.Instance.SetControll();
    }
    /// <summary>
    /// 按下抬起事件
    /// </summary>
    private void AddEventAlways(Button btn, VoidDelegate OnDown, VoidDelegate OnUp)
    {
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        // Clears the old callbacks before setting new ones, so rebinding a button for a new guide
        // stage leaves exactly one down and one up handler.
        listener.onDown = null;
        listener.onUp = null;
        listener.onDown = (GameObject buttonObject) =>
        {
            OnDown(buttonObject);
        };
        listener.onUp = (GameObject buttonObject) =>
        {
            OnUp(buttonObject);
        };
    }
    /// <summary>
    /// 按下事件
    /// </summary>
    private void AddEventDown(Button btn, VoidDelegate OnDown)
    {
        EventTriggerListener listener = EventTriggerListener.Get(btn.gameObject);
        listener.onDown = null;
        listener.onDown = (GameObject buttonObject) =>
        {
            OnDown(buttonObject);
        };
    }

    public void ShowPanel()
    {
        // Reverses OnBtnScreenShot's freeze. It is also the way back from pause, since
        // OnBtnPauseClick hides the same UI object.
        UIGameObject.SetActive(true);
        Time.timeScale = 1;
    }

    private void OnUpAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, false);
    }
    private void OnDownAlwaysInGameScene(GameObject go)
    {
        BtnAlwaysInGameScene(go, true);
    }
    /// <summary>
    /// Dispatches on the object name, and names without a case do nothing. For example, pressing
    /// btnSteerLeft sets left to true and releasing it sets left to false. All listed brake names
    /// call the same Brake(pressed) overload.
    /// </summary>
    private void BtnAlwaysInGameScene(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeG2":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed);
                break;
        }
    }


    /// <summary>
    /// Only a down variant exists. Guide bindings pair it with OnUpAlwaysInGameScene, so releases
    /// call Brake(false) without canDift.
    /// </summary>
    private void OnDownAlwaysInGuideScene(GameObject go)
    {
        BtnAlwaysInGuideScene(go, true);
    }
    /// <summary>
    /// Same dispatch as the game-scene version, except brake calls also pass the current canDift
    /// value.
    /// </summary>
    private void BtnAlwaysInGuideScene(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed,canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
        }
    }
    /// <summary>
    /// 在LawSceneOne界面按下 方向盘 时调用
    /// </summary>
    public void AddEventForSteerFirstInGuideScene()
    {
        // The first guide steering stage binds both steering buttons to one-time handlers.
        AddEventAlways(btnSteerLeft, BtnSteerFirstDown, BtnSteerFirstUp);
        AddEventAlways(btnSteerRight, BtnSteerFirstDown, BtnSteerFirstUp);
    }
    /// <summary>
    /// 在LawSceneOne界面按下 方向盘 时调用
    /// </summary>
    private void BtnSteerFirstDown(GameObject go)
    {
        BtnSteerInGuideSceneFirst(go, true);
    }
    /// <summary>
    /// 在LawSceneOne界面抬起 方向盘 时调用
    /// </summary>
    private void BtnSteerFirstUp(GameObject go)
    {
        BtnSteerInGuideSceneFirst(go, false);
    }
    /// <summary>
    /// 在LawSceneOne界面 方向盘 时调用
    /// </summary>
    private void BtnSteerInGuideSceneFirst(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                break;
            case "btnSteerRight":
                InputSystem.Instance.right = pressed;
                break;
        }
        // This runs on the first press-down and then swaps both steer buttons to the general guide
        // handlers. The release of that same press therefore reaches OnUpAlwaysInGameScene, which
        // clears left or right, and GuideView is notified only once per binding.
        PanelBase<GuideView>.Instance.OnBtnSteerClick();
        AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }
    /// <summary>
    /// 按下 剎車btn
    /// </summary>
    private void AddEventForBrakeFirstInGuideScene()
    {
        // Only the G and A1 brake buttons get the one-time first-brake handlers here.
        AddEventAlways(btnBrakeA1, BtnBrakeFirstDown, BtnBrakeFirstUp);
        AddEventAlways(btnBrakeG, BtnBrakeFirstDown, BtnBrakeFirstUp);
    }
    /// <summary>
    /// 按下第三关的BTN剎車
    /// </summary>
    /// <param name="go"></param>
    private void BtnBrakeFirstDown(GameObject go)
    {
        BtnBrakeInGuideSceneFirst(go, true);
    }
    /// <summary>
    /// 抬起第三关的BTN剎車
    /// </summary>
    /// <param name="go"></param>
    private void BtnBrakeFirstUp(GameObject go)
    {
        BtnBrakeInGuideSceneFirst(go, false);
    }
    /// <summary>
    /// 教程中第一次操作剎車时调用
    /// </summary>
    /// <param name="go"></param>
    /// <param name="pressed"></param>
    public void BtnBrakeInGuideSceneFirst(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnBrakeW":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
            case "btnBrakeA2":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
        }
        // Like the steering version, the first press notifies GuideView and then rebinds G and A1
        // to the general guide handlers, so the matching release goes through the game-scene up
        // handler.
        PanelBase<GuideView>.Instance.OnBtnBrakeClick();
        AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
    }
    public void AddEventForSteerSecondInGuideScene()
    {
        // The second stage watches left steering and the G/A1 brakes together so that it can
        // detect braking while steering left.
        AddEventAlways(btnSteerLeft, BtnSteerSecondDown, BtnSteerSecondUp);
        AddEventAlways(btnBrakeG, BtnBrakeSecondDown, BtnBrakeSecondUp);
        AddEventAlways(btnBrakeA1, BtnBrakeSecondDown, BtnBrakeSecondUp);
    }
    private void BtnSteerSecondDown(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, true);
    }
    private void BtnSteerSecondUp(GameObject go)
    {
        BtnSteerInGuideSceneSecond(go, false);
    }
    private void BtnSteerInGuideSceneSecond(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnSteerLeft":
                InputSystem.Instance.left = pressed;
                // canDift follows the left button, so it is true only while left is held during
                // this stage.
                canDift = pressed;
                break;
        }
    }
    private void BtnBrakeSecondDown(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, true);
    }
    private void BtnBrakeSecondUp(GameObject go)
    {
        BtnBrakeInGuideSceneSecond(go, false);
    }
    private void BtnBrakeInGuideSceneSecond(GameObject go, bool pressed)
    {
        switch (go.name)
        {
            case "btnBrakeG":
                InputSystem.Instance.Brake(pressed, canDift);
                // Records the G brake's held state for other code to read. A1 sends the brake
                // input but updates no flag.
                btnBrakeGDown = pressed;
                break;
            case "btnBrakeA1":
                InputSystem.Instance.Brake(pressed, canDift);
                break;
        }
        // Ends the stage only when a brake goes down while left is held. For example, with left
        // held (canDift true), pressing G calls Brake(true, true), HintOver and the rebinding.
        // Pressing G without left calls Brake(true, false) and keeps stage two. After the rebind,
        // releasing left no longer reaches BtnSteerInGuideSceneSecond, so canDift stays true for
        // later guide brake calls.
        if (canDift && pressed)
        {
            PanelBase<GuideView>.Instance.HintOver();
            AddEventAlways(btnSteerRight, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnSteerLeft, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnBrakeG, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
            AddEventAlways(btnBrakeA1, OnDownAlwaysInGuideScene, OnUpAlwaysInGameScene);
        }
    }
    private void OnDownOnlyInGameScene(GameObject go)
    {
        // Every press-down calls UseFullInGame, and this handler keeps no count of presses.
        GameMgr.Instance.gameControll.UseFullInGame();
    }
    public void OnNosDownClick(GameObject go)
    {
        GameMgr.Instance.gameControll.UseNosInGame();
    }
    private void OnDownOnlyInGuideScene(GameObject go)
    {
        // The boost is used on every press. The guide is told only about press one
        // (OnFullClickOnce) and press two (OnFullClickTwice); a third or later press notifies
        // nothing.
        GameMgr.Instance.gameControll.UseFullInGuide();
        fullPressCount++;
        if (fullPressCount == 1)
        {
            PanelBase<GuideView>.Instance.OnFullClickOnce();
        }
        if (fullPressCount == 2)
        {
            PanelBase<GuideView>.Instance.OnFullClickTwice();
        }
    }


    /// <summary>
    /// 打开或关闭增速按钮的光特效
    /// </summary>
    /// <param name="show"></param>
    public void ShowOrHideColorAAni(bool show)
    {
    }
    /// <summary>
    /// The nos and full buttons share their screen slots, so each of these two methods shows one
    /// group and hides the other.
    /// </summary>
    public void ActiveBtnNos()
    {
        btnNosA1.gameObject.SetActive(true);
        btnNosA2.gameObject.SetActive(true);
        btnNosG.gameObject.SetActive(true);
        btnFullA1.gameObject.SetActive(false);
        btnFullA2.gameObject.SetActive(false);
        btnFullG.gameObject.SetActive(false);
    }
    public void ActiveBtnFull()
    {
        btnNosA1.gameObject.SetActive(false);
        btnNosA2.gameObject.SetActive(false);
        btnNosG.gameObject.SetActive(false);
        btnFullA1.gameObject.SetActive(true);
        btnFullA2.gameObject.SetActive(true);
        btnFullG.gameObject.SetActive(true);
    }
}
