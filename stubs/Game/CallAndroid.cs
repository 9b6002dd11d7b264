// Stand-in for the Android bridge (a host we cannot have): it prints each command it is sent.
// "tuichu" (exit) quits the application.
using UnityEngine;

public class CallAndroid : Singlezy<CallAndroid>
{
    public void CallingAndroid(string method)
    {
        Debug.Log("Android: " + method);
        if (method == "tuichu")
        {
            Application.Quit();
        }
    }
}
