// Engine stand-in: Time, Debug, Application, Screen, Input, PlayerPrefs, Resources, JsonUtility and
// the editor-only GUI/Gizmos calls, as Unity documents them. Time follows the simulated clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return Engine.s_Time; } }
        public static float deltaTime { get { return Engine.s_InFixed ? Engine.s_FixedDelta : Engine.s_DeltaTime; } }
        public static float realtimeSinceStartup { get { return Engine.s_Realtime; } }
        public static float fixedDeltaTime { get { return Engine.s_FixedDelta; } set { Engine.s_FixedDelta = value; } }
        public static float timeScale { get { return Engine.s_TimeScale; } set { Engine.s_TimeScale = value; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Out.WriteLine(message); }
        public static void LogError(object message) { Engine.Out.WriteLine("Error: " + message); }
        public static void LogException(Exception exception)
        {
            Engine.Out.WriteLine(exception.GetType().Name + ": " + exception.Message);
            Engine.Out.WriteLine(exception.StackTrace);
        }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() { Engine.Quit(); }
        /// <summary>No browser here: the address is printed.</summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
        internal static void RaiseQuitting() { quitting?.Invoke(); PlayerPrefs.Save(); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720. Unity reports the current window or screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum KeyCode { Space = 32 }

    /// <summary>The host's typed commands set these: the device tilt, axes, and keys held for a frame.</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        internal static readonly Dictionary<KeyCode, int> s_Down = new Dictionary<KeyCode, int>(), s_Up = new Dictionary<KeyCode, int>();
        public static Vector3 acceleration { get; internal set; }
        /// <summary>
        /// An axis that no command has set reads 0. Unity throws an ArgumentException for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static bool GetKeyDown(KeyCode key) { int f; return s_Down.TryGetValue(key, out f) && f == Engine.s_Frame; }
        public static bool GetKeyUp(KeyCode key) { int f; return s_Up.TryGetValue(key, out f) && f == Engine.s_Frame; }
    }

    /// <summary>Kept in PlayerPrefs.json under the data folder; written by Save and when the application quits.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                var file = Path.Combine(Engine.DataPath, "PlayerPrefs.json");
                s_Values = File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))
                    : new Dictionary<string, JsonElement>();
                return s_Values;
            }
        }
        static void Set(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue) { JsonElement e; return Values.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue; }
        public static void Save()
        {
            if (s_Values == null) return;
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(Path.Combine(Engine.DataPath, "PlayerPrefs.json"), JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
        }
    }

    /// <summary>
    /// Reads the game's Resources folder: "name.asset" files are ScriptableObjects written as JSON whose
    /// "m_Script" names the class, other files are TextAssets. Art and audio that no file provides come
    /// back as blank placeholders named after their path.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var dir = Path.GetDirectoryName(Path.Combine(Engine.ResourcesPath, path));
            var stem = Path.GetFileName(path);
            if (Directory.Exists(dir))
                foreach (var file in Directory.GetFiles(dir, stem + ".*"))
                {
                    if (Path.GetFileNameWithoutExtension(file) != stem) continue;
                    Object asset = file.EndsWith(".asset") ? LoadScriptable(file) : new TextAsset(File.ReadAllText(file));
                    asset.name = stem;
                    if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                }
            bool art = typeof(Sprite).IsAssignableFrom(systemTypeInstance) || typeof(Texture).IsAssignableFrom(systemTypeInstance)
                || typeof(AudioClip).IsAssignableFrom(systemTypeInstance) || typeof(Material).IsAssignableFrom(systemTypeInstance);
            if (!art) return null;
            Object placeholder;
            if (!s_Placeholders.TryGetValue(systemTypeInstance.Name + ":" + path, out placeholder))
            {
                placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
                placeholder.name = path;
                s_Placeholders[systemTypeInstance.Name + ":" + path] = placeholder;
            }
            return placeholder;
        }

        static Object LoadScriptable(string file)
        {
            var text = File.ReadAllText(file);
            using (var doc = JsonDocument.Parse(text))
            {
                var script = doc.RootElement.GetProperty("m_Script").GetString();
                var type = JsonUtility.FindType(script);
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(text, so);
                return so;
            }
        }

        /// <summary>
        /// This does nothing. Unity frees the asset from memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// The operation is finished before it is returned. In Unity the unload runs over later
        /// frames.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    /// <summary>Unity's JSON mapping: public and [SerializeField] fields, enums as numbers.</summary>
    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json)) Fill(objectToOverwrite, doc.RootElement);
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        yield return f;
        }

        static void Fill(object obj, JsonElement e)
        {
            foreach (var f in SerializedFields(obj.GetType()))
            {
                JsonElement v;
                if (e.TryGetProperty(f.Name, out v)) f.SetValue(obj, Read(v, f.FieldType, f.GetValue(obj)));
            }
        }

        static object Read(JsonElement v, Type t, object existing)
        {
            if (v.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return v.GetString();
            if (t == typeof(bool)) return v.GetBoolean();
            if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
            if (t.IsPrimitive) return Convert.ChangeType(v.GetDouble(), t);
            if (t.IsArray)
            {
                var elem = t.GetElementType();
                var arr = Array.CreateInstance(elem, v.GetArrayLength());
                int i = 0;
                foreach (var item in v.EnumerateArray()) arr.SetValue(Read(item, elem, null), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elem = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in v.EnumerateArray()) list.Add(Read(item, elem, null));
                return list;
            }
            var obj = existing ?? Activator.CreateInstance(t, true);
            Fill(obj, v);
            return obj;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// This draws nothing. Unity draws the label when it is called from OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// These Gizmos calls draw nothing. Unity draws them in the editor.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class RectTransformUtility
    {
        /// <summary>UI is drawn in screen space here, so a screen point is its own world point on the rectangle's plane.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            return true;
        }
    }
}
