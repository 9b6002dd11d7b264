// Engine stand-in: plain physics on a flat ground plane. A Rigidbody integrates its velocity and
// yaw at each fixed step, with the forces and torques scripts add. The WheelColliders under a body
// turn their motor torque, brake torque and steer angle into that motion (drive along the body,
// a bicycle-model turn, sideways grip from the friction stiffness, limited by what the tyres can
// hold, less what a wheel spends on braking). Raycasts and overlaps hit nothing.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        public float mass = 1f, drag, angularDrag = 0.05f, maxAngularVelocity = 7f;
        public bool isKinematic;
        public Vector3 centerOfMass;
        [NonSerialized] public Vector3 velocity, angularVelocity;
        [NonSerialized] Vector3 m_Force, m_Torque;

        public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Force += force / mass; break;
                case ForceMode.Acceleration: m_Force += force; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            // Unity divides torque by the body's inertia tensor. This stub uses the mass alone,
            // floored at 0.0001.
            float inertia = Mathf.Max(mass, 0.0001f);
            switch (mode)
            {
                case ForceMode.Force: m_Torque += torque / inertia; break;
                case ForceMode.Acceleration: m_Torque += torque; break;
                case ForceMode.VelocityChange: angularVelocity += torque; break;
            }
        }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
        public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
            AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
        }

        internal static void Simulate(float dt)
        {
            foreach (var c in Engine.LiveComponents(typeof(Rigidbody))) ((Rigidbody)c).Step(dt);
        }

        void Step(float dt)
        {
            if (isKinematic) { m_Force = m_Torque = Vector3.zero; return; }
            velocity += m_Force * dt;
            angularVelocity += m_Torque * dt;
            m_Force = m_Torque = Vector3.zero;
            var wheels = GetComponentsInChildren<WheelCollider>();
            if (wheels.Length > 0) Drive(wheels, dt);
            velocity *= Mathf.Clamp01(1f - drag * dt);
            angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
            // Unlike in Unity, motion stays on the ground plane. Vertical speed is dropped, and
            // only spin about Y is kept, clamped to maxAngularVelocity.
            velocity.y = 0;
            angularVelocity = new Vector3(0, Mathf.Clamp(angularVelocity.y, -maxAngularVelocity, maxAngularVelocity), 0);
            transform.position += velocity * dt;
            transform.rotation = Quaternion.AngleAxis(angularVelocity.y * Mathf.Rad2Deg * dt, Vector3.up) * transform.rotation;
        }

        /// <summary>The sideways acceleration that tyres of full stiffness can give, in m/s².</summary>
        const float MaxGrip = 40f;

        /// <summary>Drive, brake, steer and grip from the wheels.</summary>
        void Drive(WheelCollider[] wheels, float dt)
        {
            var fwd = transform.forward; fwd.y = 0; fwd.Normalize();
            var right = new Vector3(fwd.z, 0, -fwd.x);
            float vF = Vector3.Dot(velocity, fwd), vL = Vector3.Dot(velocity, right);
            float drive = 0, brake = 0, steer = 0, grip = 0, sideGrip = 0, front = float.MinValue, rear = float.MaxValue;
            int steered = 0;
            float m = Mathf.Max(mass, 1f), wheelGrip = m / wheels.Length * MaxGrip;
            foreach (var w in wheels)
            {
                drive += w.motorTorque / w.radius;
                float braking = Mathf.Abs(w.brakeTorque) / w.radius;
                brake += braking;
                if (w.steerAngle != 0) { steer += w.steerAngle; steered++; }
                grip += w.sidewaysFriction.stiffness;
                // A braking wheel spends its grip on the brake: what is left holds it sideways.
                sideGrip += w.sidewaysFriction.stiffness * Mathf.Clamp01(1f - braking / wheelGrip);
                var z = transform.InverseTransformPoint(w.transform.position).z;
                front = Mathf.Max(front, z); rear = Mathf.Min(rear, z);
            }
            grip /= wheels.Length;
            vF += drive / m * dt;
            float stop = brake / m * dt;
            vF = Mathf.Abs(vF) <= stop ? 0 : vF - Mathf.Sign(vF) * stop;
            float hold = Mathf.Clamp01(grip * 20f * dt);
            // The tyres pull the sideways speed back by at most their grip; past it the car slides.
            float most = sideGrip / wheels.Length * MaxGrip * dt;
            vL -= Mathf.Clamp(vL * hold, -most, most);
            float wheelbase = Mathf.Max(front - rear, 1f);
            float delta = steered > 0 ? steer / steered * Mathf.Deg2Rad : 0f;
            float yaw = vF * Mathf.Tan(delta) / wheelbase;
            angularVelocity.y = Mathf.Lerp(angularVelocity.y, yaw, hold);
            velocity = fwd * vF + right * vL;
            float slip = Mathf.Atan2(vL, Mathf.Max(Mathf.Abs(vF), 1f));
            foreach (var w in wheels) w.Report(vF, slip, transform.up);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct WheelFrictionCurve
    {
        /// <summary>
        /// Unity's curve also has extremum and asymptote slip and value. Here stiffness alone sets
        /// the grip that Drive uses.
        /// </summary>
        public float stiffness;
    }

    public struct WheelHit
    {
        public Vector3 point, normal;
        public float forwardSlip, sidewaysSlip;
    }

    /// <summary>A wheel on the ground plane; its body (the Rigidbody above it) turns its torques into motion.</summary>
    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle, radius = 0.35f, suspensionDistance = 0.2f;
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
        [NonSerialized] float m_Rpm, m_SideSlip;
        [NonSerialized] Vector3 m_Up = Vector3.up;
        public float rpm { get { return m_Rpm; } }

        internal void Report(float forwardSpeed, float sideSlip, Vector3 up)
        {
            // This is taken from the body's forward speed, not from a spinning wheel, so a braked
            // wheel still reports the car's speed. At 10 m/s with radius 0.35, 10 / 2.199 * 60
            // gives about 273 rpm.
            m_Rpm = forwardSpeed / (2f * Mathf.PI * radius) * 60f;
            m_SideSlip = sideSlip;
            m_Up = up;
        }

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit
            {
                point = transform.position - m_Up * radius,
                normal = m_Up,
                sidewaysSlip = m_SideSlip,
            };
            // The wheel is always grounded here, with forwardSlip left at 0. Unity returns false
            // when the wheel is off the ground.
            return true;
        }
    }

    public struct ContactPoint { public Vector3 point; }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
        public Collider collider;
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }

    public struct Ray
    {
        /// <summary>
        /// The arguments are ignored. Unity's Ray keeps its origin and normalized direction.
        /// </summary>
        public Ray(Vector3 origin, Vector3 direction) { }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public float distance { get; set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = default(RaycastHit); return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) { return new Collider[0]; }
    }
}
