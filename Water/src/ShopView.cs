/*
 * Runs the shop panel with four pages: coins, diamonds, nos and gifts. Each Show method turns on
 * one page image and gives its tab the selected sprite, and the others the noselect sprite. Start
 * builds one GoodMono per good a frame after startup, links any good named "super.gift" to the buy
 * button, and widens each page container to fit its goods. ShowShopPanel hides the map, car views
 * and car position while the shop is open; HidePanel brings the car views back. The top counters
 * refresh either directly from PlayerManager or through an animation that starts from the numbers
 * currently shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ShopView : PanelBase<ShopView>
{
    public Button btnBack;
    public Button btnShowGift;
    public Button btnShowDiamond;
    public Button btnShowNos;
    public Button btnShowCoins;

    public Button btnCancel;
    public Button btnBuy;
    public Button btnClose;

    public Image imgShopNos;
    public Image imgShopCoins;
    public Image imgShopGift;
    public Image imgShopDiamond;
    public Image imgCarGift;
    public Text txtPlayerTickets;
    public Text txtPlayerCoins;
    public Text txtPlayerNos;
    public Sprite selected,noselect,coin,diamond,nos;

    /// <summary>
    /// Per the header, index 0 is the coin page, 1 the diamond page, 2 the nos page and 3 the gift
    /// page. Each GoodMono receives the whole array in Init.
    /// </summary>
    [Header("0 金币页码  1钻石页码   2氮气页码  3礼包页码")]
    public RectTransform[] GoodParent;
    public Sprite[] coins;
    public Sprite[] diamonds;
    public Sprite[] gifts;
    public Sprite[] noss;
    public GoodMono item;
    /// <summary>
    /// Filled by Start with every instantiated good in index order.
    /// </summary>
    public List<GoodMono> gms=new List<GoodMono>();
    public GameObject CarPos;
    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnBack, HidePanel);
        RegisterBtn(btnShowGift, () => { SoundManager.Instance.PlayAudio("click");
        ShowGift(); }
        );
        RegisterBtn(btnShowDiamond, () => { SoundManager.Instance.PlayAudio("click"); ShowDiamond(); }
        );
        RegisterBtn(btnShowCoins, () => { SoundManager.Instance.PlayAudio("click"); ShowCoins(); }
        );
        RegisterBtn(btnShowNos, () => { SoundManager.Instance.PlayAudio("click"); ShowNos(); }
        );
        RegisterBtn(btnClose, OnBtnCloseClick);
        RegisterBtn(btnCancel, OnBtnCancelClick);
    }

    /// <summary>
    /// Closes the car gift popup without buying.
    /// </summary>
    private void OnBtnCancelClick()
    {
        imgCarGift.gameObject.SetActive(false);
        SoundManager.Instance.PlayAudio("confirm");
    }

    private void OnBtnCloseClick()
    {
        SoundManager.Instance.PlayAudio("click");
        HidePanel();
    }

    private void OnBtnGetFreeCoinsClick()
    {
    }

    /// <summary>
    /// ShowCoins, ShowGift and ShowDiamond follow the same pattern: exactly one page active and
    /// exactly one tab with the selected sprite.
    /// </summary>
    private void ShowNos()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(true);
        imgShopCoins.gameObject.SetActive(false);

        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = selected;
        btnShowCoins.image.sprite = noselect;
        btnShowGift.image.sprite = noselect;
    }
    private void ShowCoins()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(true);
        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = selected;
        btnShowGift.image.sprite = noselect;
    }
    private void ShowGift()
    {
        imgShopGift.gameObject.SetActive(true);
        imgShopDiamond.gameObject.SetActive(false);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(false);
        btnShowDiamond.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = noselect;
        btnShowGift.image.sprite = selected;
    }
    private void ShowDiamond()
    {
        imgShopGift.gameObject.SetActive(false);
        imgShopDiamond.gameObject.SetActive(true);
        imgShopNos.gameObject.SetActive(false);
        imgShopCoins.gameObject.SetActive(false);
        btnShowGift.image.sprite = noselect;
        btnShowNos.image.sprite = noselect;
        btnShowCoins.image.sprite = noselect;
        btnShowDiamond.image.sprite = selected;
    }
    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. Yielding a plain float waits only until the
    /// next frame, so GoodNum is read a frame after Start begins.
    /// </summary>
    IEnumerator Start()
    {
        yield return 1.0f;
        int allnum = GameDataGet.Instance.GoodNum;
        for (int i=0;i<allnum;i++)
        {
            GoodMono good = Instantiate(item);
            good.Init(i, GoodParent);
            gms.Add(good);
            // Each good named "super.gift" adds its Request plus a popup-hiding listener to
            // btnBuy. With no such good, this code gives btnBuy no listeners; with two, both
            // Requests run on one click.
            if (good.GoodName== "super.gift")
            {
                btnBuy.onClick.AddListener(good.Request);
                btnBuy.onClick.AddListener(() => {
                    imgCarGift.gameObject.SetActive(false);
                });
            }
        }
        for (int i=0;i<GoodParent.Length;i++)
        {
            // Passing true counts inactive goods too, so hidden goods still take width.
            GoodMono[] goods = GoodParent[i].GetComponentsInChildren<GoodMono>(true);
            // Each good adds 81.6 units of width: six goods give 6 * 163.2 / 2 = 489.6. The height
            // stays fixed at 329.2.
            GoodParent[i].sizeDelta = new Vector2(goods.Length* 163.2f/2, 329.2f);
        }
    }
    /// <summary>
    /// 使用钻石兑换金币
    /// </summary>
    public void ShopDiaTranCoin(int dia,System.Action action)
    {
        // GetTickets decides the outcome. On true, the action runs and the nos and ticket counters
        // refresh, but the coin counter is left as it was.
        if (PlayerManager.Instance.GetTickets(dia))
        {
            action();
            txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
            txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        }
        else
        {
            // When there are not enough tickets, a toast shows the localized NOT_Enough_Diamond
            // text and the "wrong" sound plays; the action does not run.
            MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.NOT_Enough_Diamond));
            SoundManager.Instance.PlayAudio("wrong");
        }
    }
    public void ShowShopPanel(int i)
    {
        UIGameObject.SetActive(true);
        imgCarGift.gameObject.SetActive(false);
        UpdateTopTexts();
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
        // This order differs from GoodParent: 0 opens diamonds, 1 gifts, 2 coins and 3 nos. Any
        // other value leaves the pages as they were last shown.
        switch (i)
        {
            case 0:
                ShowDiamond();break;
            case 1:
                ShowGift();break;
            case 2:
                ShowCoins();break;
            case 3:
                ShowNos();break;
        }
    }
    /// <summary>
    /// Turns on only the nos page; other pages and the tab sprites keep whatever state they had.
    /// </summary>
    public void ShowShopNosPanel()
    {
        UIGameObject.SetActive(true);
        UpdateTopTexts();
        imgShopNos.gameObject.SetActive(true);
        CarPos.gameObject.SetActive(false);
        MapView.Instance.HidePanel();
        CarsView.Instance.HidePanel();
    }
    public void HidePanel()
    {
        SoundManager.Instance.PlayAudio("click");
        UIGameObject.SetActive(false);
        CarPos.gameObject.SetActive(true);
        CarsView.Instance.ShowPanel();
    }
    public void UpdateTopTexts()
    {
        txtPlayerCoins.text = PlayerManager.Instance.Coins.ToString();
        txtPlayerTickets.text = PlayerManager.Instance.Tickets.ToString();
        txtPlayerNos.text = PlayerManager.Instance.Nos.ToString();
    }
    /// <summary>
    /// int.Parse throws if a counter's text is not an integer, so the counters must already hold
    /// numbers, for example from UpdateTopTexts. Each counter animates from its shown value to
    /// PlayerManager's current one, with 1 and waitTime passed through to TransFontNum.
    /// </summary>
    public void UpdateTopTextWithAni(float waitTime=0)
    {
        int startCoins = int.Parse(txtPlayerCoins.text);
        int startTickets = int.Parse(txtPlayerTickets.text);
        int startNos = int.Parse(txtPlayerNos.text);
        UIAnimation.Instance.TransFontNum(txtPlayerCoins, startCoins, PlayerManager.Instance.Coins, 1, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerTickets, startTickets, PlayerManager.Instance.Tickets, 1, waitTime);
        UIAnimation.Instance.TransFontNum(txtPlayerNos, startNos, PlayerManager.Instance.Nos, 1, waitTime);
    }
}
