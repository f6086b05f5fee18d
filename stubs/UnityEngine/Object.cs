// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Time.time + t));

        public static void DestroyImmediate(Object obj) => Engine.Remove(obj);

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;

        public static T FindObjectOfType<T>() where T : Object => Engine.Find(typeof(T)).FirstOrDefault() as T;

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Find(type).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            found.CopyTo(array, 0);
            return (Object[])array;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag, activeSelf = source.activeSelf };
            // Copies only this object's own components, field by field and shallowly, with no
            // children, and the clones wake at the next frame. Unity clones the whole hierarchy
            // and runs Awake on active clones during the call.
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.Attach(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.SetParent(parent);
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public Transform transform;
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Engine.Log((value ? "+" : "-") + name);
            if (value) foreach (var b in GetComponents<MonoBehaviour>()) Engine.Wake(b);
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A missing receiver is skipped silently; Unity by default logs an error.
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Send(b, methodName, value);
        }

        /// <summary>
        /// Checks only activeSelf, so a child of an inactive parent is found; Unity's Find searches
        /// only objects active in the hierarchy and also accepts paths.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent ? parent.root : this;

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });

        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Engine.Send(this, methodName, value));
    }
}
