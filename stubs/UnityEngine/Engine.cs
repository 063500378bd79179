// Stand-in for the Unity engine's player loop and 2D physics, driven by the host (the example and the tests):
// one frame is one fixed step of 0.02 s: Start, FixedUpdate, physics, Update, coroutines, then the frame's destroys.
// Physics is plain: a Rigidbody2D moves by its velocity, and boxes that begin to overlap get OnTriggerEnter2D.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    /// <summary>
    /// Drives the imitation: the host calls Frame, Frames or Seconds to advance in 0.02 s steps.
    /// Objects holds each live GameObject and Routines the running coroutines. Destroys wait in a
    /// timed list until the end of a frame whose time reaches theirs. Start, Update and
    /// OnTriggerEnter2D are found by name through reflection and cached per type, and Reset clears
    /// this shared state between runs.
    /// </summary>
    public static class Engine
    {
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal string name;
            internal IEnumerator body;
            internal float wakeTime;
            internal int frame;
        }

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        private static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static bool tap, back;
        private static int frameCount;

        public static void Frame()
        {
            frameCount++;
            Input.mouseUp = Input.mouse && !tap;
            Input.mouse = Input.mouseDown = tap;
            Input.escape = back;
            tap = back = false;
            Time.unscaledDeltaTime = Time.fixedDeltaTime;
            // FixedUpdate runs exactly once per frame while timeScale is above 0, never several
            // times or none as in Unity's catch-up loop; Seconds(0.05f) runs ceil(0.05 / 0.02) = 3
            // frames.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Live().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            if (Time.timeScale > 0f)
            {
                Run("FixedUpdate");
                Physics();
            }
            Run("Update");

            foreach (Routine routine in Routines.ToArray())
            {
                if (!Routines.Contains(routine) || routine.frame == frameCount || Time.time < routine.wakeTime)
                {
                    continue;
                }
                if (routine.owner.Dead || !routine.owner.gameObject.activeInHierarchy)
                {
                    Routines.Remove(routine);
                    continue;
                }
                Step(routine);
            }

            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                Kill(destroy.obj);
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds / Time.fixedDeltaTime));

        // The mouse button (a touch) is down for the next frame and up the frame after.
        public static void Tap() => tap = true;

        // The device's back key (Escape) is down for the next frame.
        public static void Back() => back = true;

        // What loading a scene does: a serialized field, private ones included, set by name.
        public static void Set(object target, string field, object value)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, Members);
                if (info != null)
                {
                    info.SetValue(target, value);
                    return;
                }
            }
            throw new ArgumentException(target.GetType().Name + " has no field " + field);
        }

        // An asset that Resources.Load finds under that path.
        public static void Register(string path, Object asset) => Assets[path] = asset;

        // A clean start: no objects, routines, assets, input, paid products; time at 0 and running; saved data read again.
        public static void Reset()
        {
            Objects.ForEach(g => g.destroyed = true);
            Objects.Clear();
            Routines.Clear();
            Assets.Clear();
            destroys.Clear();
            touching.Clear();
            tap = back = Input.mouse = Input.mouseDown = Input.mouseUp = Input.escape = false;
            Time.time = 0f;
            Time.timeScale = 1f;
            Application.platform = RuntimePlatform.Android;
            UnityPurchasing.Paid.Clear();
            PlayerPrefs.Reload();
        }

        private static List<MonoBehaviour> Live() =>
            Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();

        private static void Run(string method)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, method);
                }
            }
        }

        // Calls a method found by name, private ones and those of base classes included; none is no call.
        internal static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(name, Members);
                }
                methods[(type, name)] = method;
            }
            return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        // Awake, once, for each behaviour of an object and its children that is now active in the hierarchy.
        internal static void Awaken(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine routine = new Routine { owner = owner, body = body, name = name };
            Routines.Add(routine);
            Step(routine);
        }

        private static void Step(Routine routine)
        {
            routine.frame = frameCount;
            if (!routine.body.MoveNext())
            {
                Routines.Remove(routine);
                return;
            }
            routine.wakeTime = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
        }

        // A copy of the object and its children; references inside the copied tree point into the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, map);
            foreach (Component component in map.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != null; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(Members))
                    {
                        // Fields other than Object references and Object arrays are copied
                        // shallowly here, so a list in a clone is the original's list; Unity
                        // copies serialized data.
                        object value = field.GetValue(component);
                        if (value is Object[] array)
                        {
                            array = (Object[])array.Clone();
                            for (int i = 0; i < array.Length; i++)
                            {
                                array[i] = array[i] is not null && map.TryGetValue(array[i], out Object mapped) ? mapped : array[i];
                            }
                            field.SetValue(component, array);
                        }
                        else if (value is Object obj && map.TryGetValue(obj, out Object mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }
            Awaken(copy);
            return copy;
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Where(c => c is not Transform))
            {
                Component clone = (Component)component.Copy();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                map[component] = copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is not null)
            {
                destroys.Add((obj, Time.time + delay));
            }
        }

        private static void Kill(Object obj)
        {
            // A destroyed component stays in its object's list here, so GetComponent still returns
            // it, though it compares equal to null; Unity removes it.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Objects.Remove(gameObject);
                gameObject.transform.parent?.children.Remove(gameObject.transform);
                gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
            }
        }

        private static void Physics()
        {
            List<Component> components = Object.FindObjectsOfType<Component>().ToList();
            foreach (Rigidbody2D body in components.OfType<Rigidbody2D>())
            {
                // Bodies move by their velocity times the unscaled fixed step, with no gravity or
                // collision response, unlike Unity's 2D physics.
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            List<BoxCollider2D> boxes = components.OfType<BoxCollider2D>().ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Vector3 gap = a.transform.position - b.transform.position;
                    // Any two enabled boxes trigger here, centred on their transforms with
                    // unscaled size; Unity needs a Rigidbody2D and a trigger collider, and also
                    // sends Stay and Exit, which never happen here.
                    if (!a.enabled || !b.enabled || Math.Abs(gap.x) * 2f >= a.size.x + b.size.x || Math.Abs(gap.y) * 2f >= a.size.y + b.size.y)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Trigger(a, b);
                        Trigger(b, a);
                    }
                }
            }
            touching = now;
        }

        private static void Trigger(Collider2D to, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, "OnTriggerEnter2D", other);
            }
        }
    }
}
