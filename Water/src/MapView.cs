/*
 * The map screen: one episode at a time, its name and its maps as MapSelect cards with their level
 * name, mode, stars and best time. The arrows move between episodes. An unlocked card makes its map
 * MapManager.currentMap and starts it through the loading scene, or through the Guide scene while
 * the tutorial is not done. An episode with a locked map offers its exam for the exam price; passing
 * the exam unlocks the episode's maps. Back returns to the garage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapView : PanelBase<MapView>
{
    public Button btnBack;
    public Button btnPreEpisode;
    public Button btnNextEpisode;
    public Button btnExam;
    public Text txtEpisodeName;
    public Text txtExamPrice;
    public GameObject imgExam;
    public MapSelect mapCard;
    public RectTransform cardParent;
    private int episodeIndex;
    private List<MapSelect> cards = new List<MapSelect>();

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnBack, OnBtnBackClick);
        RegisterBtn(btnPreEpisode, OnBtnEpisodeClick, -1);
        RegisterBtn(btnNextEpisode, OnBtnEpisodeClick, 1);
        RegisterBtn(btnExam, OnBtnExamClick);
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        ShowEpisode(MapManager.Instance.GetCurrentMapInEpisode());
    }

    /// <summary>
    /// Back from a race: the current map may have moved on, so each episode's index follows it first.
    /// </summary>
    public void ShowPanelSelectedMap()
    {
        MapManager.Instance.CurrentMapInEveryEpisodes();
        ShowPanel();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    private void ShowEpisode(int index)
    {
        episodeIndex = index;
        Episode episode = MapManager.Instance.Episodes[index];
        UIWjTextInt episodeName = txtEpisodeName.gameObject.GetOrCreateComponent<UIWjTextInt>();
        episodeName.Init(episode.episode_name);
        TextLanguageManager.RegisterTextAndUpdate(episodeName);

        for (int i = 0; i < cards.Count; i++)
        {
            Destroy(cards[i].gameObject);
        }
        cards.Clear();
        for (int i = 0; i < episode.maps.Count; i++)
        {
            Map map = episode.maps[i];
            MapSelect card = Instantiate(mapCard, cardParent);
            card.btnClick.onClick.AddListener(card.OnClick);
            GameMode mode = map.isexam ? GameMode.Exam : (GameMode)map.mode;
            card.Init(i, map.Locked, map.StarNum > 0, map.level_name, Resources.Load<Sprite>("Maps/" + map.sceneId), mode.ToString(),
                map.StarNum, Help.FormatSeconds(map.BestTime), OnMapClick);
            cards.Add(card);
        }

        imgExam.SetActive(episode.maps.Exists(map => map.Locked));
        txtExamPrice.text = episode.exam_price.ToString();
        btnPreEpisode.interactable = index > 0;
        btnNextEpisode.interactable = index < MapManager.Instance.Episodes.Length - 1;
    }

    private void OnBtnEpisodeClick(int step)
    {
        SoundManager.Instance.PlayAudio("click");
        ShowEpisode(Mathf.Clamp(episodeIndex + step, 0, MapManager.Instance.Episodes.Length - 1));
    }

    private void OnMapClick(int index)
    {
        StartMap(MapManager.Instance.Episodes[episodeIndex].maps[index]);
    }

    /// <summary>
    /// The exam of an episode with a locked map, paid in coins or diamonds as the episode says.
    /// </summary>
    private void OnBtnExamClick()
    {
        Episode episode = MapManager.Instance.Episodes[episodeIndex];
        bool paid = episode.exam_price_type ? PlayerManager.Instance.GetTickets(episode.exam_price) : PlayerManager.Instance.GetCoins(episode.exam_price);
        if (!paid)
        {
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(episode.exam_price_type ? TextTag.NOT_Enough_Diamond : TextTag.NOT_Enough_Coins));
            SoundManager.Instance.PlayAudio("wrong");
            return;
        }
        StartMap(episode.ExamMap);
    }

    private void StartMap(Map map)
    {
        MapManager.Instance.currentMap = map;
        MapManager.Instance.CurrentMapInEveryEpisodes();
        SoundManager.Instance.PlayAudio("start");
        // The first race is the tutorial.
        SceneManager.LoadScene(PlayerManager.Instance.GuideEd ? "Loading" : "Guide");
    }

    private void OnBtnBackClick()
    {
        SoundManager.Instance.PlayAudio("click");
        HidePanel();
        PanelBase<CarsView>.Instance.ShowPanel();
    }
}
