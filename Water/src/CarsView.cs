/*
 * Drives the garage screen, where the player browses cars, buys them with coins or diamonds,
 * previews and buys paint colours, and upgrades four stats. Awake wires every button to a handler,
 * and Start caches the rest positions of the sliding panels that the show and hide helpers later
 * tween back to. ShowPanel spawns the current car through ShowCar, which builds the model under
 * CarPos, applies its saved colour and fills the info panels through UpdateInfo and
 * UpdateBasicsCarInfo. Purchases and upgrades go through PlayerManager's GetCoins or GetTickets
 * and then refresh the currency labels. The colour panel, the upgrade panel, the bonus view and
 * free camera wandering share dragCamera.CanWander and the visibility of the navigation buttons,
 * so each handler restores these when it closes its view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PreviewLabs;
/*
 * 管理车库界面
 * 包括项目
 * 1.车的金币、钻石 
 * 2.切换车
 * 3.购买车 
 * 4.改变颜色
 * 5.获得免费奖励
 * 6.增幅
 * 7.检查车库状态
 */
public class CarsView : PanelBase<CarsView>
{
    public CameraRotate cameraRotate;//镜头追踪组件
    public DragCamera dragCamera;//拖动镜头组件
    /// <summary>
    /// Prefab instantiated under the panel once, the first time a car with a non-zero carRate is
    /// bought, as gated by PlayerManager.First_unlocked_level_c.
    /// </summary>
    public GameObject Rate;
    // button
    public Button btnBack;
    public Button btnNext;

    public Button btnNextCar;
    public Button btnPreCar;
    public Button btnBuyCar;
    public Button btnUpSpeed;
    public Button btnUpBrake;
    public Button btnUpFuel;
    public Button btnUpAcc;
    public Button btnColor;
    public Button btnUp;
    public Button btnSet;
    public Button btnShop;
    public Button btnBonus;
    public Button btnBonusStart;
    public Button btnApplyColor;
    public Button btnRemoveAds;
    public Button btnGetNos;
    public Button btnGetDiamond;
    public Button btnGetCoins;
    public Button btnGetFree;
    //临时
    public Button btnShowSign;
    public Button btnColorInit;

    //4 Color
    public Button[] btnColors;
    public Image[] imgColorlocked;

    //UI 的金币、钻石
    public Text txtPlayerCoins;
    public Text txtPlayerTickets;
    public Text txtPlayerNos;

    //UI 的车信息
    public Text txtCarCoin;
    public Text txtCarName;
    public Text txtAccUpCoins;
    public Text txtCurrentAcc;
    public Text txtNextAcc;
    public Text txtNextFuel;
    public Text txtCurrentFuel;
    public Text txtFuelUpCoins;
    public Text txtCurrentBrake;
    public Text txtNextBrake;
    public Text txtBrakeUpCoins;
    public Text txtCurrentSpeed;
    public Text txtNextSpeed;
    public Text txtSpeedUpCoins;
    public Image imgUp;
    public Image imgColor;
    public Image imgLevel;
    public Image imgCarInfoToPos;

    public Image imgSpeedUpPrice;
    public Image imgAccUpPrice;
    public Image imgFuelUpPrice;
    public Image imgBrakeUpPrice;

    public Image imgUpBrake ;
    public Image imgNextBrake ;
    public Image imgUpNos ;
    public Image imgNextNos ;
    public Image imgUpAcc ;
    public Image imgNextAcc;
    public Image imgUpSpeed;
    public Image imgNextSpeed;
    /// <summary>
    /// Text shown in place of the next value and the upgrade price once a stat has reached its top
    /// level.
    /// </summary>
    private string Max = "Max";
    /// <summary>
    /// Gates next and previous car switching. TransformPos sets it back to true after a move that
    /// reparents the car.
    /// </summary>
    private bool moveOK = true;
    /// <summary>
    /// PlayerPrefs key. A missing key reads as 1, which marks the first visit; ShowPanel writes 2
    /// after every visit, so the sign window can only open on later visits.
    /// </summary>
    private string firstVisitKey = "isfristfrist";
    public Image imgBottom;
    /// <summary>
    /// Public, but Start overwrites it with imgBottom's local position, so any value set in the
    /// Inspector is replaced.
    /// </summary>
    public Vector3 imgBottomPos ;
    private RectTransform imgBottomRct;

    /// <summary>
    /// Rest positions cached in Start. The slide animations move the panels 400 units or one screen
    /// width away and then tween them back to these values.
    /// </summary>
    private Vector3 imgUpPos;
    private RectTransform imgUpRct;

    private RectTransform imgLevelRct;
    private Vector3 imgLevelPos;

    private RectTransform txtCarNameRct;
    private Vector3 txtCarNamePos;
    private RectTransform CarnameAndrate;
    /// <summary>
    /// Lock overlay shown by the Lock setter while the displayed car is still locked.
    /// </summary>
    public RectTransform objLock;
    public Transform CarPos;
    /// <summary>
    /// Level badge sprites, indexed by the car's carRate in UpdateInfo, so carRate must stay inside
    /// this array's bounds.
    /// </summary>
    public Sprite[] carLevel;
    /// <summary>
    /// Currency icons beside the car price. UpdateInfo sets all of them to coin or dia according to
    /// the car's CoinsOrDia flag.
    /// </summary>
    public Image[] ConisOrDia;
    public Sprite coin;
    public Sprite dia;
    /// <summary>
    /// Component taken from the spawned car in ShowCar(int, Car). The colour methods paint its
    /// bodyMaterial and spoilerMaterial when those are set, so a car must be shown before any
    /// colour method runs.
    /// </summary>
    PlayShare playShare;

