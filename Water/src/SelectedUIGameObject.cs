using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 对 UI 重写的管理层
/// </summary>
public class SelectedUIGameObject : MonoBehaviour {

}
