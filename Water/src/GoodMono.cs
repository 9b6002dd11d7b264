/*
 * One good: a shop item, a nitro pack of the pause panel or the remove-ads button. Init shows the
 * good's description and price from GameDataGet and wires the object's button to Request. Goods of
 * good_type 1 are paid with diamonds through ShopView.ShopDiaTranCoin; the others cost real money
 * and go through the app store. What a good gives comes from its data: coins, diamonds, nitro,
 * cars and no more ads. A good that can't be bought again stays bought.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class GoodMono : MonoBehaviour
{
    public Text txtDes;
    public Text txtPrice;
    private GoodInfo good;

    /// <summary>
    /// Places the item on its shop page first; parents are indexed by GoodInfo.page.
    /// </summary>
    public void Init(int goodId, RectTransform[] parents)
    {
        transform.SetParent(parents[GameDataGet.Instance.goods[goodId].page], false);
        Init(goodId);
    }

    public void Init(int goodId)
    {
        good = GameDataGet.Instance.goods[goodId];
        UIWjTextInt des = txtDes.gameObject.AddComponent<UIWjTextInt>();
        des.Init(good.des);
        txtPrice.text = good.good_type == 1 ? good.price.ToString() : good.money;
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(Request);
        btn.interactable = good.rebuy || !PlayerManager.Instance.CheckForHave(good.id);
    }

    public string GoodName
    {
        get { return good.itemName; }
    }

    public void Request()
    {
        SoundManager.Instance.PlayAudio("click");
        if (good.good_type == 1)
        {
            PanelBase<ShopView>.Instance.ShopDiaTranCoin(good.price, Give);
        }
        else
        {
            AppStore.Buy(good.itemName, paid =>
            {
                if (paid)
                {
                    Give();
                }
                else
                {
                    MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Message_sorry_we_can));
                }
            });
        }
    }

    private void Give()
    {
        PlayerManager.Instance.AddCoins(good.coinsnum);
        PlayerManager.Instance.AddTickets(good.diamondnum);
        PlayerManager.Instance.AddNos(good.nosnum);
        for (int i = 0; i < good.carids.Length; i++)
        {
            CarManager.Instance.cars[good.carids[i]].Locked = false;
        }
        if (good.removeads)
        {
            PlayerManager.Instance.RemoveAds = true;
        }
        PlayerManager.Instance.SetGoodHave(good.id);
        if (!good.rebuy)
        {
            GetComponent<Button>().interactable = false;
        }
        PanelBase<ShopView>.Instance.UpdateTopTexts();
        MessageWindow.Instance.ShowMessageTusi(TextLanguageManager.GetStringByTag(TextTag.Success));
        SoundManager.Instance.PlayAudio("reward");
    }
}
