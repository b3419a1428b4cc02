// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members that the game's scripts and the host's part call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        static bool Gone(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones the object with its children and components at the scene root; fields that point
        /// into the original's hierarchy point at the clones.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, null, map);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            // Only fields that hold an Object directly are remapped, and list or array fields stay
            // shared with the original through MemberwiseClone, whereas Unity's Instantiate copies
            // serialized collections and remaps the references inside them.
            foreach (var component in map.Values.OfType<Component>().Where(c => !(c is Transform)))
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var copy))
                            field.SetValue(component, copy);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.MemberwiseClone();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        /// <summary>Destroys the object after t scaled seconds; a later call never postpones an earlier one.</summary>
        public static void Destroy(Object obj, float t) => Host.ScheduleDestroy(obj, t);

        /// <summary>
        /// A component passed here throws InvalidCastException, whereas Unity applies
        /// DontDestroyOnLoad to the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        internal static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (var c in gameObject.components) c.destroyed = true;
            foreach (var child in gameObject.transform.children.ToList()) Kill(child.gameObject);
            gameObject.transform.Attach(null);
            GameObject.all.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are searched too, whereas Unity's GetComponentInChildren by default
        /// returns only components on active GameObjects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// The name is matched whole, whereas Unity treats a name containing '/' as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives an empty array here, whereas Unity throws a UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>The components of type T on the active objects.</summary>
        internal static List<T> ActiveComponents<T>() => all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Repeat(this, methodName, time, repeatRate);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation, as the engine does.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                Attach(value);
                position = p;
                rotation = r;
            }
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        internal Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value
                : Vector3.Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Turns forward toward the point; a zero direction leaves the rotation alone.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 1e-5f) rotation = Quaternion.LookRotation(direction);
        }
    }
}
