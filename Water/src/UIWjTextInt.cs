/*
 * Labels a UI Text with one or more numeric string ids; on Start it registers with
 * TextLanguageManager, which writes back the joined string.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWjTextInt : MonoBehaviour
{

    [SerializeField]
    private int[] key;

    public int[] Key
    {
        get { return key; }
    }

    /// <summary>
    /// Calling Init before Start sets what is shown at registration; later calls only take effect
    /// on the next language change.
    /// </summary>
    public void Init(int[] key)
    {
        this.key = key;
    }

    public void Init(int key)
    {
        this.key = new int[] { key };
    }

    void Start()
    {
        TextLanguageManager.RegisterTextAndUpdate(this);
    }

    public void UpdateText(string str)
    {
        GetComponent<Text>().text = str;
    }
}
