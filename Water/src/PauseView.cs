/*
 * Runs the in-race pause panel and the Nos offer that shares it. ShowPanel and ShowGetNos open
 * either mode and call GameMgr.GamePause(false). Resume plays pauseAni and, when it finishes,
 * hides the panel, reopens GameView and calls GamePause(true). The sliders and the control and
 * camera buttons write into SetManager, and leaving restores audio and time scale before loading.
 * Awake also picks the CanvasScaler match mode from the screen aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PauseView : PanelBase<PauseView>
{
    public Button btnResume;
    public Button btnMenu;
    public Button btnRestart;
    public GoodMono btnNos1, btnNos2, btnNos3;
    public Button btnGray, btnArrow;
    public Button btnGetFreeNos, btnNosResume, btnGetFreeNosP;
    public Button btnOutCar, btnInCar;
    public Image imgNos, imgPause;
    public Image imgNoSet1, imgNoSet0;
    public GameObject Load;
    public Slider musicSlider, soundSlider;
    public PauseAni pauseAni;

    public override void Awake()
    {
        base.Awake();
        TextLanguageManager.Clear();
        RegisterBtn(btnResume,OnBtnResumeClick);
        // Menu passes true to load the Garage; Restart passes false to reload the current scene.
        RegisterBtn(btnMenu,OnBtnLoadScene,true);
        RegisterBtn(btnRestart,OnBtnLoadScene,false);
        RegisterBtn(btnGray, OnBtnControllChange,ControlType.G);
        RegisterBtn(btnArrow, OnBtnControllChange,ControlType.A);
        // In-car sends camera value 1 and out-car sends 0; SetCamera maps 0 to TPS and 1 to FPS.
        RegisterBtn(btnInCar, OnBtnCameraChange,1);
        RegisterBtn(btnOutCar, OnBtnCameraChange,0);
        RegisterBtn(btnGetFreeNos, OnBtnGetFreeNosClick);
        RegisterBtn(btnGetFreeNosP, OnBtnGetFreeNosClick);
        RegisterBtn(btnNosResume, OnBtnResumeClick);
        float referenceWidth = 1280;
        float referenceHeight = 720;
        float screenHeight = 0;
        float screenWidth = 0;
        float result = 0;
        screenWidth = Screen.width;
        screenHeight = Screen.height;

        // The reference aspect is 1280/720, about 1.78. A narrower 4:3 screen (about 1.33) gives a
        // result of about 1.33 and matches width (0). An equal or wider screen, such as 2340x1080
        // (about 2.17), leaves result at 0 and matches height (1).
        float referenceAspect = referenceWidth / referenceHeight;
        float screenAspect = (screenWidth / screenHeight);
        if (screenAspect < referenceAspect)
        {
            result = referenceAspect / screenAspect;
        }
        // Requires a CanvasScaler on the parent object.
        CanvasScaler scaler = transform.parent.GetComponent<CanvasScaler>();
        if (result == 0)
        {
            scaler.matchWidthOrHeight = 1;
        }
        else
        {
            scaler.matchWidthOrHeight = 0;
        }
    }
    public void Init()
    {
        btnNos1.Init(15);
        btnNos2.Init(16);
        btnNos3.Init(17);
    }
    void OnBtnControllChange(int controlType)
    {
        // Stores the choice, recolors the two buttons, then switches InputSystem to the stored
        // value.
        SetManager.Instance.ControlType = controlType;
        UpdateImageControll(controlType);
        InputSystem.Instance.SwitchController(SetManager.Instance.ControlType);
    }
    void UpdateCamera(int cameraType)
    {


        switch (cameraType)
        {
            case 0:
                // The marker goes on the button opposite to the camera value: 0 marks the in-car
                // button, 1 the out-car button.
                imgNoSet1.transform.position = btnInCar.transform.position;
                break;
            case 1:
                imgNoSet1.transform.position = btnOutCar.transform.position;
                break;
        }

    }
    void OnBtnCameraChange(int camera)
    {
        SoundManager.Instance.PlayAudio("confirm");
        SetManager.Instance.CameraType = camera;
        UpdateCamera(SetManager.Instance.CameraType);

    }
    void OnBtnGetFreeNosClick()
    {
        PlayerManager.Instance.AddNos(3);
        MessageWindow.Instance.ShowMessageTusi("Get 3 Nos");

        for (int i = 0; i < 3; i++)
        {
            GameInfoView.Instance.txtNos[i].text = PlayerManager.Instance.Nos.ToString();
        }
    }
    void OnBtnResumeClick()
    {

        imgPause.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(false);
        // Panel teardown waits for pauseAni to finish, while the slider volumes are saved right
        // away.
        pauseAni.Show(() =>
        {
            HidePanel();
            GameView.Instance.ShowPanel();
            GameMgr.Instance.GamePause(true);
        });
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
        SoundManager.Instance.PlayAudio("confirm");
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }
    void OnBtnLoadScene(bool toGarage)
    {
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;
        // Time.timeScale is global and survives scene loads, so it is reset to 1 before either
        // load.
        Time.timeScale = 1;
        // Re-enables every AudioSource, since ShowGetNos disables them all, then turns off the
        // player's engine sound before the scene changes.
        AudioSource[] audioSources = Object.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].enabled = true;
        }
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = false;
        if (toGarage)
            SceneManager.LoadScene("Garage");
        else
        {
            // Restart shows the Load object before reloading the active scene.
            Load.SetActive(true);
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        Singlezy<CallAndroid>.GetInstance.CallingAndroid("JniInit");
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        imgPause.gameObject.SetActive(true);
        imgNos.gameObject.SetActive(false);
        GameMgr.Instance.GamePause(false);
        // The panel opens with the stored camera, control and volume settings applied to its
        // buttons and sliders.
        UpdateCamera(SetManager.Instance.CameraType);
        UpdateImageControll(SetManager.Instance.ControlType);
        ShowSet(SetManager.Instance.MusicVolume, SetManager.Instance.SoundVolume);
    }
    public void ShowGetNos()
    {
        UIGameObject.SetActive(true);
        // Disables every AudioSource in the scene while the Nos offer is up; HidePanel and
        // OnBtnLoadScene turn them back on.
        AudioSource[] audioSources = Object.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].enabled = false;
        }
        imgPause.gameObject.SetActive(false);
        imgNos.gameObject.SetActive(true);
        GameMgr.Instance.GamePause(false);
    }
    public void HidePanel()
    {
        
        UIGameObject.SetActive(false);
        SoundManager.Instance.BGMVolume = SetManager.Instance.MusicVolume;
        GameMgr.Instance.gameControll.playerCarControll.engineSoundOn.enabled = true;
        // Disabling a source stops it, so looping sources are started again with Play after being
        // re-enabled; one-shot sources stay silent.
        AudioSource[] audioSources = Object.FindObjectsOfType<AudioSource>();
        for (int i = 0; i < audioSources.Length; i++)
        {
            audioSources[i].enabled = true;
            if (audioSources[i].loop)
            {
                audioSources[i].Play();
            }
            
        }
    }
    void ShowSet(float mv, float sv)
    {
        musicSlider.value = mv;
        soundSlider.value = sv;
    }
    void UpdateImageControll(int controlType)
    {
        switch (controlType)
        {
            case ControlType.G:
                btnGray.image.color = Color.white;
                // The selected scheme's button is white and the other is gray at 124/255 (about
                // 0.49) per channel.
                btnArrow.image.color = new Color(124.0f / 255, 124.0f / 255, 124.0f / 255, 1);
                break;
            case ControlType.A:
                btnGray.image.color = new Color(124.0f / 255, 124.0f / 255, 124.0f / 255, 1);
                btnArrow.image.color = Color.white;
                break;
        }
    }
    void UpdateTextCamera(int i)
    {
    }
    public void SetCamera()
    {
        // Applies the stored camera type, 0 as third-person and 1 as first-person; any other value
        // changes nothing.
        switch (SetManager.Instance.CameraType)
        {
            case 0:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.TPS;
                break;
            case 1:
                RCC_Camera.Instance.cameraMode = RCC_Camera.CameraMode.FPS;
                break;
        }
    }
    public void SetController()
    {
        // Any value other than G or A leaves the controller unchanged.
        switch (SetManager.Instance.ControlType)
        {
            case ControlType.G:
                InputSystem.Instance.SwitchController(ControlType.G);
                break;
            case ControlType.A:
                InputSystem.Instance.SwitchController(ControlType.A);
                break;
        }
    }
}