    /// <summary>
    /// The car model currently on display under CarPos, or null after DestroyCar.
    /// </summary>
    private GameObject CurrCarObj;
    public GameObject top;
    public Cubemap cheku;
    public ScrollingUVs scr;
    private float t;
    /// <summary>
    /// Index of the colour button clicked last, which OnBtnApplyColorClick unlocks when the player
    /// pays for it.
    /// </summary>
    private int currentcolorid;
    /// <summary>
    /// Binds each button once. The extra RegisterBtn argument is handed to the handler: 0 to 3
    /// select speed, brake, fuel or acceleration in OnUpClick, true or false pick the next or
    /// previous car, and an integer picks the shop tab.
    /// </summary>
    public override void Awake()
    {
        
        base.Awake();
        RegisterBtn(btnUpSpeed, OnUpClick, 0);
        RegisterBtn(btnUpBrake, OnUpClick, 1);
        RegisterBtn(btnUpFuel, OnUpClick, 2);
        RegisterBtn(btnUpAcc, OnUpClick, 3);

        RegisterBtn(btnBonus, OnBtnBonusClick);
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnNext, OnBtnNextClick);

        // Both arrow buttons share one handler, and the bool picks the direction.
        RegisterBtn(btnNextCar, OnBtnNextCarClick, true);
        RegisterBtn(btnPreCar, OnBtnNextCarClick, false);

        RegisterBtn(btnBuyCar, OnBtnBuyCar);

        RegisterBtn(btnGetFree, OnBtnGetFreeClick);
        RegisterBtn(btnColorInit, OnBtnColorInitClick);

        // Shop tabs as bound here: 0 for diamonds, 2 for coins and 3 for nos. The shop button
        // below opens tab 1.
        RegisterBtn(btnGetDiamond, OnOpenShopPanel,0);
        RegisterBtn(btnGetCoins, OnOpenShopPanel,2 );
        RegisterBtn(btnGetNos, OnOpenShopPanel, 3);

        RegisterBtn(btnColor, OnBtnColorClick);
        RegisterBtn(btnUp, OnBtnShowUpClick);
        RegisterBtn(btnApplyColor, OnBtnApplyColorClick);


        RegisterBtn(btnSet, OnBtnSetClick);

        RegisterBtn(btnShowSign, OnBtnShowSignClick);
        
        RegisterBtn(btnShop, () => {
            PanelBase<ShopView>.Instance.ShowShopPanel(1);
            SoundManager.Instance.PlayAudio("open");
        });

