/*
 * Measures real time between frames from Time.realtimeSinceStartup, publishing it in static
 * DeltaTime unaffected by Time.timeScale.
 */
using UnityEngine;

/// <summary>
/// 真实时间 相关方法的抽线
/// </summary>
public class TimeWJ : MonoBehaviour {

    //计算真实的 时间差 (当作一个公共静态变量使用)
    public float lastTime;
    public static float DeltaTime;
    void OnEnable()
    {
        lastTime = Time.realtimeSinceStartup;
    }
    void Update()
    {
        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }
}
