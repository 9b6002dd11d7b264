/*
 * A language sheet asset in Resources. The static texts, one row per TextTag (languageKey is the tag's value).
 * Only English is filled in; TextLanguageManager reads that column.
 */
using UnityEngine;

public class LanguageSheetSerializableSet : ScriptableObject
{
    public Row[] Languages;

    [System.Serializable]
    public class Row
    {
        public int languageKey;
        public string English;
    }
}
