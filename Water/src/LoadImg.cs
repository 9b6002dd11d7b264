/*
 * Shows a loading screen for the selected map with its name, description, reward and a random tip.
 * It then loads the map's scene asynchronously while a bar and percentage climb one point per
 * frame toward the real progress, activating the scene only once the display reaches 100.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadImg : MonoBehaviour
{
    AsyncOperation asyncOperation;

    public Image imgload;

    public Text txtName;
    public Text txtDesc;
    public Text txtPrice;
    public Text txtTs;
    public Text txtJindu;

    int mProgress;
    int mCur;

    bool loading = false;

    void Start()
    {
        // Name and description go through UIWjTextInt, while the price is written directly and
        // needs award to hold at least three entries.
        var label = txtName.gameObject.AddComponent<UIWjTextInt>();
        label.Init(MapManager.Instance.currentMap.level_name);

        label = txtDesc.gameObject.AddComponent<UIWjTextInt>();
        label.Init(MapManager.Instance.currentMap.des);

        txtPrice.text = MapManager.Instance.currentMap.award[2].ToString();

        imgload.fillAmount = 0;

        loading = false;

        // Random.Range with ints excludes the upper bound, so the tag is one of 58 through 68.
        TextTag tag = (TextTag)UnityEngine.Random.Range(58, 69);

        txtTs.text = TextLanguageManager.GetStringByTag(tag);
    }

    void Update()
    {
        if (loading)
        {
            mCur=Convert.ToInt32(asyncOperation.progress*100);
            // With allowSceneActivation false, Unity holds progress at 0.9, so 90 is mapped to 100
            // to let the bar finish.
            if(mCur==90)
            {
                mCur = 100;
            }
            // The displayed value lags the real load and steps by one per frame, so reaching 100
            // takes at least 100 frames.
            if(mProgress==100)
            {
                asyncOperation.allowSceneActivation = true;
            }
            else if(mProgress<mCur)
            {
                mProgress++;
                imgload.fillAmount=mProgress/100f;
                txtJindu.text = mProgress + "%";
            }
        }
        else
        {
            // The first Update starts the load with activation held back so the bar can catch up.
            asyncOperation = SceneManager.LoadSceneAsync(MapManager.Instance.currentMap.sceneId.ToString());

            asyncOperation.allowSceneActivation = false;

            loading = true;
        }
    }
}
