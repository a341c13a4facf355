// A plain stand-in for the Unity engine: only the part of its API that src/ calls, and the frame
// loop (Engine) that makes the scripts run. It draws nothing; a host program builds the objects,
// sets Input and runs frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector3 point) {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public enum KeyCode { Escape }

    public class Texture {
        public string name;
    }

    public class GameObject {
        public string name;
        public Transform transform;
        private bool active = true;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = new Transform { gameObject = this };
        }

        /// <summary>
        /// Only flips the flag: a behaviour added while inactive never gets Awake, and OnEnable and
        /// OnDisable are never called, whereas Unity calls Awake on first activation and OnEnable
        /// or OnDisable on each change.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public bool activeInHierarchy {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null) {
                Engine.behaviours.Add(behaviour);
                if (activeInHierarchy) behaviour.Call("Awake");
            }
            return component;
        }

        public T GetComponent<T>() where T : class {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>This object's components of the type, then its active children's, in order.</summary>
        public Component[] GetComponentsInChildren(Type type) {
            List<Component> found = new List<Component>();
            if (activeInHierarchy) Collect(type, found);
            return found.ToArray();
        }

        private void Collect(Type type, List<Component> found) {
            found.AddRange(components.Where(type.IsInstanceOfType));
            foreach (Transform child in transform.children.Where(c => c.gameObject.activeInHierarchy)) {
                child.gameObject.Collect(type, found);
            }
        }
    }

    public class Component {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class GUIText : Component {
        public string text;
    }

    public class GUITexture : Component {
        public Texture texture;
        public Color color = new Color(.5f, .5f, .5f, .5f);
        public Rect pixelInset;
        /// <summary>
        /// Returns pixelInset alone; Unity's GetScreenRect also places the rectangle by the
        /// transform's position and scale.
        /// </summary>
        public Rect GetScreenRect() { return pixelInset; }
    }

    public class MonoBehaviour : Component {
        internal bool started;

        public static void print(object message) { Console.WriteLine(message); }

        /// <summary>Calls the method, private too, once that much game time has passed.</summary>
        public void Invoke(string methodName, float time) {
            Engine.invokes.Add(Tuple.Create(this, methodName, Engine.time + time));
        }

        internal void Call(string methodName) {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>What the player does in this frame, as the host sets it; cleared after each frame. The
    /// host has no keyboard, so no key is ever down.</summary>
    public static class Input {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseUp;

        /// <summary>
        /// Only button 0 can ever be down here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }

    /// <summary>The engine's frame loop: Start, Update, then the Invokes that fall due.</summary>
    public static class Engine {
        internal static double time;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();

        public static void Frame(float length) {
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                if (behaviour.gameObject.activeInHierarchy && !behaviour.started) {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                if (behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
            }
            time += length;
            foreach (Tuple<MonoBehaviour, string, double> due in invokes.Where(i => i.Item3 <= time).ToArray()) {
                invokes.Remove(due);
                due.Item1.Call(due.Item2);
            }
            Input.mouseDown = Input.mouseUp = false;
        }

        /// <summary>Drops every object, so that a new scene starts from nothing.</summary>
        public static void Clear() {
            behaviours.Clear();
            invokes.Clear();
            time = 0;
        }
    }

    /// <summary>Saved values, kept in PlayerPrefs.txt in the current folder, a KEY=VALUE line each.</summary>
    public static class PlayerPrefs {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values {
            get {
                if (values == null) {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FileName)) {
                        foreach (string line in File.ReadAllLines(FileName).Where(l => l.Contains('='))) {
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) {
            int value;
            return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static float GetFloat(string key) {
            float value;
            return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        public static string GetString(string key) {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        /// <summary>
        /// Rewrites the whole file on every set, whereas Unity keeps changes in memory until
        /// PlayerPrefs.Save or application quit.
        /// </summary>
        public static void SetString(string key, string value) {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll() {
            Values.Clear();
            Save();
        }

        private static void Save() {
            File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
