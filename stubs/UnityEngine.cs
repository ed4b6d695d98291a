// Stand-in for the Unity engine: only the types and members that src/ and stubs/ call, plus the
// player loop (Engine) that the host program drives. No rendering, audio output or real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            // Only this conversion sees destruction: == null is a plain reference test here, while
            // in Unity a destroyed object also compares equal to null.
            return o != null && !o.destroyed;
        }

        /// <summary>
        /// Deep copy of a GameObject, its children and their components; fields that point into
        /// the copied hierarchy point at the copy. The copy is a root at position.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored and the copy keeps the source's name, where Unity
            // applies the rotation and adds (Clone) to the name.
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, map);
            foreach (var pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component)) continue;
                // Every field, public or not, is copied by reflection, where Unity copies only
                // serialized fields.
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        if (value is Object o && map.ContainsKey(o)) value = map[o];
                        f.SetValue(pair.Value, value);
                    }
                }
            }
            copy.transform.position = position;
            Engine.Enable(copy.Hierarchy());
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform)
            {
                Copy(child.gameObject, map).transform.parent = copy.transform;
            }
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once, with no OnDisable or OnDestroy sent, where Unity
            // destroys at the end of the frame.
            if (obj is GameObject go)
            {
                foreach (GameObject g in go.Hierarchy())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                    Engine.objects.Remove(g);
                }
                go.transform.parent = null;
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; internal set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool keep;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal List<GameObject> Hierarchy()
        {
            var list = new List<GameObject> { this };
            foreach (Transform child in transform) list.AddRange(child.gameObject.Hierarchy());
            return list;
        }

        public void SetActive(bool value)
        {
            List<GameObject> changed = Hierarchy().Where(g => g.activeInHierarchy != value).ToList();
            activeSelf = value;
            changed = changed.Where(g => g.activeInHierarchy == value).ToList();
            if (value) Engine.Enable(changed);
            else if (!Engine.loading) changed.ForEach(g => g.SendMessage("OnDisable"));
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable is sent here, where Unity sends them at once to a component
            // added to an active object.
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A missing method is skipped silently, where Unity's default SendMessage logs an
            // error for a message with no receiver.
            foreach (Component c in components.ToList()) c.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal void Send(string methodName, object value = null)
        {
            if (!methods.TryGetValue((GetType(), methodName), out MethodInfo m))
            {
                m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(GetType(), methodName)] = m;
            }
            if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Positions add up along the parent chain with no rotation or scale applied, unlike
            // Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed and never wrapped, where Unity reports them in the range 0 to 360.
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        /// <summary>
        /// Turns to face the target: yaw around y, then pitch around x.
        /// </summary>
        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            double yaw = Math.Atan2(d.x, d.z), pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            eulerAngles = new Vector3((float)(pitch * 180 / Math.PI), (float)(yaw * 180 / Math.PI), 0);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }

        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
    }

    public struct Quaternion
    {
        /// <summary>
        /// The struct has no components, so identity holds no data, unlike Unity's (0, 0, 0, 1).
        /// </summary>
        public static readonly Quaternion identity = new Quaternion();
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// There is no gravity or collision response: Step only adds velocity times the frame time
        /// to the position, where Unity applies gravity by default.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url + " (no browser here)"); }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt in the program's own folder, read and written on each call.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> Read()
        {
            if (!File.Exists(path)) return new Dictionary<string, string>();
            return File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static int GetInt(string key) { return Read().TryGetValue(key, out string v) ? int.Parse(v) : 0; }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// The player loop, host side (not a Unity API): scene loading and frames.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
        static readonly HashSet<(Collider, Collider)> inside = new HashSet<(Collider, Collider)>();
        internal static bool loading;
        static double time;

        /// <summary>
        /// Destroys every object but DontDestroyOnLoad ones, runs build with no message sent, then
        /// sends Awake and OnEnable to each active component in the order built.
        /// </summary>
        public static void LoadScene(Action build)
        {
            foreach (GameObject go in objects.ToList())
            {
                Transform root = go.transform;
                while (root.parent != null) root = root.parent;
                if (!root.gameObject.keep) Object.Destroy(go);
            }
            int kept = objects.Count;
            loading = true;
            build();
            loading = false;
            Enable(objects.Skip(kept).ToList());
        }

        internal static void Enable(List<GameObject> list)
        {
            if (loading) return;
            foreach (GameObject go in list.Where(g => g.activeInHierarchy))
            {
                foreach (Component c in go.components.ToList())
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        c.Send("Awake");
                    }
                    if (IsOn(c)) c.Send("OnEnable");
                }
            }
        }

        static bool IsOn(Component c)
        {
            return c && c.gameObject.activeInHierarchy && (c as Behaviour)?.enabled != false;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            // null waits for the next frame.
            double wait = routine.Current is WaitForSeconds w ? w.seconds : 1e-5;
            routines.Add((owner, routine, time + wait));
        }

        /// <summary>
        /// One frame: Start, physics (rigidbodies move, triggers get OnTriggerEnter), Update,
        /// coroutines, LateUpdate.
        /// </summary>
        public static void Step(float dt)
        {
            Time.deltaTime = dt;
            time += dt;
            List<Component> all = objects.SelectMany(g => g.components).ToList();
            foreach (Component c in all.Where(c => IsOn(c) && !c.started))
            {
                c.started = true;
                c.Send("Start");
            }

            foreach (Rigidbody body in all.OfType<Rigidbody>().Where(IsOn))
            {
                body.transform.position += body.velocity * dt;
            }
            List<Collider> colliders = all.OfType<Collider>().Where(IsOn).ToList();
            foreach (Collider trigger in colliders.Where(c => c.isTrigger))
            {
                foreach (Collider other in colliders.Where(c => !c.isTrigger))
                {
                    Vector3 d = other.transform.position - trigger.transform.position;
                    bool isInside = Math.Abs(d.x) <= trigger.size.x / 2 && Math.Abs(d.y) <= trigger.size.y / 2 && Math.Abs(d.z) <= trigger.size.z / 2;
                    if (!isInside) inside.Remove((trigger, other));
                    else if (inside.Add((trigger, other))) trigger.gameObject.SendMessage("OnTriggerEnter", other);
                }
            }

            foreach (Component c in all.Where(IsOn)) c.Send("Update");

            foreach (var r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.at <= time + 1e-6)
                {
                    routines.Remove(r);
                    Resume(r.owner, r.routine);
                }
            }

            foreach (Component c in all.Where(IsOn)) c.Send("LateUpdate");
        }
    }
}
