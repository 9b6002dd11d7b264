/*
 * Holds the current localized strings in static lookups and keeps a registry of UI text components
 * so they can be rewritten together. InitDicByLanguage must run before any component registers,
 * because registering reads the dictionaries at once. Components register themselves from Start.
 * ChangeLanguage rebuilds the lookups and then rewrites every registered component. aiRacerName is
 * filled in the same pass for opponent names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextLanguageManager : MonoBehaviour
{

    public static Dictionary<TextTag, string> LanguageTagDictionary;          //用来存doge这些字段的string库
    public static Dictionary<int, string> LanguageIntDictionary;
    public static List<string> aiRacerName;                                 //ai赛车选手

    public const string huanhang = "\n";//动态文本换行符  
    private static List<UIWjTextTag> _textTag = new List<UIWjTextTag>();    //需要改变的组件
    private static List<UIWjTextInt> _textInts = new List<UIWjTextInt>();

    #region 静态方法

    /// <summary>
    /// Empties only the registries; the dictionaries and aiRacerName keep their loaded strings.
    /// </summary>
    public static void Clear()
    {
        _textTag.Clear();
        _textInts.Clear();
    }

    // 切换语言
    public static void ChangeLanguage(LanguageType lt)
    {
        // The dictionaries are rebuilt first so the loops below read the new strings.
        InitDicByLanguage(lt);    
        for (int i = 0; i < _textTag.Count; i++)
        {
            UpdateTextTag(_textTag[i]);
        }
        for (int i = 0; i < _textInts.Count; i++)
        {
            UpdateTextInt(_textInts[i]);
        }
    }

    // 根据语言设置字典
    public static void InitDicByLanguage(LanguageType lt)
    {
        //加载资源
        aiRacerName = new List<string>();
        // New instances replace the old ones, so each call starts empty; a repeated languageKey
        // within one sheet makes Add throw.
        LanguageTagDictionary = new Dictionary<TextTag, string>();
        LanguageIntDictionary = new Dictionary<int, string>(); 
        LanguageSheetSerializableSet resourceSet = Resources.Load("LanguageSheetSerializableSet") as LanguageSheetSerializableSet;     //静态文本
        DynamicLanguageSheetSerializableSet dynamicsResourceSet = Resources.Load("DynamicLanguageSheetSerializableSet") as DynamicLanguageSheetSerializableSet;  //动态文本
        AiCarNameSheetSerializableSet aiCarResourceSet = Resources.Load("AiCarNameSheetSerializableSet") as AiCarNameSheetSerializableSet;

        for (var i = 0; i < resourceSet.Languages.Length; ++i)
        {
            // Only process English ones!
            LanguageTagDictionary.Add((TextTag)resourceSet.Languages[i].languageKey, resourceSet.Languages[i].English);
        }
        for (var i = 0; i < dynamicsResourceSet.DynamicLanguages.Length; ++i)
        {
            // Only process English ones!
            LanguageIntDictionary.Add(dynamicsResourceSet.DynamicLanguages[i].languageKey, dynamicsResourceSet.DynamicLanguages[i].English);
        }
        for (var i = 0; i < aiCarResourceSet.AiCarNames.Length; ++i)
        {
            // 添加赛车名字
            aiRacerName.Add(aiCarResourceSet.AiCarNames[i].English);
        }
        // The text has already been copied into the dictionaries, so the sheet assets can be
        // released.
        Resources.UnloadAsset(resourceSet);
        Resources.UnloadAsset(dynamicsResourceSet);
        Resources.UnloadAsset(aiCarResourceSet);
    }

    public static void RegisterTextAndUpdate(UIWjTextInt item)
    {
        // The Contains check keeps a component listed once if it registers again; it is refreshed
        // either way.
        if (!_textInts.Contains(item))
        {
            _textInts.Add(item);
        }
        UpdateTextInt(item);
    }

    private static void UpdateTextInt(UIWjTextInt item)
    {
        // One key uses its string as is; several are joined with a newline between them and none
        // after the last. For example, keys {3,7} give dict[3] + "\n" + dict[7]. A missing id
        // throws KeyNotFoundException, and an empty Key array sets the text to null.
        if (item.Key.Length == 1)
        {
            item.UpdateText(LanguageIntDictionary[item.Key[0]]);
        }
        else
        {
            string str = null;
     
            for (int i = 0; i < item.Key.Length; i++)
            {
                if (i != item.Key.Length - 1)
                {
                    str += LanguageIntDictionary[item.Key[i]] + huanhang;
                }
                else
                {
                    str += LanguageIntDictionary[item.Key[i]];
                }
            }
            item.UpdateText(str);
        }
    }

    public static void RegisterTextAndUpdate(UIWjTextTag item)
    {
        if (!_textTag.Contains(item))
        {
            _textTag.Add(item);
        }
        UpdateTextTag(item);
    }

    private static void UpdateTextTag(UIWjTextTag item)
    {
        // The indexer throws KeyNotFoundException when the tag is absent, unlike GetStringByTag.
        item.UpdateText(LanguageTagDictionary[item.Tag]);
    }

    public static string GetStringByTag(TextTag tag)
    {
        // Returns null instead of throwing when the tag is absent; it still needs InitDicByLanguage
        // to have run.
        if (LanguageTagDictionary.ContainsKey(tag))
        {
            return LanguageTagDictionary[tag];
        }
        return null;
    }

    public static string GetStringById(int lid)
    {
        if (LanguageIntDictionary.ContainsKey(lid))
        {
            return LanguageIntDictionary[lid];
        }
        return null;
    }
    #endregion
}
