// Stand-in for the Unity engine: the frame loop, time, input, scenes, saving and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<MonoBehaviour> created = new List<MonoBehaviour>();
        internal static List<GameObject> destroys = new List<GameObject>();
        internal static string load;
        internal static string scene;
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static Action<string> build;

        public static GameObject Prefab(GameObject obj)
        {
            roots.Remove(obj);
            return obj;
        }

        public static void Open(string name)
        {
            roots.ForEach(r => r.Kill());
            roots.Clear();
            created.Clear();
            destroys.Clear();
            Physics2D.touching.Clear();
            scene = name;
            build(name);
        }

        internal static IEnumerable<GameObject> Tree(GameObject obj) =>
            obj.activeSelf ? obj.transform.children.Select(c => c.gameObject).SelectMany(Tree).Prepend(obj) : Enumerable.Empty<GameObject>();

        public static List<GameObject> Active() => roots.SelectMany(Tree).ToList();

        internal static List<Component> Components() => Active().SelectMany(g => g.components).ToList();

        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                messages[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null && !target.destroyed && target.gameObject.activeInHierarchy)
            {
                try
                {
                    method.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (!script.awake) { script.awake = true; Send(script, "Awake"); }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour script in Components().OfType<MonoBehaviour>().Where(s => s.started && s.enabled))
            {
                Send(script, message);
            }
        }

        public static void Frame()
        {
            HashSet<Component> live = new HashSet<Component>(Components());
            List<MonoBehaviour> fresh = created.Where(s => !s.started && live.Contains(s)).ToList();
            fresh.ForEach(Wake);
            // Start is sent even to scripts whose enabled is false, while Unity waits until such a
            // script is enabled.
            fresh.ForEach(s => { s.started = true; Send(s, "Start"); });
            created.RemoveAll(s => s.started || s.destroyed);

            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            // Yielded values are ignored, so each routine advances once per Frame. Routines on
            // inactive objects pause here, where Unity stops them.
            foreach (MonoBehaviour script in Components().OfType<MonoBehaviour>())
            {
                foreach (IEnumerator routine in script.routines.ToList())
                {
                    if (!routine.MoveNext()) { script.routines.Remove(routine); }
                }
            }
            foreach (KeyCode key in Input.downs.ToList())
            {
                // OnGUI runs only once for each newly pressed key, while Unity also calls it for
                // layout and repaint events.
                Event.current = new Event { isKey = true, keyCode = key };
                Broadcast("OnGUI");
            }

            foreach (GameObject obj in destroys.Where(d => !d.destroyed))
            {
                // No OnDestroy message is sent here, unlike Unity.
                obj.Kill();
                if (obj.transform.parent == null) { roots.Remove(obj); } else { obj.transform.parent.children.Remove(obj.transform); }
            }
            destroys.Clear();
            Input.downs.Clear();
            Input.ups.Clear();
            if (load != null)
            {
                string next = load;
                load = null;
                Open(next);
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Update also gets the fixed step times timeScale rather than Unity's measured frame time.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
        public static float unscaledDeltaTime => fixedDeltaTime;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static List<KeyCode> downs = new List<KeyCode>();
        internal static List<KeyCode> ups = new List<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => downs.Contains(key);
        public static bool GetKeyUp(KeyCode key) => ups.Contains(key);
        public static float GetAxis(string axis) => axes.TryGetValue(axis, out float value) ? value : 0;

        public static void Press(KeyCode key)
        {
            if (held.Add(key)) { downs.Add(key); }
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key)) { ups.Add(key); }
        }

        public static void SetAxis(string axis, float value) => axes[axis] = value;
    }

    public enum KeyCode
    {
        /// <summary>
        /// These numeric values differ from Unity's, where A is 97, so int casts do not match.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
    }

    public class Event
    {
        public static Event current;
        public bool isKey;
        public KeyCode keyCode;
    }

    public static class Application
    {
        public static string persistentDataPath;
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// Public properties are written too, while Unity's JsonUtility writes fields only.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Handheld
    {
        /// <summary>
        /// This does nothing, while Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }

    public class TextAreaAttribute : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.load = name;

        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
