/*
 * Drives the main menu panel: Awake wires every button and picks how the canvas scales. Start
 * resets the game config and calls ShowPanel, which either shows the menu with a preview car or,
 * based on GameMgr.bp, opens the cars or map panel a frame later. Play hides the menu, moves the
 * camera out and, after 0.2 s, destroys the preview car held in carclone and opens the cars panel.
 * The language buttons write SetManager.Instance.Language, and UpdateImgLanguage mirrors that
 * setting in the flag image and button tints.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MenuView : PanelBase<MenuView> {
    public Button btnMore;
    public Button btnPlay;
    public Button btnExit;
    public Button btnOpenWeb;
    public Button btnShare;
    public Button btnRate;
    
    public Button btnSelecteLanguage;
    public Button btnLgGerman;
    public Button btnLgFrench;
    public Button btnLgSpainish;
    public Button btnLgArabic;
    public Button btnLgRussian;
    public Button btnLgPortuguese;
    public Button btnLgJapanese;
    public Button btnLgKorean;
    public Button btnLgEnglish;
    public Image imgCurrentLanguage;
    public Image imgLanguages;

    public Text txtTapToPlay;
    public MessageWindow messageWindow;
    public Sign sign;
    public DragCamera dragCamera;
    public Transform carpos;
    /// <summary>
    /// Preview car that ShowPanel creates in the Normal case; ShowCarsView destroys it when Play is
    /// pressed.
    /// </summary>
    GameObject carclone;
    public override void Awake() {
        base.Awake();
        TextLanguageManager.Clear();
        // The language list starts closed; OnBtnSelectLanguageClick toggles it open and shut.
        imgLanguages.gameObject.SetActive(false);
        RegisterBtn(btnMore, OnBtnMoreClick);
        RegisterBtn(btnExit, OnBtnExitClick);
        RegisterBtn(btnOpenWeb, () =>
        {
            Application.OpenURL("https://www.racing-games.example/");
        });
        RegisterBtn(btnSelecteLanguage, OnBtnSelectLanguageClick);
        RegisterBtn(btnPlay, OnBtnPlayClick);
        // Play stays disabled until the SetBtnPlay coroutine started in Start re-enables it half a
        // second later.
        btnPlay.interactable = false;

        // Each language button passes its own LanguageType to ChangeLanguage through the
        // three-argument RegisterBtn overload.
        RegisterBtn(btnLgGerman, ChangeLanguage, LanguageType.German);
        RegisterBtn(btnLgFrench, ChangeLanguage, LanguageType.French);
        RegisterBtn(btnLgSpainish, ChangeLanguage, LanguageType.Spainish);
        RegisterBtn(btnLgArabic, ChangeLanguage, LanguageType.Arabic);
        RegisterBtn(btnLgRussian, ChangeLanguage, LanguageType.Russian);
        RegisterBtn(btnLgPortuguese, ChangeLanguage, LanguageType.Portuguese);
        RegisterBtn(btnLgJapanese, ChangeLanguage, LanguageType.Japanese);
        RegisterBtn(btnLgKorean, ChangeLanguage, LanguageType.Korean);
        RegisterBtn(btnLgEnglish, ChangeLanguage, LanguageType.English);

        messageWindow.Init();
        sign.Init();
        #region 当屏幕比例发生变化，取消完全匹配
        float defW = 1280;
        float defH = 720;
        //长宽比
        float devW = 0;
        float devH = 0;
        float devP = 0;
        float docP = 0;
        float zoomP = 0;
        devW = Screen.width;
        devH = Screen.height;
        devP = devW / devH;
        docP = defW / defH;
        // zoomP stays 0 unless the screen is narrower than 1280:720 (about 1.78). Example:
        // 1024x768 gives devP 1.33, zoomP 1.33, so the scaler matches width (0); 2340x1080 gives
        // devP 2.17, zoomP 0, so it matches height (1).
        if (devP < docP)
        {
            zoomP = docP / devP;
        }
        // The CanvasScaler must be on this panel's parent; if it is missing, GetComponent returns
        // null and the assignments below fail.
        CanvasScaler canvasScaler = base.transform.parent.GetComponent<CanvasScaler>();
        if (zoomP == 0)
        {
            canvasScaler.matchWidthOrHeight = 1f;
        }
        else
        {
            canvasScaler.matchWidthOrHeight = 0;
        }
        #endregion
    }
    void Start() {
        // The config is reset before ShowPanel so that the menu starts from default game settings.
        GameContext.gameContext.gameConfig.Reset();
        ShowPanel();
        StartCoroutine(SetBtnPlay(true));
    }
    /// <summary>
    /// Waits 0.5 s before setting interactable, so a press right after the menu appears or after a
    /// click is ignored.
    /// </summary>
    IEnumerator SetBtnPlay(bool interactable) {
        yield return new WaitForSeconds(.5f);
        btnPlay.interactable = interactable;
    }
    void OnBtnPlayClick() {
        // Disabling Play at once stops a second press from starting the sequence twice; SetBtnPlay
        // turns it back on after 0.5 s.
        btnPlay.interactable = false;
        StartCoroutine(SetBtnPlay(true));
        SoundManager.Instance.PlayAudio("start");
        HidePanel();
        dragCamera.OutCameraWander();
        // The cars panel opens 0.2 s later, after the preview car has been destroyed.
        StartCoroutine(ShowCarsView());
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("kaishi");
    }
    IEnumerator ShowCarsView() {
        yield return new WaitForSeconds(.2f);
        Destroy(carclone);
        PanelBase<CarsView>.Instance.ShowPanel();
    }
    /// <summary>
    /// 更多按钮
    /// </summary>
    void OnBtnMoreClick() {
    }

    void OnBtnExitClick() {
        SoundManager.Instance.PlayAudio("click");
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("tuichu");
    }

    /// <summary>
    /// Resets all nine language buttons to white, then tints the button for the current language
    /// grey and copies its sprite into imgCurrentLanguage. Chinese shows the English flag and
    /// English button, and any other unlisted value shows the English flag but leaves every button
    /// white.
    /// </summary>
    void UpdateImgLanguage() {
        Color selectedColor = new Color32(109,109,109, 255);
        btnLgGerman.image.color = Color.white;
        btnLgFrench.image.color = Color.white;
        btnLgSpainish.image.color = Color.white;
        btnLgArabic.image.color = Color.white;
        btnLgRussian.image.color = Color.white;
        btnLgPortuguese.image.color = Color.white;
        btnLgJapanese.image.color = Color.white;
        btnLgKorean.image.color = Color.white;
        btnLgEnglish.image.color = Color.white;

        switch (SetManager.Instance.Language) {
            case LanguageType.English:
                imgCurrentLanguage.sprite = btnLgEnglish.image.sprite;
                btnLgEnglish.image.color = selectedColor;
                break;
            case LanguageType.Chinese:
                imgCurrentLanguage.sprite = btnLgEnglish.image.sprite;
                btnLgEnglish.image.color = selectedColor;
                break;
            case LanguageType.French:
                imgCurrentLanguage.sprite = btnLgFrench.image.sprite;
                btnLgFrench.image.color = selectedColor;
                break;
            case LanguageType.Spainish:
                imgCurrentLanguage.sprite = btnLgSpainish.image.sprite;
                btnLgSpainish.image.color = selectedColor;
                break;
            case LanguageType.Portuguese:
                imgCurrentLanguage.sprite = btnLgPortuguese.image.sprite;
                btnLgPortuguese.image.color = selectedColor;
                break;
            case LanguageType.German:
                imgCurrentLanguage.sprite = btnLgGerman.image.sprite;
                btnLgGerman.image.color = selectedColor;
                break;
            case LanguageType.Russian:
                imgCurrentLanguage.sprite = btnLgRussian.image.sprite;
                btnLgRussian.image.color = selectedColor;
                break;
            case LanguageType.Arabic:
                imgCurrentLanguage.sprite = btnLgArabic.image.sprite;
                btnLgArabic.image.color = selectedColor;
                break;
            case LanguageType.Japanese:
                imgCurrentLanguage.sprite = btnLgJapanese.image.sprite;
                btnLgJapanese.image.color = selectedColor;
                break;
            case LanguageType.Korean:
                imgCurrentLanguage.sprite = btnLgKorean.image.sprite;
                btnLgKorean.image.color = selectedColor;
                break;
            default:
                imgCurrentLanguage.sprite = btnLgEnglish.image.sprite;
                break;
        }
    }

    /// <summary>
    /// Stores the choice and refreshes the flag, then calls OnBtnSelectLanguageClick, which closes
    /// the list (it was open for this click) and plays the click sound.
    /// </summary>
    void ChangeLanguage(LanguageType lt) {
        SetManager.Instance.Language = lt;
        UpdateImgLanguage();
        OnBtnSelectLanguageClick();
    }

    void OnBtnSelectLanguageClick() {
        imgLanguages.gameObject.SetActive(!imgLanguages.gameObject.activeSelf);
        SoundManager.Instance.PlayAudio("click");
    }

    /// <summary>
    /// timeScale is reset to 1 in case the previous screen changed it. GameMgr.bp decides whether
    /// the menu itself shows or another panel reopens.
    /// </summary>
    public void ShowPanel() {      
        UpdateImgLanguage();
        Time.timeScale = 1;
        switch (GameMgr.bp)
        {
            case BackPanel.Normal:                
                UIGameObject.SetActive(true);
                dragCamera.CameraWander();

                // Prefabs are indexed by the current car's ID, so that ID must be a valid index
                // into GameContext.gameContext.prefabs. The AI controller is disabled so the clone
                // does not run as an AI car.
                GameObject carView = Instantiate(GameContext.gameContext.prefabs[CarManager.Instance.currentCar.ID].gameObject);
                carView.GetComponent<RCC_AICarController>().enabled = false;
                carclone = carView;
                // SetParent with false keeps the local transform values, which are then reset so
                // the car sits exactly at carpos at unit scale.
                carView.transform.SetParent(carpos, false);
                carView.transform.localScale = Vector3.one;
                carView.transform.localPosition = Vector3.zero;
                break;
            // In this case and the ones below, the menu UI is not activated; the target panel
            // opens one frame later.
            case BackPanel.Cars:              
                StartCoroutine(ShowCars());         
                break;
            case BackPanel.NextCar:
                // Advances to the next car before reopening the cars panel.
                CarManager.Instance.currentCar = CarManager.Instance.GetNextCar();                
                     StartCoroutine(ShowCars());                    
                break;
            case BackPanel.CarUP:                
                StartCoroutine(ShowCars());
                break;
            case BackPanel.Gift:            
                StartCoroutine(ShowCars());
                break;
            case BackPanel.Map:                
                StartCoroutine(ShowMap());
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// yield return 1 waits one frame before showing the cars panel.
    /// </summary>
    IEnumerator ShowCars() {
        yield return 1;
        PanelBase<CarsView>.Instance.ShowPanel();
    }
    IEnumerator ShowMap() {
        yield return 1;     
        PanelBase<MapView>.Instance.ShowPanelSelectedMap();
    }
    public void HidePanel() {
        UIGameObject.SetActive(false);
    }

    /// <summary>
    /// Pulses txtTapToPlay between sizes 25 and 35: time rises toward 0.5 s, then falls back.
    /// Example: time 0.25 gives Lerp(25, 35, 0.5) = 30. Lerp clamps, so the size reaches 35 once
    /// time passes 0.5 and add then flips to false.
    /// </summary>
    IEnumerator TextAni() {
        float time = 0;
        bool add = false;
        txtTapToPlay.fontSize = 25;

        while (true) {
            if (txtTapToPlay.fontSize == 25) {
                add = true; //smail start fonts
            } else if (txtTapToPlay.fontSize == 35) {
                add = false; //big start fonts
            }
            if (add) {
                time += Time.deltaTime;
            } else {
                time -= Time.deltaTime;
            }
            txtTapToPlay.fontSize = (int)Mathf.Lerp(25, 35, time / .5f);
            yield return 1;
        }
    }
}
