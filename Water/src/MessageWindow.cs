/*
 * One window holds a confirm dialog (tanchang), a gift display (Props) and a template for short
 * notices (tusi). Init must run first, because it sets the static Instance and hides the window.
 * Hide closes both parts and runs the pending HandAction once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class MessageWindow : MonoBehaviour {
    public static MessageWindow Instance;
    [Header("弹窗")]
    public GameObject tanchang;
    public Text txtMessageTanKuang;
    public Button btnBuy;
    public Button btnCanel;

    [Header("图片")]
    public GameObject Props;
    public Image gift;
    public Text giftnum;
    public Button btnClose;

    public Action HandAction;

    [Header("吐丝")]
    public MessageAni tusi;

    public void Init() {
        Instance = this;
        gameObject.SetActive(false);
        btnCanel.onClick.AddListener(Hide);
        if (btnClose)
            btnClose.onClick.AddListener(Hide);
    }

    /// <summary>
    /// Removing old listeners leaves only this action followed by Hide, so the action runs before
    /// the window closes. The cancel button keeps its Hide listener from Init.
    /// </summary>
    public void ShowMessageTangKuang(string msg, UnityAction action) {
        gameObject.SetActive(true);
        tusi.gameObject.SetActive(false);
        tanchang.gameObject.SetActive(true);
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(action);
        btnBuy.onClick.AddListener(Hide);
        txtMessageTanKuang.text = msg;
    }

    public void ShowMessageTusi(string mes) {
        // Clones the template under the parent, so several notices can show at once while the
        // template itself stays hidden.
        MessageAni notice = Instantiate(tusi, transform.parent);
        notice.transform.localScale = Vector3.one;
        notice.transform.localPosition = Vector3.zero;
        notice.gameObject.SetActive(true);
        notice.SetText(mes);
    }

    void Hide() {
        SoundManager.Instance.PlayAudio("confirm");
        tanchang.SetActive(false);
        Props.gameObject.SetActive(false);
        gameObject.SetActive(false);
        // HandAction is cleared after one call, so a later close does not fire it again.
        if(HandAction != null)
        {
            HandAction();
            HandAction = null;
        }
    }
    public void ShowGiftOrAward(Sprite sp, string str,Action action = null)
    {
        gameObject.SetActive(true);
        Props.gameObject.SetActive(true);
        gift.sprite = sp;
        gift.SetNativeSize();
        giftnum.text = str;
        // A null action leaves any earlier HandAction in place.
        if (action != null)
        {
            HandAction = action;
        }
    }
}
