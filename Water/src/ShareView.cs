/*
 * Runs a small yes/no panel: Yes quits the application, while No and Close just hide it.
 * ShowPanelAndMore opens it with Yes and No hidden, leaving only Close.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShareView : PanelBase<ShareView> {
    public Button btnClose;
    public Button btnYes;
    public Button btnNo;
    public Text txtTitle;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnNo, HidePanel);
        // Application.Quit has no effect inside the Unity editor.
        RegisterBtn(btnYes, ()=>Application.Quit());
    }
    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        ShowYesNo();
    }
    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }
    public void ShowPanelAndMore()
    {
        ShowPanel();
        HideYesNo();
    }
    public void ShowYesNo()
    {
        btnYes.gameObject.SetActive(true);
        btnNo.gameObject.SetActive(true);
    }
    public void HideYesNo()
    {
        btnYes.gameObject.SetActive(false);
        btnNo.gameObject.SetActive(false);
    }
}
