// Stand-in for the Unity engine (UnityEngine): the members that the game's scripts call, written
// from those calls. There is no renderer, physics engine or audio; the frame loop is in Host.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Destruction is immediate here: the object's components are removed and it leaves
        /// Host.objects at once, while Unity delays destruction until after the current Update
        /// loop. A Transform is only marked destroyed here, while Unity refuses to destroy it and
        /// logs an error.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (Component c in go.components.ToList()) Destroy(c);
                Host.objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
            }
            if (!(obj is null)) obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        /// <summary>
        /// The clone gets new components of the same types, with default field values and their own
        /// Awake, and no children. Unity copies the original's field values and child objects.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.tag = original.tag;
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                clone.AddComponent(c.GetType());
            return clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool isActive = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => isActive;
        public bool active { get => isActive; set => SetActive(value); }
        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => isActive = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = Attach(type);
            Host.Send(c, "Awake");
            return c;
        }

        // Adds the component without calling Awake, so that the host can fill its fields first.
        internal Component Attach(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(System.Collections.IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time);
        public static void print(object message) => Debug.Log(message);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) => this.type = type;
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString());
        public static void LogError(object message) => Host.Log("ERROR " + message);
    }

    public static class Application
    {
        /// <summary>
        /// This is a fixed value, while Unity returns the version set in the project's player
        /// settings.
        /// </summary>
        public static string version => "1.0";

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                path = Path.GetFullPath(string.IsNullOrEmpty(path) ? "data" : path);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static int loadedLevel => Host.level;
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void LoadLevel(int index) => Host.pendingLevel = index;
        /// <summary>
        /// The URL is only logged, while Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Host.Log("OpenURL " + url);

        /// <summary>
        /// This only logs and sets Host.Quitting, so the code after the call keeps running. The
        /// host's frame loop decides what happens next.
        /// </summary>
        public static void Quit()
        {
            Host.Log("Application.Quit");
            Host.Quitting = true;
        }
    }

    /// <summary>
    /// Typed values in memory, read from and written to PlayerPrefs.txt in persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> All
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                        prefs[Uri.UnescapeDataString(p[1])] = p[0] == "int" ? int.Parse(p[2]) : (object)Uri.UnescapeDataString(p[2]);
                return prefs;
            }
        }

        internal static void Reload() => prefs = null;

        public static bool HasKey(string key) => All.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => All.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => All.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => All[key] = value;
        public static void SetString(string key, string value) => All[key] = value;

        public static void Save() =>
            File.WriteAllLines(FilePath, All.Select(p => (p.Value is int ? "int" : "string") + "\t" +
                Uri.EscapeDataString(p.Key) + "\t" + (p.Value is int i ? i.ToString() : Uri.EscapeDataString((string)p.Value))));
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>
    /// What the host set for this frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool mouseDown, mouseUp, mouseHeld;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// No touches are reported, and only mouse button 0 can give true below, while Unity
        /// reports real touches and buttons 1 and 2.
        /// </summary>
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800 by 480, while Unity reports the real screen size.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.Where(o => o.activeSelf && o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        // One world unit is one pixel.
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Rigidbody2D : Component { }

    public static class Physics2D
    {
        /// <summary>
        /// Each collider counts as an unrotated box of its size, centred on its object's position,
        /// and the first hit in object order wins. Unity tests the real collider shapes.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point) =>
            Host.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>())
                .FirstOrDefault(c => c.enabled &&
                    Math.Abs(point.x - c.transform.position.x) <= c.size.x / 2 &&
                    Math.Abs(point.y - c.transform.position.y) <= c.size.y / 2);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
        public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public static class SystemInfo
    {
        static string Read(string path) => File.Exists(path) ? File.ReadAllText(path).Trim() : "n/a";

        public static string deviceUniqueIdentifier => Read("/etc/machine-id");
        public static string deviceModel => Read("/sys/devices/virtual/dmi/id/product_name");
        public static string operatingSystem => RuntimeInformation.OSDescription;
        public static OperatingSystemFamily operatingSystemFamily =>
            OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystem.IsWindows()
                ? OperatingSystemFamily.Windows : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystemFamily.Other;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        /// <summary>
        /// This is fixed at 0, while Unity reports the device's graphics memory.
        /// </summary>
        public static int graphicsMemorySize => 0;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    /// <summary>
    /// No network here: https://HOST/PATH?QUERY answers the file $WWW_ROOT/HOST/PATH, and a
    /// missing file sets error. The answer is there at once.
    /// </summary>
    public class WWW
    {
        public string text { get; } = string.Empty;
        public string error { get; }

        public WWW(string url) : this(url, null) { }

        /// <summary>
        /// postData is ignored, so a form is never sent and a request succeeds or fails only by the
        /// file. Unity's WWW sends postData as a POST request.
        /// </summary>
        public WWW(string url, byte[] postData)
        {
            string root = Environment.GetEnvironmentVariable("WWW_ROOT");
            Uri uri = new Uri(url);
            string path = string.IsNullOrEmpty(root) ? null : Path.Combine(root, uri.Host, uri.AbsolutePath.TrimStart('/'));
            if (path != null && File.Exists(path))
                text = File.ReadAllText(path);
            else
                error = "Cannot resolve destination host: " + uri.Host;
        }

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        internal Texture2D() { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Nothing is drawn here, so the pixels stay blank.
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }

        /// <summary>
        /// The image holds only zero bytes, whatever the texture was given, while Unity encodes the
        /// texture's real pixels.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                z.Write(new byte[(width * 4 + 1) * height]);
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8;
            header[9] = 6;
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Only the width and height are read from the header and no pixels are decoded, so data
        /// that is not PNG fails. Unity also decodes the pixels and accepts JPG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24 || Encoding.ASCII.GetString(data, 12, 4) != "IHDR") return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }

        static void BigEndian(byte[] b, int at, int value)
        {
            for (int i = 0; i < 4; i++) b[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] c = new byte[data.Length + 12];
            BigEndian(c, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, c, 4);
            data.CopyTo(c, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < c.Length - 4; i++)
            {
                crc ^= c[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            BigEndian(c, c.Length - 4, (int)~crc);
            s.Write(c);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// The rect and pivot are ignored, while Unity uses them to cut the sprite from the texture
        /// and place its origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, name = texture.name };
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color white => new Color(1, 1, 1, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero => new Vector3(0, 0, 0);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Logs the name of each clip played.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public void Play() => PlayOneShot(clip);
        public void PlayOneShot(AudioClip clip) => Host.Log("Sound " + clip?.name);
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Host.Log("Sound " + clip?.name);
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
    }

    public class GUITexture : Behaviour
    {
        public Texture2D texture;
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    /// <summary>
    /// Routes to the active platform (Play Games once it is activated); signed out before that.
    /// </summary>
    public static class Social
    {
        class SignedOutUser : ILocalUser
        {
            public string id => null;
            public string userName => null;
            public bool authenticated => false;
            public void Authenticate(Action<bool> callback) => callback(false);
        }

        static readonly ILocalUser signedOut = new SignedOutUser();

        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active?.localUser ?? signedOut;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void LoadAchievements(Action<IAchievement[]> callback) => Active.LoadAchievements(callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        string id { get; }
        string userName { get; }
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
        DateTime lastReportedDate { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowLeaderboardUI();
    }
}

namespace UnityEngine.Events { }

namespace UnityEngine.Purchasing { }
