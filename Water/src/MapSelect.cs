/*
 * Sets up one level-select entry and reports clicks on it back to the caller. Init must run first.
 * It stores the callback and index that OnClick passes on, and chooses locked or unlocked visuals.
 * Stars and best time are shown only for an unlocked level that has been played.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Scripting;
using System;

public class MapSelect : MonoBehaviour, IClick
{
    /// <summary>
    /// Set by Init. OnClick hands it index and does nothing while it is null.
    /// </summary>
    public Action<int> Click;
    public int index;
    public Image BG;
    public Image mapSprite;
    public Image[] stars;
    public Text levelName;
    public Text sceneName;
    public Text txtBestTime;
    public Sprite brightStar;
    public Sprite darkStar;
    public Sprite unlockedSp;
    public Sprite lockedSp;
    public GameObject Locked;
    public GameObject UnLocked;
    public Button btnClick;

    public void Init(int index, bool locked, bool played, int levelname, Sprite map, string modename, int starNum, string bestTime, Action<int> action)
    {
        // Every star starts dark, so an entry that gets Init again keeps no bright star from an
        // earlier call.
        for (int j = 0; j < stars.Length; j++)
        {
            stars[j].sprite = darkStar;
        }
        this.Click = action;
        this.index = index;
        mapSprite.sprite = map;
        sceneName.text = modename;

        UIWjTextInt levelNameText = levelName.gameObject.AddComponent<UIWjTextInt>();
        levelNameText.Init(levelname);

        txtBestTime.transform.parent.gameObject.SetActive(played);

        if (locked)
        {
            btnClick.interactable = false;
            UnLocked.SetActive(false);
            Locked.gameObject.SetActive(true);
            BG.sprite = lockedSp;
        }
        else
        {
            BG.sprite = unlockedSp;
            btnClick.interactable = true;
            Locked.gameObject.SetActive(false);
            UnLocked.SetActive(true);

            // For an unlocked level, all stars are hidden and are shown again only if it was
            // played. A locked level leaves their active state as it was.
            for (int j = 0; j < stars.Length; j++)
            {
                stars[j].gameObject.SetActive(false);
            }

            if (played)
            {
                for (int j = 0; j < stars.Length; j++)
                {
                    stars[j].gameObject.SetActive(true);
                }

                // The first starNum stars turn bright: with three stars and starNum 2, stars 0 and
                // 1 are bright. A starNum above stars.Length throws IndexOutOfRangeException.
                for (int j = 0; j < starNum; j++)
                {
                    stars[j].sprite = brightStar;
                }
                txtBestTime.text = bestTime;
            }
            else
            {
                txtBestTime.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public void OnClick()
    {
        if (Click != null)
        {
            Click(index);
        }
    }
}
