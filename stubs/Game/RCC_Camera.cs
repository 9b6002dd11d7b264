// Stand-in for the Realistic Car Controller asset's race camera (outside code): it follows the
// player's car behind it (TPS) or from its head (FPS), keeps the racers' name tags facing it, and
// holds the crash clips the car controller plays.
using System.Collections.Generic;
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public static RCC_Camera Instance;
    public enum CameraMode { TPS, FPS }
    public CameraMode cameraMode;
    public Camera cam;
    public Transform playerCar;
    public float maximumFOV = 60f;
    public float speedf = 150f;
    public float targetMaxRotationDamping = 8f;
    public float distance = 6f;
    public float height = 2f;
    public AudioClip carColMutou, carColTie, carColCar, carColLuZhang;
    public List<Transform> lookatMe = new List<Transform>();
    private RCC_CarControllerV3 playerCarController;

    void Awake()
    {
        Instance = this;
    }

    public void GetPlayerCar()
    {
        playerCarController = playerCar.GetComponent<RCC_CarControllerV3>();
        SetStartCameraPos();
    }

    /// <summary>0 is the chase view, 1 the view from the car, as PauseView.SetCamera maps them.</summary>
    public void InitCameraType(int type)
    {
        cameraMode = type == 0 ? CameraMode.TPS : CameraMode.FPS;
    }

    public void PlayerChangeCamera()
    {
        cameraMode = cameraMode == CameraMode.TPS ? CameraMode.FPS : CameraMode.TPS;
    }

    /// <summary>At the finish the camera goes back to the chase view.</summary>
    public void AutoChange()
    {
        cameraMode = CameraMode.TPS;
    }

    public void SetStartCameraPos()
    {
        Follow(1f);
    }

    public void RegisterLookAtMeTran(Transform tran)
    {
        lookatMe.Add(tran);
    }

    void LateUpdate()
    {
        if (!playerCar) return;
        Follow(Mathf.Clamp01(Time.deltaTime * speedf * 0.05f));
        for (int i = 0; i < lookatMe.Count; i++)
        {
            if (lookatMe[i]) lookatMe[i].rotation = cam.transform.rotation;
        }
    }

    void Follow(float t)
    {
        Vector3 target;
        Quaternion look;
        if (cameraMode == CameraMode.TPS)
        {
            target = playerCar.position - playerCar.forward * distance + Vector3.up * height;
            look = Quaternion.LookRotation(playerCar.position + playerCar.forward * 10f - target);
        }
        else
        {
            Transform head = playerCarController != null && playerCarController.carHead ? playerCarController.carHead : playerCar;
            target = head.position + Vector3.up;
            look = playerCar.rotation;
        }
        transform.position = Vector3.Lerp(transform.position, target, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, look, t);
    }
}
