/*
 * Binds a UI Text to one TextTag. Unless startRegister is cleared, Start registers it with
 * TextLanguageManager, which sets its text and refreshes it later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWjTextTag : MonoBehaviour
{
    [SerializeField]
    private TextTag textTag;
    public bool startRegister = true;
    public TextTag Tag
    {
        get { return textTag; }
    }

    void Start()
    {
        if (startRegister)
        {
            TextLanguageManager.RegisterTextAndUpdate(this);
        }
    }

    public void UpdateText(string str)
    {
        GetComponent<Text>().text=str;
    }
}
