/*
 * The language sheet asset in Resources with the opponents' racer names; only English is filled in.
 */
using UnityEngine;

public class AiCarNameSheetSerializableSet : ScriptableObject
{
    public Row[] AiCarNames;

    [System.Serializable]
    public class Row
    {
        public string English;
    }
}
