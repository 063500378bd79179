// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, MonoBehaviour.
// Plain C#, no rendering; Engine.cs runs the player loop over these objects. Transform keeps a parent-relative
// position (parents add their position only), a rotation about z, and moves along the world axes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    /// <summary>
    /// Objects, the hierarchy and behaviours as plain C# objects that Engine's loop reads;
    /// destroyed ones compare equal to null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Dead => this.destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        internal Object Copy() => (Object)this.MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => Engine.Clone(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() =>
            Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }
#pragma warning restore CS0660, CS0661

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            this.transform = this.Attach(new Transform());
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf => this.active;

        public bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            this.active = value;
            Engine.Awaken(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = this.Attach((T)System.Activator.CreateInstance(typeof(T)));
            Engine.Awaken(this);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            component.name = this.name;
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        internal override bool Dead => this.destroyed || this.gameObject.destroyed;

        public Transform transform => this.gameObject.transform;

        public bool CompareTag(string tag) => this.gameObject.tag == tag;

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = this.transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }
    }

    public sealed class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here: a child at local (1,0) under a parent at
            // (2,3) sits at (3,3) even if the parent is turned or scaled, unlike Unity.
            get => this.parent == null ? this.localPosition : this.parent.position + this.localPosition;
            set => this.localPosition = this.parent == null ? value : value - this.parent.position;
        }

        // Setting the parent keeps the world position, as the engine does.
        public Transform parent
        {
            get => this.parentTransform;
            set
            {
                Vector3 world = this.position;
                this.parentTransform?.children.Remove(this);
                this.parentTransform = value;
                value?.children.Add(this);
                this.position = world;
            }
        }

        public Transform root => this.parent == null ? this : this.parent.root;

        public int childCount => this.children.Count;

        public Transform GetChild(int index) => this.children[index];

        /// <summary>
        /// This moves along world axes and ignores this transform's rotation; Unity's Translate
        /// uses local axes by default.
        /// </summary>
        public void Translate(float x, float y, float z) => this.localPosition += new Vector3(x, y, z);

        public void Rotate(float x, float y, float z) => this.rotation.angle += z;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName), methodName);

        public void StopCoroutine(string methodName) => Engine.Routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void StopAllCoroutines() => Engine.Routines.RemoveAll(r => r.owner == this);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute
    {
    }
}
