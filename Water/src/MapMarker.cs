/*
 * Gives a world object a sprite on the minimap. On Start it creates an Image under MiniMap's map,
 * chooses its sprite by the object's tag, and registers with MiniMap, which then moves and rotates
 * the image. Disabled reverses the registration and destroys the image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapMarker : MonoBehaviour
{
    [HideInInspector]
    public Image markerImage;
    private float markerSize = 10;
    
    /// <summary>
    /// Index into GameInfoView's smallIcon array, used for AI markers. Disabled treats the value 3
    /// as a marker that must be kept.
    /// </summary>
    public int iconID = 1;

    void Start()
    {
        bool add = true;
        // If the scene has no MiniMap, nothing is created and markerImage stays null.
        if (MiniMap.Instance != null)
        {
            GameObject markGo = new GameObject("Marker");
            markGo.AddComponent<Image>();

            markGo.transform.SetParent(MiniMap.Instance.map.transform);
            markerImage = markGo.GetComponent<Image>();

            markerImage.rectTransform.localPosition = Vector3.zero;
            markerImage.rectTransform.localScale = Vector3.one;
            markerImage.rectTransform.sizeDelta = new Vector2(markerSize, markerSize);

            if (this.gameObject.CompareTag("Player"))
            {
                markerImage.sprite = PanelBase<GameInfoView>.Instance.smallIcon[0];
            }
            else  if(this.gameObject.CompareTag("AI"))
            {
                markerImage.sprite = PanelBase<GameInfoView>.Instance.smallIcon[this.iconID];
            }
            else  if(this.gameObject.CompareTag("StartPos"))
            {
                markerImage.sprite = PanelBase<GameInfoView>.Instance.smallIcon[2];
                // Start-line markers stay out of the per-step update list. AddMarker positions
                // them once and makes them the first sibling, so they draw beneath the other
                // markers.
                add = false;
            }
            MiniMap.Instance.AddMarker(this,add);
        }
    }

    /// <summary>
    /// 如果是终点将不会销毁MiniMap.Instance.AddMarker(this);与MiniMap.Instance.RemoveMarker(this);保持对称防止报错
    /// </summary>
    public void Disabled()
    {
        // Markers with iconID 3 keep their image and stay registered.
        if (iconID != 3)
        {
            if (MiniMap.Instance != null)
            {
                MiniMap.Instance.RemoveMarker(this);
                Destroy(markerImage.gameObject);
            }
        }
    }
}
