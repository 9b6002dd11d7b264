/*
 * Shows a promo panel with a randomly chosen icon, image and name, limited by
 * GameMgr.Instance.tgcount.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopularizeView : PanelBase<PopularizeView>
{
    public Button btnClose;
    public Button btnGame3;
    public Text txtTgName;
    public Image TGIcon;
    public Image TGXc;
    public int index;
    public Sprite[] icons;
    public Sprite[] xcs;
    public string[] tgNane;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, Hide);
        RegisterBtn(btnGame3, OnBtnGame3Click);
    }
    public override void Hide()
    {
        base.Hide();
        SoundManager.Instance.PlayAudio("click");
    }
    void OnBtnGame3Click()
    {
    }
    public void ShowPanel()
    {
        // The counter rises before the check, so calls 1 to 3 show the panel and every later call
        // returns early.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
        {
            return;
        }
        UIGameObject.SetActive(true);

        // Random.Range with ints excludes the upper bound, so index lies in 0..icons.Length-1; xcs
        // and tgNane need at least as many entries.
        index = Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        txtTgName.text = tgNane[index];
    }
}
