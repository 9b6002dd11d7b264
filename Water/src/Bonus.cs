/*
 * The garage's bonus panel. Show and Hide switch it; its close button hands back to the garage
 * through CarsView.OnBonusBtnClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    public static Bonus Instance;
    public GameObject UiGameObject;
    public Button btnClose;

    void Awake()
    {
        Instance = this;
        btnClose.onClick.AddListener(() =>
        {
            SoundManager.Instance.PlayAudio("click");
            PanelBase<CarsView>.Instance.OnBonusBtnClose();
        });
    }

    public void Show()
    {
        UiGameObject.SetActive(true);
    }

    public void Hide()
    {
        UiGameObject.SetActive(false);
    }
}
