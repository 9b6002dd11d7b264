/*
 * Enters photo mode: Awake detaches the free-camera rig and disables the driving camera and its
 * lookatMe objects. The continue button reverses this, destroys the rig and this panel, and sets
 * the time scale to 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class JieTu : MonoBehaviour
{
    public Button btnContinue;
    public GameObject parent;
    public Move move;
    public void Awake()
    {
        parent.transform.parent = null;
        // The position is copied before the camera is disabled, so the free view starts where the
        // driving view was.
        parent.transform.position = RCC_Camera.Instance.cam.transform.position;
        RCC_Camera.Instance.gameObject.SetActive(false);
        for (int i = 0; i < RCC_Camera.Instance. lookatMe.Count; i++)
        {
            RCC_Camera.Instance.lookatMe[i].gameObject.SetActive(false);
        }
        btnContinue.onClick.AddListener(OnBtnContinue);
    }
    private void  Start()
    {
        parent.transform.parent = null;
        parent.gameObject.SetActive(true);
    }
    void OnBtnContinue()
    {
        Destroy(gameObject);
        PanelBase<GameView>.Instance.gameObject.transform.parent.gameObject.SetActive(true);
        RCC_Camera.Instance.gameObject.SetActive(true);
        for (int i = 0; i < RCC_Camera.Instance.lookatMe.Count; i++)
        {
            RCC_Camera.Instance.lookatMe[i].gameObject.SetActive(true);
        }
        Destroy(move.gameObject);
        Destroy(parent);
        Time.timeScale = 1;
    }
}
