// Engine stand-in: Instantiate. A GameObject is copied with its whole hierarchy; every component
// gets a fresh instance whose serialized fields (public or [SerializeField]) are copied, and
// references into the copied hierarchy are pointed at the copies, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        static readonly object Skip = new object();

        public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            bool was = Engine.s_Cloning;
            Engine.s_Cloning = true;
            try
            {
                root = CloneTree(srcRoot, map, pairs);
                foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                root.name = srcRoot.name + "(Clone)";
                if (parent != null) root.transform.SetParent(parent, false);
                if (worldSpace && position == null) { root.transform.position = srcRoot.transform.position; root.transform.rotation = srcRoot.transform.rotation; }
                if (position != null) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
                foreach (var p in pairs) Engine.ComponentAdded(p.Value);
            }
            finally { Engine.s_Cloning = was; }
            if (!Engine.s_Loading && !was) Engine.ActiveChanged(root, false);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name);
            if (src.transform is RectTransform) dst.EnsureRectTransform();
            dst.m_Active = src.m_Active;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add(new KeyValuePair<Component, Component>(src.transform, dst.transform));
            dst.transform.m_LocalPosition = src.transform.m_LocalPosition;
            dst.transform.m_LocalRotation = src.transform.m_LocalRotation;
            dst.transform.m_LocalScale = src.transform.m_LocalScale;
            dst.transform.m_EulerHint = src.transform.m_EulerHint;
            foreach (var c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = dst;
                dst.m_Components.Add(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.transform.m_Children)
            {
                var ch = CloneTree(child.gameObject, map, pairs);
                ch.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(ch.transform);
            }
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (var f in JsonUtility.SerializedFields(src.GetType()))
            {
                var v = Copy(f.GetValue(src), f.FieldType, map);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object Copy(object value, Type declared, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var t = value.GetType();
            // A struct is returned as it is, so Object references held inside a serializable
            // struct still point at the originals, unlike Unity, which points them at the copies
            // as it does for other serialized fields.
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || value is string) return value;
            if (value is Delegate) return Skip;
            // A UnityEvent field comes out as a new empty event, so listeners set in the Inspector
            // are not copied, unlike Unity, where the clone keeps the event's serialized
            // persistent listeners.
            if (value is UnityEventBase) return Activator.CreateInstance(t);
            if (value is Array arr)
            {
                var n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { var e = Copy(arr.GetValue(i), t.GetElementType(), map); n.SetValue(e == Skip ? null : e, i); }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) { var e = Copy(item, null, map); n.Add(e == Skip ? null : e); }
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                var n = Activator.CreateInstance(t, true);
                CopyFields(value, n, map);
                return n;
            }
            return Skip;
        }
    }
}
