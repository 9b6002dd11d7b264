/*
 * The saved settings: control type, camera, volumes, blur and language. Each is read from
 * PreviewLabs PlayerPrefs when the manager is built; all but blur, which no screen changes, are
 * written back by their setter. Setting the language reloads the language sheets and rewrites
 * every registered text.
 */
public class SetManager
{
    public static SetManager Instance;
    private const string INT_CONTROLTYPE = "INT_CONTROLTYPE";
    private const string INT_CAMERATYPE = "INT_CAMERATYPE";
    private const string FLOAT_SOUND = "FLOAT_SOUND";
    private const string FLOAT_MUSIC = "FLOAT_MUSIC";
    private const string STR_BLUR = "STR_BLUR";
    private const string INT_LANGUAGE = "INT_LANGUAGE";

    private int controlType;
    private int cameraType;
    private float soundVolume;
    private float musicVolume;
    private bool blur;
    private LanguageType language;

    public SetManager()
    {
        Instance = this;
        controlType = PreviewLabs.PlayerPrefs.GetInt(INT_CONTROLTYPE, global::ControlType.G);
        cameraType = PreviewLabs.PlayerPrefs.GetInt(INT_CAMERATYPE, 0);
        soundVolume = PreviewLabs.PlayerPrefs.GetFloat(FLOAT_SOUND, 1);
        musicVolume = PreviewLabs.PlayerPrefs.GetFloat(FLOAT_MUSIC, 1);
        blur = PreviewLabs.PlayerPrefs.GetBool(STR_BLUR, true);
        language = (LanguageType)PreviewLabs.PlayerPrefs.GetInt(INT_LANGUAGE, (int)LanguageType.English);
    }

    /// <summary>
    /// 0 tilt (ControlType.G), 1 arrows (ControlType.A).
    /// </summary>
    public int ControlType
    {
        get { return controlType; }
        set
        {
            controlType = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_CONTROLTYPE, value);
        }
    }

    /// <summary>
    /// 0 behind the car, 1 in the car.
    /// </summary>
    public int CameraType
    {
        get { return cameraType; }
        set
        {
            cameraType = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_CAMERATYPE, value);
        }
    }

    public float SoundVolume
    {
        get { return soundVolume; }
        set
        {
            soundVolume = value;
            PreviewLabs.PlayerPrefs.SetFloat(FLOAT_SOUND, value);
        }
    }

    public float MusicVolume
    {
        get { return musicVolume; }
        set
        {
            musicVolume = value;
            PreviewLabs.PlayerPrefs.SetFloat(FLOAT_MUSIC, value);
        }
    }

    public bool Blur
    {
        get { return blur; }
    }

    public LanguageType Language
    {
        get { return language; }
        set
        {
            language = value;
            PreviewLabs.PlayerPrefs.SetInt(INT_LANGUAGE, (int)value);
            TextLanguageManager.ChangeLanguage(value);
        }
    }
}

/// <summary>
/// 控制方式: G tilts the device, A holds the arrow buttons.
/// </summary>
public static class ControlType
{
    public const int G = 0;
    public const int A = 1;
}
