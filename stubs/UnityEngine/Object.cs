// Stand-in for the Unity engine: objects, components and the parent-child hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Dead(Object o) => o is null || o.destroyed;
        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a prefab with its children into the scene, public fields included, then runs Awake.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new List<GameObject>();
            var copy = Copy(original, null, copies);
            Engine.Enter(copies);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, List<GameObject> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copies.Add(copy);
            foreach (var c in original.components)
            {
                var n = copy.Add(c.GetType());
                foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(n, f.GetValue(c));
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, copies);
            return copy;
        }

        /// <summary>Removes the object and its children at the end of the frame's updates.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj) Engine.toDestroy.Add(obj);
        }

        public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new();
        internal bool prefab, inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform(this);
            Engine.built?.Add(this);
        }

        internal GameObject root => transform.parent == null ? this : transform.parent.gameObject.root;
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        internal Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (inScene) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        /// <summary>Looks on this object first, then down through its children.</summary>
        public T GetComponentInChildren<T>() => gameObject.Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    /// <summary>Position relative to the parent, so a child moves with it.</summary>
    public class Transform
    {
        internal readonly GameObject gameObject;
        internal readonly List<Transform> children = new();
        internal Vector3 localPosition;
        Transform parentTransform;
        public Quaternion rotation;

        internal Transform(GameObject gameObject) => this.gameObject = gameObject;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield; the engine resumes it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this && c.routine == routine)) c.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }
}