        // Each colour button passes its own index, which ColorChange uses to look up that colour's
        // lock flag on the current car.
        for (int i = 0; i < btnColors.Length; i++)
        {
            RegisterBtn(btnColors[i], ColorChange, i);
        }
    }
    /// <summary>
    /// Runs as a coroutine so the cached layout positions are read one frame after startup, not at
    /// Awake time.
    /// </summary>
    IEnumerator Start()
    {
        // In a Unity coroutine, yielding a plain value such as 1f waits a single frame, not one
        // second.
        yield return 1f;
        imgBottom.gameObject.SetActive(true);

        // The tweens in HideUp, ShowOrHideColor, OnBtnShowUpClick and UpdateInfo all use these
        // cached RectTransforms and positions. Those methods need this coroutine to have finished,
        // and the panels must be in their rest layout when it runs.
        imgBottomRct = imgBottom.GetComponent<RectTransform>();
        imgBottomPos = imgBottomRct.localPosition;

        imgUpRct = imgUp.GetComponent<RectTransform>();
        imgUpPos = imgUpRct.localPosition;
        imgLevelRct = imgLevel.GetComponent<RectTransform>();
        imgLevelPos = imgLevelRct.localPosition;
        txtCarNameRct = txtCarName.GetComponent<RectTransform>();
        txtCarNamePos = txtCarNameRct.localPosition;
        // The parent that holds the car name and rate, shown only while the upgrade panel is open.
        CarnameAndrate = txtCarName.transform.parent.GetComponent<RectTransform>();
        btnRemoveAds.GetComponent<GoodMono>().Init(18);
    }
    /// <summary>
    /// A write-only switch. Locking hides the play button, shows the lock overlay and stops camera
    /// wandering; unlocking reverses all three.
    /// </summary>
    public bool Lock
    {
        set
        {
            btnNext.gameObject.SetActive(!value);
            objLock.gameObject.SetActive(value);
            dragCamera.CanWander = !value;
        }
    }
    /// <summary>
    /// Opens the garage. It refreshes the three currency labels, animates the arrows and the sign
    /// button, spawns the current car with its info, and switches the music to BGM0 if another clip
    /// is playing.
    /// </summary>
    public void ShowPanel()
    {
        cameraRotate.enabled = true;
        CarnameAndrate.gameObject.SetActive(false);
        UIGameObject.SetActive(true);
        UpdateCoins();
        UpdateTickets();
        UpdateNos();
        imgColor.gameObject.SetActive(false);
        Vector3 signStartScale = Vector3.zero;
        Color arrowColor = Color.white;
        // Both arrows are reset to white before their colour tween starts, so the tween begins
        // from a known colour.
        btnPreCar.image.color = btnNextCar.image.color = arrowColor;
        UIAnimation.Instance.TransformColor(btnPreCar.image, arrowColor,Color.white,0.5f,0.8f);
        UIAnimation.Instance.TransformColor(btnNextCar.image, arrowColor, Color.white, 0.5f, 0.8f);

        // The sign button starts flat, with zero x scale, and is tweened to full size.
        signStartScale = new Vector3(0, 1, 1);
        RectTransform rctSign = btnShowSign.GetComponent<RectTransform>();
        
        UIAnimation.Instance.TransformScale(rctSign, signStartScale,Vector3.one ,0.3f,0.6f);
        // Spawns the car model for the current car and fills every info panel for it.
        ShowCar(CarManager.Instance.currentCar.ID, CarManager.Instance.currentCar);
        if (SoundManager.Instance != null)
        {
            // The music is restarted only when a different clip is loaded, so reopening the garage
            // does not restart BGM0.
            if (SoundManager.Instance.BgmAudioSource.clip.name != "BGM0")
            {
                SoundManager.Instance.PlayBackGroundMusic("BGM0");
            }
        }
        // Records that the back action is now in its normal state.
        GameMgr.bp = BackPanel.Normal;

        if (PanelBase<MenuView>.Instance.sign.canSign)
        {
            // With the default of 1, a first visit never opens the sign window automatically, even
            // when signing is available.
            if (UnityEngine.PlayerPrefs.GetInt(firstVisitKey, 1) != 1) 
            {
                PanelBase<MenuView>.Instance.sign.ShowSign();
            }
        }
        // Set after the check on every visit, so the next visit counts as a return visit.
        UnityEngine.PlayerPrefs.SetInt(firstVisitKey, 2);
    }

    /// <summary>
    /// Turns off the camera rotation, hides the UI and destroys the displayed car model.
    /// </summary>
    public void HidePanel()
    {
        cameraRotate.enabled = false;
        UIGameObject.SetActive(false);
        DestroyCar();
    }
    #region 点击事件
    private void OnBtnWeekClick()
    {
    }

    private void OnBtnMonthClick()
    {
    }

    private void OnBtnYearClick()
    {
    }

    private void OnBtnLevelClick()
    {
    }

    /// <summary>
    /// Hides the car root while the bonus view is open and stops camera wandering. OnBonusBtnClose
    /// and the back button undo both.
    /// </summary>
    private void OnBtnBonusClick()
    {
        SoundManager.Instance.PlayAudio("click");
        CarPos.gameObject.SetActive(false);
        Bonus.Instance.Show();
        dragCamera.CanWander = false;
    }

    /// <summary>
    /// Opens the shop on the tab bound in Awake.
    /// </summary>
    private void OnOpenShopPanel(int tab)
    {
        SoundManager.Instance.PlayAudio("click");
        PanelBase<ShopView>.Instance.ShowShopPanel(tab);
    }

    /// <summary>
    /// Reverses OnBtnBonusClick: shows the car again, hides the bonus view and lets the camera
    /// wander.
    /// </summary>
    public void OnBonusBtnClose()
    {
        CarPos.gameObject.SetActive(true);
        Bonus.Instance.Hide();
        dragCamera.CanWander = true;
    }
    /// <summary>
    /// 点击返回
    /// </summary>
    private void OnBtnBackClick()
    {
        // Back closes one layer at a time in this order: the bonus view, then the colour panel,
        // then the upgrade panel, then camera wandering. Only when none of these is active does it
        // leave for the menu.
        if (Bonus.Instance.UiGameObject.activeSelf)
        {
            CarPos.gameObject.SetActive(true);
            Bonus.Instance.Hide();
            dragCamera.CanWander = true;
        }
        else if (imgColor.gameObject.activeSelf)
        {
            // Toggling the colour panel closes it and reverts the car to its saved colour, which
            // drops any unpaid preview.
            OnBtnColorClick();
            return;
        }
        else if (imgUp.gameObject.activeSelf)
        {
            // Closes the upgrade panel and restores the play and free-coins buttons, camera
            // wandering and the camera's free target.
            SoundManager.Instance.PlayAudio("click");
            btnGetFree.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            HideUp();
            dragCamera.CanWander = true;
            cameraRotate.ClearTarget();
        }
        else if (dragCamera.CanWander)
        {
            // CanWander is true in the plain garage state, so this branch handles the ordinary
            // back press.
            dragCamera.OutCameraWander();
        }
        else
        {
            // Reached only when CanWander is false and no panel is open. The car model is
            // destroyed before the menu is shown.
            DestroyCar();
            UIGameObject.SetActive(false);
            PanelBase<MenuView>.Instance.ShowPanel();
            SoundManager.Instance.PlayAudio("click");
        }
    }
    private void OnBtnNextClick()
    {
        // A locked car cannot be played, so the map opens only for unlocked cars.
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Message_Pls_unlock_the_car_firstly));
            SoundManager.Instance.PlayAudio("wrong");
        }
        else
        {
            SoundManager.Instance.PlayAudio("click");
            HidePanel();
            PanelBase<MapView>.Instance.ShowPanel();
        }
        // Runs after either branch, whether or not the map was opened.
        CallAndroid.GetInstance.CallingAndroid("kaishi");
    }
    /// <summary>
    /// 下一辆 上一辆
    /// </summary>
    private void OnBtnNextCarClick(bool isNext)
    {
        // Clicks are ignored while moveOK is false, which TransformPos sets back to true when it
        // finishes.
        if (moveOK)
        {
            if (isNext)
            {
                ShowNextCar();

            }
            else
            {
                ShowPreCar();

            }
            SoundManager.Instance.PlayAudio("car");
        }
    }
    /// <summary>
    /// 购买当前车
    /// </summary>
    private void OnBtnBuyCar()
    {
        // CoinsOrDia true means the car is priced in coins, and false means diamonds (tickets).
        if (CarManager.Instance.currentCar.CoinsOrDia)
        {
            // A false result from GetCoins counts as not enough coins. The dialog's callback opens
            // shop tab 2, and the method returns before the car is unlocked.
            if (!PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), "Coins"), 
                    new UnityAction (()=> { 
                PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    }));
                SoundManager.Instance.PlayAudio("wrong");
                return;
            }
            UpdateCoins();
        }
        else
        {
            // Same flow for diamonds. A false result from GetTickets leads to shop tab 0.
            if (!PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.price))
            {
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), "Diamond"), 
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(0);
                    }));
                SoundManager.Instance.PlayAudio("wrong");
                return;
            }
            UpdateTickets();
        }
        // Flashes the car's "Light" child as purchase feedback while the unlock goes ahead in the
        // same frame.
        StartCoroutine(ShowCarLight());
        // Unlocks the car, and the Lock setter then hides the lock overlay and shows the play
        // button again.
        CarManager.Instance.currentCar.Locked = false;
        Lock = CarManager.Instance.currentCar.Locked;
        // A car with carRate 0 never spawns the Rate object. For other cars it spawns once
        // overall, because the flag is set right after.
        if (CarManager.Instance.currentCar.carRate != 0)
        {
            if (!PlayerManager.Instance.First_unlocked_level_c)
            {
                var RateObj = Instantiate(Rate, UIGameObject.transform);
                RateObj.transform.localPosition = Vector3.one;
                RateObj.transform.localScale = Vector3.one;
                PlayerManager.Instance.First_unlocked_level_c = true;
            }
        }
        MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_car_unlocked), CarManager.Instance.currentCar.carname));
        SoundManager.Instance.PlayAudio("unlock");
    }

    /// <summary>
    /// Blinks the car's "Light" child: off and on twice at 0.1 s steps, then off after a final 0.1
    /// s, about 0.5 s in total. Without that child it only waits 0.1 s.
    /// </summary>
    IEnumerator ShowCarLight()
    {
        // Searches only the direct children of the displayed car for an object named "Light".
        var light = CurrCarObj.transform.Find("Light");
        WaitForSeconds wfs = new WaitForSeconds(0.1f);
        if (light)
        {
            for (int i = 0; i < 2; i++)
            {
                yield return wfs ;
                light.gameObject.SetActive(false);
                yield return wfs;
                light.gameObject.SetActive(true);
            }
        }
        yield return wfs;
        if (light)
        {
            light.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 获取免费金币
    /// </summary>
    private void OnBtnGetFreeClick()
    {
        // Leaves camera wandering and blocks it before the coins are granted.
        dragCamera.OutCameraWander();
        dragCamera.CanWander = false;
        GetFreeCoins();
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    private void GetFreeCoins() 
    {
        // Adds a fixed 3000 coins and shows a message that builds the amount into the localized
        // text.
        PlayerManager.Instance.AddCoins(3000);
        UpdateCoins();
        MessageWindow.Instance.ShowMessageTusi( TextLanguageManager.GetStringByTag(TextTag.Get) + 3000 + TextLanguageManager.GetStringByTag(TextTag.Coin));
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="statIndex"></param>
    private void OnUpClick(int statIndex)
    {
        // Index values come from Awake's bindings. Any value outside 0 to 3 does nothing.
        switch (statIndex)
        {
            case 0:
                UpSpeed();
                break;
            case 1:
                UpBrake();
                break;
            case 2:
                UpFuel();
                break;
            case 3:
                UpAcc();
                break;
        }
    }
    /// <summary>
    /// 改变颜色
    /// </summary>
    private void OnBtnColorClick()
    {
        // Colour editing is refused for a locked car. OnBtnShowUpClick and the four upgrade
        // methods use the same guard.
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        SoundManager.Instance.PlayAudio("click");
        // Only one of the colour and upgrade panels is open at a time, so the upgrade panel is
        // slid away first.
        if (imgUp.gameObject.activeSelf)
        {
            HideUp();
        }
        // Opening hides the apply button until a locked colour is picked and aims the camera with
        // SetTarget(0). Closing, after UpdateCarColor has restored the saved colour, frees the
        // camera again.
        if (!imgColor.gameObject.activeSelf)
        {
            ///隐藏 点击自己已经点击过的颜色按钮
            btnApplyColor.gameObject.SetActive(false);
            ShowOrHideColor(true);
            dragCamera.CanWander = false;
            cameraRotate.SetTarget(0);
        }
        else
        {
            ///返回镜头展览车子   颜色状态
            UpdateCarColor();
            ShowOrHideColor(false);
            btnNext.gameObject.SetActive(true);

            dragCamera.CanWander = true;
            cameraRotate.ClearTarget();
        }
    }
    /// <summary>
    /// Slides the upgrade panel 400 units below its rest position and hides it after 0.3 s, while
    /// the bottom bar returns to its rest position. It restores the car arrows but not the play
    /// button, which the callers re-enable themselves.
    /// </summary>
    private void HideUp() 
    {
        CarnameAndrate.gameObject.SetActive(false);
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);

        // The upgrade panel tweens from wherever it is now, so interrupting an earlier animation
        // does not make it jump.
        UIAnimation.Instance.TransformPosition(imgUpRct, imgUpRct.localPosition, new Vector3(imgUpPos.x, imgUpPos.y - 400f, imgUpPos.z), 0.3f,.0f);
        UIAnimation.Instance.TransformPosition(imgBottomRct, imgBottomRct.localPosition, imgBottomPos,  0.3f,0.3f);
        UIAnimation.Instance.ShowOrHideGameObject(imgUpRct.gameObject, 0.3f, false);
    }
    /// <summary>
    /// 展示增幅界面
    /// </summary>
    public void OnBtnShowUpClick()
    {
        // Toggles the upgrade panel: a locked car is refused, opening aims the camera with
        // SetTarget(1), and closing restores the navigation buttons and camera wandering.
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        SoundManager.Instance.PlayAudio("click");

        // An open colour panel may show an unpaid preview, so the saved car colour is painted back
        // before switching panels.
        if (imgColor.gameObject.activeSelf)
        {
            //将当前颜色自动设成当前颜色
            UpdateCarColor();
        }
        ///show
        if (!imgUp.gameObject.activeSelf)
        {
            // While upgrading, the player cannot leave for the map or switch cars.
            btnNext.gameObject.SetActive(false);
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);

            imgUp.gameObject.SetActive(true);
            // The panel is placed 400 units below its rest position first and then slid up, while
            // the bottom bar slides 400 units down to make room.
            imgUpRct.localPosition = new Vector3(imgUpPos.x, imgUpPos.y - 400f, imgUpPos.z);
            UIAnimation.Instance.TransformPosition(imgUpRct, imgUpRct.localPosition, imgUpPos,  0.3f,0.3f);
            UIAnimation.Instance.TransformPosition(imgBottomRct, imgBottomRct.localPosition, new Vector3(imgBottomPos.x, imgBottomPos.y - 400f, imgBottomPos.z),  0.3f,0f);
            dragCamera.CanWander = false;
            CarnameAndrate.gameObject.SetActive(true);

            cameraRotate.SetTarget(1);
        }
        ///hide
        else
        {
            btnGetFree.gameObject.SetActive(true);
            btnNext.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            HideUp();
            dragCamera.CanWander = true;
            cameraRotate.ClearTarget();
        }
        // The colour panel is closed after the upgrade panel has been handled.
        if (imgColor.gameObject.activeSelf)
        {
            ShowOrHideColor(false);
        }
    }
    /// <summary>
    /// 改变颜色
    /// </summary>
    /// <param name="currentBtn">点击的那个按钮</param>
    /// <param name="colorIndex">第几个按钮</param>
    private void ColorChange(Button currentBtn, int colorIndex)
    {
        // A true colorLockeds entry means the colour is still locked. It is only previewed and the
        // apply button appears so the player can buy it. An unlocked colour is saved to
        // PlayerPrefs under Car.STR_COLOR plus the car ID and becomes the car's colour at once.
        currentcolorid = colorIndex;
        ///点击已经购买过的 要升级的 前面三个颜色 / 将颜色设为保存好的
        if (CarManager.Instance.currentCar.colorLockeds[colorIndex]) 
        {
            btnApplyColor.gameObject.SetActive(true);
        }
        else
        {
            PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, currentBtn.image.color);
            CarManager.Instance.currentCar.color = currentBtn.image.color;
        }

        // Both branches paint the preview onto the model's body and spoiler materials, when those
        // are present.
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", currentBtn.image.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", currentBtn.image.color);

        }
        // currentColor holds the previewed colour so that OnBtnApplyColorClick can save it after
        // payment.
        CarManager.Instance.currentColor = currentBtn.image.color;
        SoundManager.Instance.PlayAudio("click");
    }
    /// <summary>
    /// 点击颜色初始化
    /// </summary>
    private void OnBtnColorInitClick() 
    {
        // Restores the car's initial colour, saves it and hides the apply button, because the
        // initial colour never needs buying.
        btnApplyColor.gameObject.SetActive(false);
        PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, CarManager.Instance.currentCar.initColor);

        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.initColor);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.initColor);

        }
        CarManager.Instance.currentCar.color = CarManager.Instance.currentCar.initColor;

    }
    /// <summary>
    /// 点击购买颜色
    /// </summary>
    private void OnBtnApplyColorClick()
    {
        // A colour costs a fixed 1000 coins. On success the colour at currentcolorid is unlocked
        // and the previewed currentColor is saved as the car's colour.
        if (PlayerManager.Instance.GetCoins(1000))
        {
            CarManager.Instance.currentCar.UnColorLocked(currentcolorid);
            PreviewLabs.PlayerPrefs.SetColor(Car.STR_COLOR + CarManager.Instance.currentCar.ID, CarManager.Instance.currentColor);
            UpdateCoins();
            CarManager.Instance.currentCar.color = CarManager.Instance.currentColor;
            SoundManager.Instance.PlayAudio("paint");
            // UpdateInfo redraws the whole info area and deactivates both the colour and upgrade
            // panels. ShowOrHideColor(false) then restores the buttons and the bottom bar.
            UpdateInfo(CarManager.Instance.currentCar);
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Success));
            UpdateCarColor();
            ShowOrHideColor(false);
            btnNext.gameObject.SetActive(true);
            dragCamera.CanWander = true;
        }
        else
        {
            // If coins are short the colour is not unlocked and shop tab 2 opens. The preview
            // stays on the model until the panel is closed.
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.NOT_Enough_Coins));
            PanelBase<ShopView>.Instance.ShowShopPanel(2);
        }
    }

    /// <summary>
    /// 点击设置键
    /// </summary>
    private void OnBtnSetClick()
    {
        //显示界面
        PanelBase<SetView>.Instance.ShowSetting();
        // Camera wandering is blocked while the settings view is open.
        SoundManager.Instance.PlayAudio("click");
        dragCamera.CanWander = false;
    }
    /// <summary>
    /// 点击签到
    /// </summary>
    private void OnBtnShowSignClick()
    {
        PanelBase<MenuView>.Instance.sign.ShowSign();
        SoundManager.Instance.PlayAudio("click");
    }

    #endregion 点击事件

    #region 功能方法

    /// <summary>
    /// 金币数量更新
    /// </summary>
    public void UpdateCoins()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
    }
    public void UpdateCoinsWithAni(float waitTime)
    {
        // Starts the count from the number currently shown in the label. The label must hold a
        // plain integer, because int.Parse throws otherwise. For example, a label of "1200" with
        // Coins at 4200 counts up from 1200 to 4200 over 1 s.
        int currentCoins = int.Parse(txtPlayerCoins.text);
        UIAnimation.Instance.TransFontNum(txtPlayerCoins, currentCoins, PlayerManager.Instance.Coins,1f, waitTime);
        
    }
    public void UpdateNos()
    {
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }
    public void UpdateNosWithAni(float waitTime)
    {
        // Same counting animation for the nos label, starting from its displayed value.
        int currentNos = int.Parse(txtPlayerNos.text);
        UIAnimation.Instance.TransFontNum(txtPlayerNos, currentNos, PlayerManager.Instance.Nos, 1f, waitTime);
    }
    //* 钻石数量更新
    public void UpdateTickets()
    {
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
    }
    public void UpdateTicWithAni(float waitTime)
    {
        // Same counting animation for the diamond (tickets) label.
        int currentTickets = int.Parse(txtPlayerTickets.text);
        UIAnimation.Instance.TransFontNum(txtPlayerTickets, currentTickets, PlayerManager.Instance.Tickets, 1f, waitTime);
    }
    //* 展示车
    public void ShowCar(int id)
    {
        // Spawns a fresh model for the given prefab index. Any previous model is destroyed first,
        // so at most one car sits under CarPos.
        DestroyCar();
        GameObject car = Instantiate(GameContext.gameContext.prefabs[id].gameObject);
        // The spawned prefab carries an AI driving controller, which is switched off so the
        // showroom car stays still.
        car.GetComponent<RCC_AICarController>().enabled = false;
        CurrCarObj = car;
        // Passing false keeps the local transform, which is then reset to the origin of CarPos at
        // unit scale.
        CurrCarObj.transform.SetParent(CarPos, false);
        CurrCarObj.transform.localScale = Vector3.one;
        CurrCarObj.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 汽车坐标转换
    /// </summary>
    /// <param name="target"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="time"></param>
    /// <param name="hide">是否要销毁车</param>
    /// <param name="setParent"></param>
    /// <returns></returns>
    IEnumerator TransformPos(Transform target, Vector3 from, Vector3 to , float time,bool hide, bool setParent)
    {
        // Moves target in world space from `from` to `to` over `time` seconds. Each frame adds
        // Time.deltaTime and lerps by timer/time; with time = 0.5 at 60 fps this takes about 30
        // frames.
        float timer = 0f;
        while (timer < time)
        {
            // Waits one frame per step, as in Start.
            yield return (1f);   
            timer += Time.deltaTime;
            // Vector3.Lerp clamps its ratio to 1, so the last frame, where timer can overshoot
            // time, still lands exactly on `to`.
            target.position = Vector3.Lerp(from, to, timer / time);
        }
        // Destroys the model that was current before this move. It runs ahead of the setParent
        // branch, which replaces CurrCarObj.
        if (hide)
        {
            Destroy(CurrCarObj);
        }
        // Adopts the moved object as the displayed car, parents it under CarPos and allows car
        // switching again.
        if (setParent)
        {
            CurrCarObj = target.gameObject;
            CurrCarObj.transform.parent = CarPos;
            moveOK = true;
        }
    }

    /// <summary>
    /// 更新详细数据
    /// </summary>
    /// <param name="car"></param>
    public void UpdateInfo(Car car)
    {
        // The level badge starts one screen width to the left and the name one screen width to the
        // right. Both slide back to their rest positions over 0.3 s.
        imgLevelRct.localPosition = new Vector3(imgLevelPos.x - Screen.width, imgLevelPos.y, imgLevelPos.z);
        txtCarNameRct.localPosition = new Vector3(txtCarNamePos.x + Screen.width, txtCarNamePos.y, txtCarNamePos.z);

        txtCarName.text = car.carname;
        txtCarCoin.text = car.price.ToString();
        UIAnimation.Instance.TransformPosition(imgLevelRct, imgLevelRct.localPosition, imgLevelPos, 0.3f,0f);
        UIAnimation.Instance.TransformPosition(txtCarNameRct, txtCarNameRct.localPosition, txtCarNamePos,  0.3f,0f);

        UpdateBasicsCarInfo(car);
        // The badge sprite is chosen by the car's rate, cast to an index into carLevel.
        imgLevel.sprite = carLevel[(int)car.carRate];
        imgUp.gameObject.SetActive(false); 
        imgColor.gameObject.SetActive(false);
        // One icon decides the currency shown for the car price: coin when CoinsOrDia is true,
        // otherwise diamond.
        Sprite priceIcon = car.CoinsOrDia ? coin : dia;
        for (int i = 0; i < ConisOrDia.Length; i++)
        {
            ConisOrDia[i].sprite = priceIcon;
        }

        // Updating Lock last makes the lock overlay and the play button match this car.
        Lock = car.Locked;
    }
    /// <summary>
    /// 升级车参数 img img.sprite 根据service中的txt修改的参数以及是否达到最大值
    /// sprite 根据是否是金币或者钻石转换成按钮上所需要的金币或者钻石
    /// </summary>
    /// <param name="car"></param>
    public void UpdateBasicsCarInfo(Car car) 
    {
        // Bar fill is the stat divided by a fixed ceiling: 400 for speed, 10000 for brake and
        // acceleration, 50 for fuel. For example, a max speed of 200 gives a half-filled bar.
        // Image.fillAmount clamps to the range 0 to 1, so stats above a ceiling show a full bar.
        imgUpSpeed.fillAmount = car.CurrentMaxSpeed / 400f;
        imgUpBrake.fillAmount = car.CurrentBrake / 10000f;
        imgUpNos.fillAmount = car.CurrentFuel / 50f;
        imgUpAcc.fillAmount = car.CurrentAcc / 10000f;

        imgNextAcc.fillAmount = car.NextAcc / 10000f;
        imgNextNos.fillAmount = car.NextFuel / 50f;
        imgNextBrake.fillAmount = car.NextBrake / 10000f;
        imgNextSpeed.fillAmount = car.NextMaxSpeed / 400f;


        // Each upgrade shows its own currency icon. SetNativeSize resizes the image after the swap
        // because the coin and diamond sprites may differ in size.
        imgSpeedUpPrice.sprite = car.NextSpeedCoinOrDiamond ? coin : dia;
        imgAccUpPrice.sprite = car.NextAccCoinsOrDiamond ? coin : dia;
        imgBrakeUpPrice.sprite = car.NextBrakeCoinsOrDiamond ? coin : dia;
        imgFuelUpPrice.sprite = car.NextFuelCoinsOrDiamond ? coin : dia;
        imgSpeedUpPrice.SetNativeSize();
        imgAccUpPrice.SetNativeSize();
        imgBrakeUpPrice.SetNativeSize();
        imgFuelUpPrice.SetNativeSize();
        if (!car.SpeedMax)
        {
            // Speed is displayed at 1.5 times the stored value; for example, 200 is shown as
            // "300". The bar above uses the unscaled value.
            txtCurrentSpeed.text = (car.CurrentMaxSpeed * 1.5f).ToString();
            txtNextSpeed.text = (car.NextMaxSpeed * 1.5f).ToString();
            txtSpeedUpCoins.text = car.NextSpeedPrice.ToString();
        }
        else
        {
            txtCurrentSpeed.text = (car.CurrentMaxSpeed * 1.5f).ToString();
            // At the top level the current value is still shown, but the next value and the price
            // read "Max".
            txtNextSpeed.text = Max;
            txtSpeedUpCoins.text = Max;
        }




        if (!car.BrakeMax)
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = car.NextBrake.ToString();
            txtBrakeUpCoins.text = car.NextBrakePrice.ToString();
        }
        else
        {
            txtCurrentBrake.text = car.CurrentBrake.ToString();
            txtNextBrake.text = Max;
            txtBrakeUpCoins.text = Max;
        }




        if (!car.FuelMax)
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = car.NextFuel.ToString();
            txtFuelUpCoins.text = car.NextFuelPrice.ToString();
        }
        else
        {
            txtCurrentFuel.text = car.CurrentFuel.ToString();
            txtNextFuel.text = Max;
            txtFuelUpCoins.text = Max;
        }




        if (!car.AccMax)
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = car.NextAcc.ToString();
            txtAccUpCoins.text = car.NextAccPrice.ToString();
        }
        else
        {
            txtCurrentAcc.text = car.CurrentAcc.ToString();
            txtNextAcc.text = Max;
            txtAccUpCoins.text = Max;
        }
    }
    /// <summary>
    /// 销毁车
    /// </summary>
    public void DestroyCar()
    {
        // Clears the reference as well, so later checks see no displayed car. Calling this twice
        // is harmless.
        if (null != CurrCarObj)
        {
            Destroy(CurrCarObj);
            CurrCarObj = null;
        }
    }
    /// <summary>
    /// show==true 显示颜色选择  
    /// </summary>
    /// <param name="show"></param>
    public void ShowOrHideColor(bool show)
    {
        // Hiding deactivates the colour panel at once and restores the navigation buttons and the
        // bottom bar.
        if (!show)
        {
            imgColor.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(true);
            btnPreCar.gameObject.SetActive(true);
            btnNextCar.gameObject.SetActive(true);
            UIAnimation.Instance.TransformPosition(imgBottomRct, imgBottomRct.localPosition, imgBottomPos, 0.3f, 0f);
        }
        else
        {
            btnPreCar.gameObject.SetActive(false);
            btnNextCar.gameObject.SetActive(false);
            btnNext.gameObject.SetActive(false);
            // Each lock icon mirrors the current car's colour lock flag at the same index, so
            // colorLockeds needs at least as many entries as imgColorlocked.
            for (int i = 0; i < imgColorlocked.Length; i++)
            {
                imgColorlocked[i].gameObject.SetActive(CarManager.Instance.currentCar.colorLockeds[i]);
            }
            // Showing slides the bottom bar 400 units down and then reveals the colour panel.
            UIAnimation.Instance.TransformPosition(imgBottomRct, imgBottomRct.localPosition, new Vector3(imgBottomPos.x, imgBottomPos.y - 400f, imgBottomPos.z), 0.3f, 0f);
            UIAnimation.Instance.ShowOrHideGameObject(imgColor.gameObject, 0.3f, true);
        }
        // The camera can wander only while the colour panel is closed.
        dragCamera.CanWander = !show;

    }
    public void StartUpdateSignTime()
    {
        // Starts the coroutine by name, which must match an IEnumerator method available on this
        // component.
        StartCoroutine("UpdateSignTime");
    }
    #endregion 功能方法

    #region 升级汽车
    /// <summary>
    /// 最大速度
    /// </summary>
    private void UpSpeed()
    {
        // Each upgrade is refused for a locked car or a stat already at its top level, with a
        // message and the "wrong" sound.
        if (CarManager.Instance.currentCar .Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        if (CarManager.Instance.currentCar.SpeedMax) 
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Highest_Level));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        // The per-level currency flag picks coins or diamonds. A successful GetCoins or GetTickets
        // pays for the level.
        if (CarManager.Instance.currentCar.NextSpeedCoinOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextSpeedPrice))
            {
                // The level is raised before UpdateBasicsCarInfo, so the bars, labels and price
                // show the new level and the price of the one after it.
                CarManager.Instance.currentCar.SpeedLevel += 1;
                int level = CarManager.Instance.currentCar.SpeedLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                // The coin branch formats the message with the new level and that value plus 1;
                // for example, going from 2 to 3 passes 3 and 4.
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Coin)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    }));
            }
        }
        else
        {
            // The diamond path mirrors the coin path. When diamonds are short, shop tab 0 opens.
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextSpeedPrice))
            {
                CarManager.Instance.currentCar.SpeedLevel += 1;
                int level = CarManager.Instance.currentCar.SpeedLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                // This branch passes the new level minus 1 and the new level; for example, going
                // from 2 to 3 passes 2 and 3.
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level -1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Diamond)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(0);
                    }));
            }
        }
        // Reached after a successful or failed purchase, but not after the early returns for a
        // locked or maxed car.
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 刹车
    /// </summary>
    private void UpBrake()
    {
        // Same flow as UpSpeed, for the brake stat, its BrakeMax flag and its price.
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        if (CarManager.Instance.currentCar.BrakeMax) 
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Highest_Level));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        // Coins or diamonds are chosen by NextBrakeCoinsOrDiamond.
        if (CarManager.Instance.currentCar.NextBrakeCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextBrakePrice))
            {
                CarManager.Instance.currentCar.BrakeLevel += 1;
                int level = CarManager.Instance.currentCar.BrakeLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Coin)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    }));
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextBrakePrice))
            {
                CarManager.Instance.currentCar.BrakeLevel += 1;
                int level = CarManager.Instance.currentCar.BrakeLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                // As in UpSpeed, the diamond message passes the new level minus 1 and the new
                // level.
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level - 1, level));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Diamond)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(0);
                    }));
            }
        }
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 涡轮
    /// </summary>
    private void UpFuel()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        if (CarManager.Instance.currentCar.FuelMax) 
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Highest_Level));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        // Same flow for fuel. Both currency branches here pass the new level and that value plus 1
        // to the message.
        if (CarManager.Instance.currentCar.NextFuelCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextFuelPrice))
            {
                CarManager.Instance.currentCar.FuelLevel += 1;
                int level = CarManager.Instance.currentCar.FuelLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Coin)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    }));
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextFuelPrice))
            {
                CarManager.Instance.currentCar.FuelLevel += 1;
                int level = CarManager.Instance.currentCar.FuelLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                // For example, going from 4 to 5 passes 5 and 6.
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Diamond)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(0);
                    }));
            }
        }
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }

    /// <summary>
    /// 加速
    /// </summary>
    private void UpAcc()
    {
        if (CarManager.Instance.currentCar.Locked)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Locked));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        if (CarManager.Instance.currentCar.AccMax) 
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Highest_Level));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }

        // Same flow for acceleration. Both branches pass the new level and that value plus 1 to
        // the message.
        if (CarManager.Instance.currentCar.NextAccCoinsOrDiamond)
        {
            if (PlayerManager.Instance.GetCoins(CarManager.Instance.currentCar.NextAccPrice))
            {
                CarManager.Instance.currentCar.AccLevel += 1;
                int level = CarManager.Instance.currentCar.AccLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateCoins();
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Coin)),
                    new UnityAction( ()=> {
                PanelBase<ShopView>.Instance.ShowShopPanel(2);
                    }));
            }
        }
        else
        {
            if (PlayerManager.Instance.GetTickets(CarManager.Instance.currentCar.NextAccPrice))
            {
                CarManager.Instance.currentCar.AccLevel += 1;
                int level = CarManager.Instance.currentCar.AccLevel;
                UpdateBasicsCarInfo(CarManager.Instance.currentCar);
                UpdateTickets();
                // The message uses the same numbers as the coin branch above.
                MessageWindow.Instance.ShowMessageTusi(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageTwoParameter_Succeed_in_upgrading_to_level), level, level + 1));
                SoundManager.Instance.PlayAudio("upgrade");
            }
            else
            {
                SoundManager.Instance.PlayAudio("wrong");
                MessageWindow.Instance.ShowMessageTangKuang(string.Format(TextLanguageManager.GetStringByTag(TextTag.MessageOneParameter_Insufficient_want_to_buy), TextLanguageManager.GetStringByTag(TextTag.Diamond)),
                    new UnityAction(() => {
                PanelBase<ShopView>.Instance.ShowShopPanel(0);
                    })) ;
            }
        }
        CallAndroid.GetInstance.CallingAndroid("JniInit");
    }
    #endregion 升级汽车

    #region 进游戏展示车子
    private void ShowCar(int id, Car carInfo)
    {

        // Spawns the model first, because PlayShare, the cubemap and the colour all apply to the
        // new CurrCarObj.
        ShowCar(id);
        // The prefab must carry a PlayShare component, which supplies the reflection cubemap
        // target and the materials that get painted.
        playShare = CurrCarObj.GetComponent<PlayShare>();
        playShare.SetCubeMap(cheku);
        // Starts from the car's saved colour, so a preview left from the previous car does not
        // carry over.
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
        if (scr)
        {
            scr.SetColor(CarManager.Instance.currentColor); 
        }
        UpdateCarColor();
        UpdateInfo(carInfo);
    }
    /// <summary>
    /// 展示下一辆 展示上一辆
    /// </summary>
    private void ShowNextCar()
    {
        // C# evaluates arguments left to right, so currentCar is read after GetNextCar has run.
        ShowCar(CarManager.Instance.GetNextCar().ID, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    private void ShowPreCar()
    {
        // Same for the previous car. currentCar is read after GetPreCar returns.
        ShowCar(CarManager.Instance.GetPreCar().ID, CarManager.Instance.currentCar);
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    /// <summary>
    /// 镜头展览车子   颜色状态
    /// </summary>
    public void UpdateCarColor()
    {
        // Paints the saved colour of the current car onto the model and resets currentColor to
        // match, which discards any unpaid preview.
        if (playShare.bodyMaterial)
        {
            playShare.bodyMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        if (playShare.spoilerMaterial)
        {
            playShare.spoilerMaterial.SetColor("_DiffuseColor", CarManager.Instance.currentCar.color);
        }
        CarManager.Instance.currentColor = CarManager.Instance.currentCar.color;
    }
    #endregion 进游戏展示车子


    public void EnterCameraWander()
    {
        // Entering free camera mode hides the bottom bar, navigation, free-coins and bonus buttons
        // and the top bar. The drag surface is moved to the last sibling so it draws above the
        // rest of the UI.
        imgBottom.gameObject.SetActive(false); 
        btnPreCar.gameObject.SetActive(false);
        btnNextCar.gameObject.SetActive(false);
        btnNext.gameObject.SetActive(false);
        btnGetFree.gameObject.SetActive(false);
        btnBonus.gameObject.SetActive(false);
        top.SetActive(false);
        dragCamera.gameObject.GetComponent<RectTransform>().SetAsLastSibling();
    }
    public void ExitCameraWander()
    {
        imgBottom.gameObject.SetActive(true);
        


        btnBonus.gameObject.SetActive(true);
        btnPreCar.gameObject.SetActive(true);
        btnNextCar.gameObject.SetActive(true);
        btnNext.gameObject.SetActive(true);
        btnGetFree.gameObject.SetActive(true);
        top.SetActive(true);
        // Moving the drag surface back to the first sibling puts the restored UI above it again.
        dragCamera.gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
    }
}
