/*
 * The start object of the Garage scene. The first one to wake keeps itself across scene loads and
 * builds the managers in the order they need each other: GameDataGet, PlayerManager, MapManager,
 * CarManager, SetManager. It then loads the language sheets, before any text registers in Start,
 * and starts the sound. A copy that wakes when the Garage scene is loaded again removes itself.
 * It holds the car prefabs, the race settings of the current run and the last race's payout.
 */
using UnityEngine;

public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;
    /// <summary>
    /// The player's cars, by car id.
    /// </summary>
    public RCC_CarControllerV3[] prefabs;
    /// <summary>
    /// The opponents' cars, found by name.
    /// </summary>
    public RCC_CarControllerV3[] aiPrefabs;
    public GameConfig gameConfig = new GameConfig();
    /// <summary>
    /// Test builds offer the photo mode in races.
    /// </summary>
    public bool isTest;
    /// <summary>
    /// Coins the current race pays, set by the results screen.
    /// </summary>
    [HideInInspector]
    public int allRecond;

    void Awake()
    {
        if (gameContext != null)
        {
            Destroy(gameObject);
            return;
        }
        gameContext = this;
        DontDestroyOnLoad(gameObject);

        new GameDataGet();
        new PlayerManager();
        new MapManager();
        new CarManager();
        new SetManager();
        TextLanguageManager.InitDicByLanguage(SetManager.Instance.Language);

        SoundManager sound = GetComponent<SoundManager>();
        sound.Init(false, false);
        sound.BGMVolume = SetManager.Instance.MusicVolume;
        sound.ButtonAudioSoure.volume = SetManager.Instance.SoundVolume;
        sound.GameSoundSource.volume = SetManager.Instance.SoundVolume;
        sound.PlayBackGroundMusic("BGM0");
    }

    public GameObject GetAICarByName(string carname)
    {
        for (int i = 0; i < aiPrefabs.Length; i++)
        {
            if (aiPrefabs[i].name == carname)
            {
                return aiPrefabs[i].gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Race settings of the current run; the main menu resets them.
    /// </summary>
    [System.Serializable]
    public class GameConfig
    {
        public bool doubleNosTime;
        public bool carPropertyToMax;
        public int rewadMultiple = 1;

        public void Reset()
        {
            doubleNosTime = false;
            carPropertyToMax = false;
            rewadMultiple = 1;
        }
    }
}
