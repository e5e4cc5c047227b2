// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour and
// ScriptableObject, with the lifecycle that Host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly Dictionary<int, Object> byId = new Dictionary<int, Object>();
        static int lastId;
        [NonSerialized] readonly int id;
        [NonSerialized] string objectName = "";
        [NonSerialized] internal bool destroyed;

        public Object()
        {
            id = ++lastId;
            byId[id] = this;
        }

        public virtual string name { get => objectName; set => objectName = value; }
        public int GetInstanceID() => id;
        internal virtual bool alive => !destroyed;

        /// <summary>A destroyed object equals null and converts to false.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || !a.alive, bNull = (object)b == null || !b.alive;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Equals is plain reference equality in this stub, so a destroyed object does not Equals
        /// null as it does in Unity.
        /// </summary>
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Takes effect at the end of the frame, or after t game seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only a live GameObject is queued here. Unlike Unity, a component or any other object
            // passed in is left as it is.
            if (obj is GameObject go && go)
                Host.destroys.Add((go, Time.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This stub walks up to the root and marks that. Unity keeps only root objects, or
            // components on them, and warns when given a child.
            Transform root = (target as GameObject ?? ((Component)target).gameObject).transform;
            while ((object)root.parentTransform != null) root = root.parentTransform;
            root.gameObject.persistent = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>Copies the object with its children and components into the scene, and wakes the copy.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Clone(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields(pair.Key, pair.Value, copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Activate(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name);
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            foreach (var child in original.transform.children)
                Clone(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> copies)
        {
            // Every field not marked NonSerialized is copied, private ones included. Unity's
            // Instantiate copies only serialized fields, so there a private field without
            // SerializeField keeps its default.
            for (Type type = from.GetType(); type != typeof(Object); type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsDefined(typeof(NonSerializedAttribute)))
                        field.SetValue(to, CopyValue(field.GetValue(from), copies));
        }

        static object CopyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o)
                return copies.TryGetValue(o, out var copy) ? copy : o;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var newList = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) newList.Add(CopyValue(item, copies));
                return newList;
            }
            return value;
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// This stub only constructs the object. Unity's CreateInstance also calls Awake and
        /// OnEnable on it.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool persistent, asset;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && ((object)transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        /// <summary>OnEnable or OnDisable for every object whose active state in the hierarchy changes.</summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (!wasActive && activeInHierarchy) Host.Activate(this);
            else if (wasActive && !activeInHierarchy) Host.Deactivate(this);
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach(Activator.CreateInstance<T>());
            Host.Activate(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null && child.gameObject.activeSelf)
                    found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        internal override bool alive => base.alive && !owner.destroyed;

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
    }

    /// <summary>position is the world position; children don't follow their parent.</summary>
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;

        public void SetParent(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, enableSent, started;

        internal bool running => this && enabled && gameObject.activeInHierarchy;

        /// <summary>Runs to the first yield at once; Host resumes it on later frames.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.Step(new Coroutine { owner = this, routine = routine });

        public void StopCoroutine(IEnumerator routine) => Host.coroutines.RemoveAll(c => c.routine == routine);

        /// <summary>Calls the (private) method after time game seconds, unless this object is destroyed.</summary>
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.now + time));
    }
}
