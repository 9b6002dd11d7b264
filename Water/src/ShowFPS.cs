/*
 * Counts frames and, about every updateInterval seconds of real time, divides them by the elapsed
 * time to get an average frame rate. OnGUI then draws that rate as a label.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
    //更新显示帧数的时间间隔
    public float updateInterval = 0.5f;
    //最后间隔的时间
    private float lastInterval;
    //一个矩形
    Rect rct = new Rect(0, 400, 200, 60);
    //渲染帧数
    private int frames = 0;
    //FPS
    private float fps = 0;
    //在这里实现我们的代码逻辑    
    void Start() {
        //比如说我要先知道最后间隔是从什么地方开始的呢？
        //所以就要调用一个unity的一个方法，这个方法是Time这个类所提供的，这个方法返回的是实时的时间
        lastInterval = Time.realtimeSinceStartup;
        //现在还没有渲染，所以先初始化为零
        frames = 0;
    }
    //unity在渲染游戏的每一帧的时候都会自动的调用这个系统方法
    void Update() {
        //计算一共有多少帧数，每调用update一次就代表运行了一次update
        frames++;
        //获取现在的时间
        float timeNow = Time.realtimeSinceStartup;
        //如果现在的时间减去最后间隔的时间等于或者大于了刷新的间隔
        if (timeNow >= lastInterval + updateInterval) {
            //计算fps
            fps = frames / (timeNow - lastInterval);
            //因为已经进行了刷新，所以要将渲染帧数归零
            frames = 0;
            //开始下一轮监测的起点
            lastInterval = timeNow;
        }
    }
    //OnGUI系统方法是可以打开和关闭的，一定要调用打开OnGUI系统方法展示FPS
    void OnGUI() {
        // The raw float is printed: 30 frames over 0.5 seconds shows 60. It stays 0 until the
        // first interval ends.
        GUI.Label(rct, fps.ToString());
    }
}
