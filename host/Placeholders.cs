// Does what loading a Unity scene does for the references the builders leave unset: every public or
// [SerializeField] reference of the game's scripts that is still null gets a blank placeholder named
// after the field (a child object for components and objects, a blank asset for art and audio), and
// null arrays, lists and curves become empty. A panel's placeholders go under its UIGameObject;
// a placeholder that carries one of the game's own scripts is inactive, so it does not run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Host
{
    static class Placeholders
    {
        const int MaxDepth = 3;

        public static void Fill(GameObject root)
        {
            var depth = new Dictionary<GameObject, int>();
            var done = new HashSet<MonoBehaviour>();
            bool more = true;
            while (more)
            {
                more = false;
                foreach (var mb in root.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (!done.Add(mb) || mb.GetType().Assembly == typeof(GameObject).Assembly) continue;
                    int d;
                    depth.TryGetValue(mb.gameObject, out d);
                    if (d < MaxDepth) more |= FillScript(mb, d, depth);
                }
            }
        }

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var list = new List<FieldInfo>();
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var own = new List<FieldInfo>();
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) own.Add(f);
                list.InsertRange(0, own);
            }
            return list;
        }

        static bool FillScript(MonoBehaviour mb, int depth, Dictionary<GameObject, int> depths)
        {
            bool created = false;
            Transform container = mb.transform;
            foreach (var f in Fields(mb.GetType()))
            {
                object value = f.GetValue(mb);
                if (value != null && !(value is UnityEngine.Object o && o == null)) 
                {
                    if ((f.Name == "UIGameObject" || f.Name == "UiGameObject") && value is GameObject ui) container = ui.transform;
                    continue;
                }
                object made = Make(f.FieldType, f.Name, container, depth, depths);
                if (made == null) continue;
                f.SetValue(mb, made);
                created |= made is GameObject || made is Component;
                if ((f.Name == "UIGameObject" || f.Name == "UiGameObject") && made is GameObject panel) container = panel.transform;
            }
            return created;
        }

        static object Make(Type t, string name, Transform container, int depth, Dictionary<GameObject, int> depths)
        {
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            if (t == typeof(AnimationCurve)) return new AnimationCurve();
            if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                bool ui = container is RectTransform || t == typeof(RectTransform);
                var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                go.transform.SetParent(container, false);
                depths[go] = depth + 1;
                if (t == typeof(GameObject)) return go;
                if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
                // A blank copy of one of the game's own scripts stays inactive: it is there to be referred to, not to run.
                if (t.Assembly != typeof(GameObject).Assembly) go.SetActive(false);
                return go.AddComponent(t);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t)) { var so = ScriptableObject.CreateInstance(t); so.name = name; return so; }
            if (typeof(UnityEngine.Object).IsAssignableFrom(t)) { var asset = (UnityEngine.Object)Activator.CreateInstance(t); asset.name = name; return asset; }
            return null;
        }
    }
}
