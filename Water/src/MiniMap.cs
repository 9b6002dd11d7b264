/*
 * Draws the minimap for the loaded track. Awake picks the background sprite and scale factor from
 * the scene. Markers register through AddMarker, and MyFixedUpdate, called from elsewhere,
 * repositions every registered marker. Each object's world X/Z offset from Centre is multiplied by
 * f to give the map's local X/Y.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MiniMap : MonoBehaviour
{
    public static MiniMap Instance;
    public Transform Centre;
    public Sprite[] maps;
    public float[] fs;
    public Image map;

    public int mapIndex;

    [Range(0.01f, 0.3f)]
    public float f;


    private List<MapMarker> markers;

    private void Awake()
    {
        Instance = this;
        markers = new List<MapMarker>();
        // In the Guide scene the inspector's mapIndex and f are used as they are. Every other
        // scene name must parse as an integer index into maps and fs; otherwise int.Parse throws.
        if (SceneManager.GetActiveScene().name=="Guide")
        {
            GetComponent<Image>().sprite = maps[mapIndex];
        }
        else
        {
            mapIndex = int.Parse(SceneManager.GetActiveScene().name);
            GetComponent<Image>().sprite = maps[mapIndex];
            f = fs[mapIndex];
        }
    }

    public void MyFixedUpdate()
    {
        for (int i = 0; i < markers.Count; i++)
        {
            UpdateMarker(markers[i]);
        }
    }

    //由小地图生成器,将世界物体的坐标，缩放到小地图上，同时xz轴也相应的进行显示
    private void UpdateMarker(MapMarker mar)
    {
        //位置
        var pos = new Vector3();
        // Example: an object 100 units along +X and 50 along +Z from Centre, with f at 0.1, lands
        // at (10, 5) on the map.
        pos.x = (mar.transform.position.x - Centre.position.x) * f;
        pos.y = (mar.transform.position.z - Centre.position.z) * f;
        pos.z = 0;
        mar.markerImage.rectTransform.localPosition = pos;

        //方向
        var temp = new Vector3();
        // Converts world yaw, which turns clockwise seen from above, into UI z rotation, which
        // turns counter-clockwise. A yaw of 90 therefore becomes z 270.
        temp.z = 360 - mar.transform.eulerAngles.y;
        temp.x = 0;
        temp.y = 0;
        mar.markerImage.rectTransform.localEulerAngles = temp;

    }

    //存储marker
    public void AddMarker(MapMarker mar,bool add=true)
    {
        // Duplicate registrations are ignored. Each new marker is placed immediately rather than
        // waiting for the next MyFixedUpdate.
        if (!markers.Contains(mar))
        {
            if (add)
            {
                markers.Add(mar);
            }
            else
            {
                mar.markerImage.rectTransform.SetAsFirstSibling();
            }
            UpdateMarker(mar);
        }
    }

    public void RemoveMarker(MapMarker mar)
    {
        // Removing a marker that was never registered does nothing.
        if (markers.Contains(mar))
        {
            markers.Remove(mar);
        }
    }
}
