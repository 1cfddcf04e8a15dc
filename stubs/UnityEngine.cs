// Stand-in for the Unity engine: a plain replacement of only the members that src/ calls,
// with Unity's player loop (Engine) so that the scripts run under .NET. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        /// <summary>
        /// Only a null reference converts to false; Unity's conversion is also false for an object
        /// that has been destroyed.
        /// </summary>
        public static implicit operator bool(Object o) { return (object)o != null; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public string tag;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            Engine.scene.Add(this);
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            var b = c as MonoBehaviour;
            if (b != null)
            {
                // Awake is sent at once even when the GameObject is inactive, so in Scene.Make it
                // runs before wire; Unity holds Awake back until the object is first active.
                b.Send("Awake");
                if (activeSelf) b.Send("OnEnable");
            }
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SendMessage(string methodName)
        {
            // A message that no component answers is dropped silently; Unity's SendMessage by
            // default logs an error when there is no receiver.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Send(methodName);
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
            {
                if (!value) b.StopAllCoroutines();
                b.Send(value ? "OnEnable" : "OnDisable");
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that matches nothing gives null here whether or not it is defined; Unity
            // throws when the tag is not in its tag list.
            return Engine.scene.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    // No parents: position is localPosition, rotation is the local rotation.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position { get { return localPosition; } set { localPosition = value; } }

        // Moves along the world axes.
        public void Translate(Vector3 translation) { localPosition += translation; }
        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                if (gameObject != null && gameObject.activeSelf && this is MonoBehaviour)
                    ((MonoBehaviour)this).Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal object Send(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return m == null ? null : m.Invoke(this, null);
        }

        public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Send(methodName)); }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add(new Engine.Routine { owner = this, body = routine, frame = Engine.frame, since = Time.time });
        }

        public void StopAllCoroutines() { Engine.routines.RemoveAll(r => r.owner == this); }

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Time.time + time));
        }

        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.Item1 == this); }

        public static void print(object message) { Debug.Log(message); }
    }

    // The player loop, the host's part that Unity keeps to itself.
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float since; }
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>>();
        internal static int frame;

        public static void NewScene()
        {
            scene.Clear(); routines.Clear(); invokes.Clear();
            frame = 0;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
        }

        // One frame of the given real seconds.
        public static void Step(float seconds)
        {
            frame++;
            Time.realtimeSinceStartup += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var b in scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()))
            {
                if (!b.gameObject.activeSelf || !b.enabled) continue;
                if (!b.started) { b.started = true; b.Send("Start"); }
                b.Send("Update");
            }
            foreach (var i in invokes.Where(i => i.Item3 <= Time.time).ToList())
            {
                invokes.Remove(i);
                i.Item1.Send(i.Item2);
            }
            foreach (var r in routines.ToList())
            {
                var wait = r.body.Current as WaitForSeconds;
                if (!routines.Contains(r) || r.frame >= frame || (wait != null && Time.time < r.since + wait.seconds)) continue;
                routines.Remove(r);
                r.owner.StartCoroutine(r.body);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public byte[] data;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        /// <summary>
        /// Compares each component exactly; Unity's == also counts vectors as equal when they
        /// differ by a tiny distance.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Math.Clamp(t, 0f, 1f);
        }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        // Unity's order: about z, then x, then y.
        public static Quaternion Euler(Vector3 euler)
        {
            return Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) { fields[fieldName] = value; }
    }

    // Does its request when made, so it is done by the next frame: GET, or POST of a form; file:// reads the file.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        byte[] bytes;
        public string error { get; private set; }
        public string text { get { return bytes == null ? null : System.Text.Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Each read wraps the raw bytes in a new Texture2D without decoding them; Unity decodes
        /// the bytes as a PNG or JPG image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D { data = bytes }; } }

        public WWW(string url, WWWForm form = null)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.LocalPath);
                    return;
                }
                var answer = form == null ? client.GetAsync(uri).Result : client.PostAsync(uri, new FormUrlEncodedContent(form.fields)).Result;
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                else bytes = answer.Content.ReadAsByteArrayAsync().Result;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory for the life of the process only; Unity keeps PlayerPrefs on disk between
        /// runs.
        /// </summary>
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }
}
