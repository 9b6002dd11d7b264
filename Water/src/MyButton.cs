/*
 * Holds one parameterless callback and runs it when OnClick is called.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Scripting;
using System;

public class MyButton : MonoBehaviour,IClick
{
    Action Click;
    /// <summary>
    /// Replaces any earlier callback. Until this is called, OnClick does nothing.
    /// </summary>
    public void RegisterClick(Action action)
    {
        this.Click = action;
    }

    public void OnClick()
    {
        if (Click != null)
        {
            Click();
        }
    }
}
