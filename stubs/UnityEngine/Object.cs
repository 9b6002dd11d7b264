// Engine stand-in: Unity's Object base, assets and attributes. Object equality follows Unity:
// a destroyed object compares equal to null and converts to false.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name ?? ""; } set { m_Name = value; } }

        /// <summary>
        /// Unity's instance IDs are unique per object, but this one is the runtime's identity hash
        /// code, which two live objects can share.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>
        /// This gives the short type name, as in "Car (GameObject)". Unity writes the full name, as
        /// in "Car (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return GetInstanceID(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, null); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var c in Engine.LiveComponents(type)) return c;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var list = Engine.LiveComponents(typeof(T));
            var result = new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)list[i];
            return result;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Unity calls the new object's Awake and OnEnable. This stub only constructs it,
        /// non-public constructors included.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    /// <summary>Art and audio assets: no file provides them here, so they are blank and named after their path or field.</summary>
    public class Texture : Object { }
    public class Cubemap : Texture { }
    public class Sprite : Object
    {
    }
    /// <summary>
    /// Every clip lasts one second here. Unity reports the real length of the clip's audio.
    /// </summary>
    public class AudioClip : Object { public float length = 1f; }

    public class Material : Object
    {
        [SerializeField] Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public int renderQueue = 2000;
        public Material() { }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string propertyName, Color value) { m_Colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        [SerializeField] Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        public void SetTexture(string propertyName, Texture value) { m_Textures[propertyName] = value; }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header text is ignored. Unity keeps it in the attribute's header field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

// The game's files import this namespace; nothing in it is used.
namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All)] public class PreserveAttribute : Attribute { }
}
