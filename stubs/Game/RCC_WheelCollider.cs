// Stand-in for the Realistic Car Controller asset's wheel script (outside code). It wraps the
// WheelCollider on its object, which the engine stand-in turns into the car's motion, and keeps
// the values RCC_CarControllerV3 reads: ground hit, rpm, speed, steer angle and sideways grip per
// behaviour preset.
using UnityEngine;

[RequireComponent(typeof(WheelCollider))]
public class RCC_WheelCollider : MonoBehaviour
{
    private WheelCollider collider;
    public Transform wheelModel;
    [HideInInspector] public WheelHit wheelHit;
    [HideInInspector] public bool isGround;
    [HideInInspector] public float tractionHelpedSidewaysStiffness = 1f;
    private float sidewaysStiffness = 1f;

    public WheelCollider wheelCollider
    {
        get
        {
            if (collider == null) collider = GetComponent<WheelCollider>();
            return collider;
        }
    }

    public float rpm { get { return wheelCollider.rpm; } }
    /// <summary>The wheel's rolling speed in km/h, signed like its rpm.</summary>
    public float wheelRPMToSpeed { get { return wheelCollider.rpm * 2f * Mathf.PI * wheelCollider.radius * 60f / 1000f; } }
    public float steerAngle { get { return wheelCollider.steerAngle; } }

    /// <summary>Skidmarks and ground particles are not drawn here.</summary>
    public void Init(RCC_Skidmarks skidmarks, GameObject groundParticles)
    {
    }

    public void WheelAlign()
    {
        if (!wheelModel) return;
        wheelModel.position = transform.position;
        wheelModel.rotation = transform.rotation * Quaternion.Euler(0f, wheelCollider.steerAngle, 0f);
    }

    public void FixedUpdateThis()
    {
        WheelFrictionCurve sideways = wheelCollider.sidewaysFriction;
        sideways.stiffness = sidewaysStiffness * tractionHelpedSidewaysStiffness;
        wheelCollider.sidewaysFriction = sideways;
    }

    /// <summary>Drift loosens the sideways grip so the car slides; the other presets hold the road.</summary>
    public void SetDrift() { sidewaysStiffness = 0.3f; }
    public void SetRacing() { sidewaysStiffness = 1f; }
    public void SetFun() { sidewaysStiffness = 1f; }
    public void SetSemiArcade() { sidewaysStiffness = 1f; }
    public void SetSimulator() { sidewaysStiffness = 1f; }
}
