// Stand-in for the app-store purchase (a billing service we cannot have) that the real-money goods
// go through. There is no store here: every purchase answers "not paid".
using System;
using UnityEngine;

public static class AppStore
{
    public static void Buy(string productId, Action<bool> onResult)
    {
        Debug.Log("App store: " + productId + " not paid");
        onResult(false);
    }
}
