/*
 * Base for UI panels. Awake publishes the component as the static Instance, and Show and Hide
 * toggle the UIGameObject root. The RegisterBtn overloads attach click listeners that forward
 * fixed or button-derived arguments to a handler.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelBase<T>:MonoBehaviour
{
    /// <summary>
    /// There is one static per T and each Awake overwrites it, so the most recently awakened panel
    /// of that type wins; overriding Awake must call base.Awake.
    /// </summary>
    public static T Instance;
    public GameObject UIGameObject;
    public virtual void Awake()
    {
        Instance = GetComponent<T>();
    }
    /// <summary>
    /// Toggles UIGameObject rather than this object, so the script keeps running while the panel is
    /// hidden.
    /// </summary>
    public virtual void Show()
    {
        UIGameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        UIGameObject.SetActive(false);
    }

    public void RegisterBtn(Button btn,RegisterGameObj register,GameObject go)
    {
        // Arguments are captured when the listener is added; each call adds another listener, so
        // registering the same button twice runs the handler twice.
        btn.onClick.AddListener(()=> 
        {
            register(go);
        });
    }
    public void RegisterBtn(Button btn,RegisterNull register)
    {
        btn.onClick.AddListener(()=>{
            register();
        });
    }
    public void RegisterBtn(Button btn,RegisterName register)
    {
        btn.onClick.AddListener(()=>{
            // Passes btn.name as read at click time.
            register(btn.name);
        });
    }
    public void RegisterBtn(Button btn,RegisterNum register,int num)
    {
        btn.onClick.AddListener(()=>
        {
            register(num);
        });
    }
    public void RegisterBtn(Button btn,RegisterBool register,bool b)
    {
        btn.onClick.AddListener(()=>
        {
            register(b);
        });
    }
    public void RegisterBtn(Button btn,RegisterButton register)
    {
        btn.onClick.AddListener(()=>
        {
            register(btn);
        });
    }
    public void RegisterBtn(Button btn,RegisterButtonInt register,int i)
    {
        btn.onClick.AddListener(()=>
        {
            register(btn, i);
        });
    }

    public void RegisterBtn(Button btn,RegisterTwoBool reg,bool b1,bool b2)
    {
        btn.onClick.AddListener(()=> 
        {
            reg(b1,b2);
        });
    }
    public void RegisterBtn(Button btn,RegisterButtonLanguage reg,LanguageType lt)
    {
        btn.onClick.AddListener(()=> 
        {
            reg(lt);
        });
    }
}
