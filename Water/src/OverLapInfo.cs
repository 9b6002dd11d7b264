/*
 * Writes one lap's number, time, nitrous uses and crash count into three text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverLapInfo : MonoBehaviour
{
    public Text lap;
    public Text time;
    public Text useNosAndCrash;
    public void Show(object obj)
    {
        LapdateArgs arg = obj as LapdateArgs;
        // There is no space after the word, so lap 2 shows "Lap2".
        lap.text = "Lap" + arg.lap;
        time.text = Help.FormatSeconds(arg.time);
        useNosAndCrash.text = string.Format("N2O used {0},Crash {1}", arg.useNosNum, arg.crashNum);
    }
}
