// Engine stand-in: Component, Behaviour, MonoBehaviour and the Transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject != null ? m_GameObject.name : base.name; } set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool m_Awoken, m_EnableCalled, m_Started;
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (value == m_Enabled) return;
                m_Enabled = value;
                Engine.EnabledChanged(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal Messages m_Messages;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            if (!gameObject.activeInHierarchy) return Engine.StartCoroutine(this, null, methodName);
            var e = (IEnumerator)m.Invoke(this, value == null ? null : new[] { value });
            return Engine.StartCoroutine(this, e, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.methodName == methodName); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = Vector3.one;
        internal Vector3? m_EulerHint;
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; m_EulerHint = null; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
        public Vector3 localEulerAngles
        {
            get { return m_EulerHint ?? m_LocalRotation.eulerAngles; }
            set { m_LocalRotation = Quaternion.Euler(value); m_EulerHint = value; }
        }

        public Vector3 position
        {
            get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return m_Parent == null ? localEulerAngles : rotation.eulerAngles; }
            set { if (m_Parent == null) localEulerAngles = value; else rotation = Quaternion.Euler(value); }
        }
        public Vector3 lossyScale
        {
            // The scales are multiplied axis by axis and parent rotation is ignored, as the scale
            // kept in SetParent is too; Unity derives lossyScale from the world matrix, so the two
            // differ under a rotated, non-uniformly scaled parent.
            get { var s = m_Parent == null ? Vector3.one : m_Parent.lossyScale; return Vector3.Scale(s, m_LocalScale); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
            return m_Parent == null ? local : m_Parent.TransformPoint(local);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var inParent = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(m_LocalRotation) * (inParent - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }
        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
        public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

        public void Translate(Vector3 translation) { position += TransformDirection(translation); }
        public void Rotate(Vector3 axis, float angle) { localRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis); }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == m_Parent) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
            if (m_Parent != null) m_Parent.m_Children.Remove(this);
            m_Parent = p;
            if (p != null) p.m_Children.Add(this);
            if (worldPositionStays)
            {
                position = pos; rotation = rot;
                var ps = p == null ? Vector3.one : p.lossyScale;
                m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            Engine.ParentChanged(this, was);
        }
        public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
        public int childCount { get { return m_Children.Count; } }
        public Transform GetChild(int index) { return m_Children[index]; }
        void SetSiblingIndex(int index)
        {
            if (m_Parent == null) return;
            m_Parent.m_Children.Remove(this);
            m_Parent.m_Children.Insert(Mathf.Clamp(index, 0, m_Parent.m_Children.Count), this);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        /// <summary>Finds a descendant by a path of child names ("START/Font_GO").</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.m_Children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// A copy of the child list is enumerated, so reparenting or adding children inside a
        /// foreach leaves the loop unchanged, unlike Unity, whose enumerator walks the live
        /// children by index.
        /// </summary>
        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Only sizeDelta is kept, with no anchors, pivot or rect, so nothing is laid out against
        /// the parent as a Unity RectTransform is.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}
