// The example host: it does the Unity player's part. It registers the scene builders, loads the
// Garage scene and then reads one command a line from standard input, printing what it did:
//   show | click NAME | down NAME | up NAME | drag NAME DX DY | slide NAME VALUE | tilt X
//   key NAME [VALUE] | wait SECONDS | quit
// NAME is an object's name; NAME#2 is the third active object of that name.
// Options: --data DIR (the save folder, else $WATER_DATA, else ./save) and --test (a test build,
// which offers the photo mode in races).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
    public static class Program
    {
        static readonly Dictionary<GameObject, Vector2> pointers = new Dictionary<GameObject, Vector2>();

        public static int Main(string[] args)
        {
            string data = Environment.GetEnvironmentVariable("WATER_DATA");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
                else if (args[i] == "--test") Scenes.IsTest = true;
            }
            if (!string.IsNullOrEmpty(data)) Engine.DataPath = Path.GetFullPath(data);
            Scenes.Register();
            SceneManager.LoadScene("Garage");
            Engine.Run(1f);
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { Execute(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)); }
                catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
            }
            Engine.Quit();
            return 0;
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static void Execute(string[] w)
        {
            switch (w[0])
            {
                case "show": Show(); return;
                case "wait": Engine.Run(Number(w[1])); return;
                case "quit": Engine.Quit(); return;
                case "tilt": HostInput.Tilt(Number(w[1])); break;
                case "key":
                    KeyCode key;
                    if (w.Length == 2 && Enum.TryParse(w[1], out key)) HostInput.Key(key);
                    else HostInput.Axis(w[1], w.Length > 2 ? Number(w[2]) : 1f);
                    break;
                case "click": Click(w[1]); break;
                case "slide":
                    var slider = Find(w[1])?.GetComponent<Slider>();
                    if (slider == null) { Console.WriteLine("no slider " + w[1]); return; }
                    slider.value = Number(w[2]);
                    break;
                case "down":
                case "up":
                case "drag":
                    Pointer(w);
                    break;
                default: Console.WriteLine("unknown command " + w[0]); return;
            }
            Engine.Frame();
        }

        /// <summary>Live objects in hierarchy order: roots as created, each followed by its children.</summary>
        static List<GameObject> Ordered()
        {
            var list = new List<GameObject>();
            foreach (var go in Engine.Objects)
                if (go.transform.parent == null) Walk(go.transform, list);
            return list;
        }
        static void Walk(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), list);
        }

        static GameObject Find(string name)
        {
            int index = 0, hash = name.IndexOf('#');
            if (hash > 0) { index = int.Parse(name.Substring(hash + 1)); name = name.Substring(0, hash); }
            foreach (var go in Ordered())
                if (go.name == name && go.activeInHierarchy && index-- == 0) return go;
            return null;
        }

        static bool Touchable(GameObject go)
        {
            var g = go.GetComponent<Graphic>();
            return g == null || g.raycastTarget;
        }

        static void Click(string name)
        {
            var go = Find(name);
            var button = go != null ? go.GetComponent<Button>() : null;
            if (button == null) { Console.WriteLine("no button " + name); return; }
            if (!button.interactable || !button.enabled || !Touchable(go)) { Console.WriteLine(name + " is not interactable"); return; }
            button.onClick.Invoke();
        }

        static void Pointer(string[] w)
        {
            var go = Find(w[1]);
            if (go == null) { Console.WriteLine("no object " + w[1]); return; }
            // Like the EventSystem, up and drag go to the object that was pressed, even if it stopped taking touches since.
            Vector2 pos;
            bool pressed = pointers.TryGetValue(go, out pos);
            if ((w[0] == "down" || !pressed) && !Touchable(go)) { Console.WriteLine(w[1] + " does not take touches"); return; }
            if (w[0] == "down" || !pressed) pos = go.transform.position;
            var e = new PointerEventData(null) { position = pos };
            if (w[0] == "down")
            {
                pointers[go] = pos;
                foreach (var h in Handlers<IPointerDownHandler>(go)) h.OnPointerDown(e);
            }
            else if (w[0] == "drag")
            {
                e.delta = new Vector2(Number(w[2]), Number(w[3]));
                e.position = pos + e.delta;
                pointers[go] = e.position;
                foreach (var h in Handlers<IDragHandler>(go)) h.OnDrag(e);
            }
            else
            {
                pointers.Remove(go);
                foreach (var h in Handlers<IPointerUpHandler>(go)) h.OnPointerUp(e);
            }
        }

        /// <summary>Like the EventSystem: the handlers on the object, else on its nearest parent that has one.</summary>
        static T[] Handlers<T>(GameObject go)
        {
            for (var t = go.transform; t != null; t = t.parent)
            {
                var hs = t.GetComponents<T>();
                if (hs.Length > 0) return hs;
            }
            return new T[0];
        }

        /// <summary>What is on screen: the camera, the texts, the pictures that carry a sprite, gauges, sliders, the buttons one can press.</summary>
        static void Show()
        {
            Console.WriteLine("== " + SceneManager.GetActiveScene().name + " ==");
            var cam = Camera.main;
            Console.WriteLine(cam == null ? "camera: none" : "camera: " + cam.transform.position + " " + cam.transform.eulerAngles);
            var buttons = new StringBuilder();
            var seen = new Dictionary<string, int>();
            foreach (var go in Ordered())
            {
                if (!go.activeInHierarchy) continue;
                int n;
                seen.TryGetValue(go.name, out n);
                seen[go.name] = n + 1;
                string label = n == 0 ? go.name : go.name + "#" + n;
                var text = go.GetComponent<Text>();
                if (text != null && text.enabled && text.text.Length > 0) Console.WriteLine(label + ": " + text.text.Replace("\n", " / "));
                var image = go.GetComponent<Image>();
                if (image != null && image.enabled && image.type == Image.Type.Filled) Console.WriteLine(label + ": " + Mathf.RoundToInt(image.fillAmount * 100) + "%");
                else if (image != null && image.enabled && image.sprite != null)
                    Console.WriteLine(label + ": [" + image.sprite.name + "]" + (go.transform.localPosition == Vector3.zero ? "" : " at " + (Vector2)go.transform.position));
                var slider = go.GetComponent<Slider>();
                if (slider != null && slider.enabled) Console.WriteLine(label + ": " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
                var button = go.GetComponent<Button>();
                if (button != null && button.enabled && button.interactable && Touchable(go)) buttons.Append(' ').Append(label);
            }
            Console.WriteLine("buttons:" + buttons);
        }
    }
}
