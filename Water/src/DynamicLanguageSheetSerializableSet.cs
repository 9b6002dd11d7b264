/*
 * A language sheet asset in Resources. The texts the data names by number: episode, map, exam and good names and descriptions.
 * Only English is filled in; TextLanguageManager reads that column.
 */
using UnityEngine;

public class DynamicLanguageSheetSerializableSet : ScriptableObject
{
    public Row[] DynamicLanguages;

    [System.Serializable]
    public class Row
    {
        public int languageKey;
        public string English;
    }
}
