// Stand-in for what Unity's player does and no script calls: the scene table, spawning a script
// with its serialized fields filled as a scene would, the frame loop (level load, Start, Update,
// Invoke, coroutines, time) and one frame's input. The example and the tests drive the game here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static float time;
        internal static object pendingLevel;
        internal static int level = -1;

        /// <summary>Every line that the game logged, in order.</summary>
        public static readonly List<string> Lines = new List<string>();

        public static bool Quitting { get; internal set; }

        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void Log(string line)
        {
            Console.WriteLine(line);
            Lines.Add(line);
        }

        /// <summary>Adds a scene to the build order; build spawns its scripts.</summary>
        public static void Scene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Forgets every object, the scene table's state and the stored preferences.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToList()) Object.Destroy(o);
            routines.Clear();
            invokes.Clear();
            pendingLevel = null;
            level = -1;
            Quitting = false;
            Lines.Clear();
            PlayerPrefs.Reload();
        }

        /// <summary>
        /// A new object with script T, whose null public fields of engine types are filled as the
        /// scene would fill them: a new object named after the field, ten for an array, and a
        /// [Serializable] nested class with its own fields filled. Then Awake.
        /// </summary>
        public static T Spawn<T>() where T : MonoBehaviour
        {
            T script = (T)new GameObject(typeof(T).Name).Attach(typeof(T));
            Fill(script);
            Send(script, "Awake");
            return script;
        }

        static void Fill(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(target) != null) continue;
                object value = Make(f.FieldType, f.Name);
                if (value != null) f.SetValue(target, value);
            }
        }

        static object Make(Type type, string name)
        {
            if (type.IsArray)
            {
                if (!typeof(Object).IsAssignableFrom(type.GetElementType())) return null;
                Array array = Array.CreateInstance(type.GetElementType(), 10);
                for (int i = 0; i < array.Length; i++) array.SetValue(Make(type.GetElementType(), name + i), i);
                return array;
            }
            if (type == typeof(GameObject)) return new GameObject(name);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name).AddComponent(type);
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            if (type.IsClass && type.IsNested && type.IsDefined(typeof(SerializableAttribute)))
            {
                object nested = Activator.CreateInstance(type);
                Fill(nested);
                return nested;
            }
            return null;
        }

        /// <summary>
        /// Calls a message (Awake, Start, Update, OnMouseDown, ...) by name at any access level. An
        /// exception is logged and the game goes on, as in Unity.
        /// </summary>
        internal static void Send(Component target, string message)
        {
            for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                Call(() => m.Invoke(target, null));
                return;
            }
        }

        static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Log("ERROR " + (e is TargetInvocationException ? e.InnerException : e));
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours =>
            objects.ToList().Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>().ToList());

        /// <summary>
        /// One frame: a pending level load, Start once for each new behaviour, Update, 1/60 s of
        /// time, due Invokes and coroutines; then the frame's input clears.
        /// </summary>
        public static void Frame()
        {
            if (pendingLevel != null) LoadPending();
            foreach (MonoBehaviour b in Behaviours.Where(b => b.enabled && !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours.Where(b => b.enabled && b.started && b).ToList())
                if (b && b.gameObject.activeSelf) Send(b, "Update");
            time += 1f / 60f;
            foreach (var i in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(i);
                if (!i.owner) continue;
                MethodInfo m = i.owner.GetType().GetMethod(i.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else
                    Call(() => m.Invoke(i.owner, null));
            }
            foreach (Routine r in routines.Where(r => r.due <= time).ToList())
            {
                routines.Remove(r);
                if (r.owner) Step(r);
            }
            Input.keysDown.Clear();
            Input.mouseDown = Input.mouseUp = false;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !Quitting; i++) Frame();
        }

        /// <summary>A frame in which Input.GetKeyDown(key) is true.</summary>
        public static void Key(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
        }

        /// <summary>
        /// A frame with mouse button 0 down at (x, y), then one with it up. The object whose
        /// collider is under the point gets OnMouseDown and OnMouseUp.
        /// </summary>
        public static void Tap(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Collider2D hit = Physics2D.OverlapPoint(new Vector2(x, y));
            Input.mouseDown = Input.mouseHeld = true;
            SendToObject(hit, "OnMouseDown");
            Frame();
            Input.mouseHeld = false;
            Input.mouseUp = true;
            SendToObject(hit, "OnMouseUp");
            Frame();
        }

        static void SendToObject(Collider2D hit, string message)
        {
            if (hit) foreach (MonoBehaviour b in hit.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(b, message);
        }

        /// <summary>
        /// Presses the button wired to method: selects an object of that name in the EventSystem,
        /// calls the first script in the scene that has that public method (with arg, as int when
        /// it parses), then runs a frame. False when no script has it.
        /// </summary>
        public static bool Click(string method, string arg = null)
        {
            EventSystem.current.currentSelectedGameObject = GameObject.Find(method) ?? new GameObject(method);
            foreach (MonoBehaviour b in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                MethodInfo m = b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                if (m == null) continue;
                Call(() => m.Invoke(b, m.GetParameters().Select(p => arg == null ? (p.HasDefaultValue ? p.DefaultValue : null)
                    : Convert.ChangeType(int.TryParse(arg, out int n) ? n : (object)arg, p.ParameterType)).ToArray()));
                Frame();
                return true;
            }
            return false;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) =>
            Step(new Routine { owner = owner, body = body });

        static void Step(Routine r)
        {
            bool more = false;
            Call(() => more = r.body.MoveNext());
            if (!more) return;
            object wait = r.body.Current;
            r.due = time + (wait is WaitForSeconds w ? w.seconds : wait is WaitForSecondsRealtime wr ? wr.seconds : 1e-4f);
            routines.Add(r);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add((owner, method, time + delay));

        static void LoadPending()
        {
            object wanted = pendingLevel;
            pendingLevel = null;
            int index = wanted is int n ? n : scenes.FindIndex(s => s.name == (string)wanted);
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Level '" + wanted + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject o in objects.Where(o => !o.keep).ToList()) Object.Destroy(o);
            level = index;
            Log("Loaded scene " + scenes[index].name);
            scenes[index].build();
        }
    }
}
