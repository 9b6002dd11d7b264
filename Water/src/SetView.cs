/*
 * Runs the settings panel. Awake wires the volume sliders and the control and camera buttons. A
 * control or camera button writes its choice to SetManager and moves a marker image onto the
 * opposite button. Slider moves change the audio source volumes immediately, but the values reach
 * SetManager only when CloseApply runs. ShowSetting reloads the stored values into the markers and
 * sliders.
 */
using UnityEngine;
using UnityEngine.UI;
public class SetView : PanelBase<SetView> {
    public Button btnClose,btnGray,btnArrow,btnInCar,btnOutCar;
    public Slider musicSlider;
    public Slider soundSlider;
    public Image imgNoSet1, imgNoSet0;
    public override void Awake()
    {
        base.Awake();
        // Assigning a new SliderEvent replaces onValueChanged wholesale, so any listeners set in
        // the inspector are discarded and only this handler remains.
        Slider.SliderEvent musicSliderValueChange = new Slider.SliderEvent();
        musicSliderValueChange.AddListener(MusicSliderValueChange);
        musicSlider.onValueChanged = musicSliderValueChange;
        Slider.SliderEvent soundSliderValueChange = new Slider.SliderEvent();
        soundSliderValueChange.AddListener(SoundSliderValueChange);
        soundSlider.onValueChanged = soundSliderValueChange;
        // ControlType.G and ControlType.A must be int constants, because UpdateImageControll uses
        // them as switch case labels.
        RegisterBtn(btnGray, OnBtnControllChange, ControlType.G);
        RegisterBtn(btnArrow, OnBtnControllChange, ControlType.A);
        RegisterBtn(btnInCar, OnBtnCameraChange, 1);
        RegisterBtn(btnOutCar, OnBtnCameraChange, 0);
        RegisterBtn(btnClose, OnBtnCloseClick);
    }

    /// <summary>
    /// Stores the camera index (0 for btnOutCar, 1 for btnInCar) and then moves the marker from the
    /// stored value.
    /// </summary>
    private void OnBtnCameraChange(int camera)
    {
        SoundManager.Instance.PlayAudio("confirm");
        SetManager.Instance.CameraType = camera;
        UpdateCamera(SetManager.Instance.CameraType);
    }

    private void OnBtnControllChange(int controlType)
    {
        SoundManager.Instance.PlayAudio("confirm");
        SetManager.Instance.ControlType = controlType;
        UpdateImageControll(controlType);
    }

    /// <summary>
    /// Hides the panel, then CloseApply saves both slider values and the CarsView camera may wander
    /// again. CloseApply plays its own "confirm" sound after this one.
    /// </summary>
    private void OnBtnCloseClick()
    {
        SoundManager.Instance.PlayAudio("confirm");
        UIGameObject.SetActive(false);
        CloseApply();
        PanelBase<CarsView>.Instance.dragCamera.CanWander = true;
    }

    public void ShowSetting()
    {
        SoundManager.Instance.PlayAudio("confirm");
        UIGameObject.SetActive(true);
        UpdateImageControll(SetManager.Instance.ControlType);
        UpdateCamera(SetManager.Instance.CameraType);
        // Setting a slider's value fires its onValueChanged when the value differs, so the stored
        // volumes also reach the audio sources here.
        musicSlider.value = SetManager.Instance.MusicVolume;
        soundSlider.value = SetManager.Instance.SoundVolume;
    }

    /// <summary>
    /// The marker imgNoSet1 goes to the button that is not chosen: 0 puts it on btnInCar, 1 on
    /// btnOutCar. Any other value leaves it where it is.
    /// </summary>
    private void UpdateCamera(int cameraType)
    {
        switch (cameraType)
        {
            case 0:
                imgNoSet1.transform.position = btnInCar.transform.position;
                break;
            case 1:
                imgNoSet1.transform.position = btnOutCar.transform.position;
                break;
        }
    }

    /// <summary>
    /// Works like UpdateCamera: imgNoSet0 moves onto the unchosen button, so G puts it on btnArrow
    /// and A on btnGray. Any other value leaves it where it is.
    /// </summary>
    private void UpdateImageControll(int controlType)
    {
        switch (controlType)
        {
            case ControlType.G:
                imgNoSet0.transform.position = btnArrow.transform.position;
                break;
            case ControlType.A:
                imgNoSet0.transform.position = btnGray.transform.position;
                break;
        }
    }

    /// <summary>
    /// Only here do the slider values reach SetManager; while the panel is open, the sliders change
    /// only the live audio sources.
    /// </summary>
    public void CloseApply()
    {
        SoundManager.Instance.PlayAudio("confirm");
        SetManager.Instance.SoundVolume = soundSlider.value;
        SetManager.Instance.MusicVolume = musicSlider.value;   
    }

    /// <summary>
    /// Changes the background music source at once without storing the value. Reopening the panel
    /// restores the stored volume unless CloseApply ran first.
    /// </summary>
    private void MusicSliderValueChange(float volume)
    {
        SoundManager.Instance.BgmAudioSource.volume =volume;
    }

    private void SoundSliderValueChange(float volume)
    {
        SoundManager.Instance.ButtonAudioSoure.volume = volume;
    }
}
