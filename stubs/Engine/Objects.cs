// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): a plain replacement that really runs the scripts, with the
// lifetime rules they rely on. Frames, scenes and messages are driven by StandIn.Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
            {
                return IsNull(a) && IsNull(b);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Takes effect at the end of the frame, children included.</summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            Engine.Keep(go.transform.root.gameObject);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.FindObjectOfType(type);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Instantiate(original);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal bool kept;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            var t = new Transform();
            t.gameObject = this;
            components.Add(t);
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Deactivating only clears the flag here and no component is told of it, unlike the
        /// engine, which calls OnDisable on the object's enabled behaviours.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) Engine.Activated(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        /// <summary>Calls the named method on every component of this object that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Find(name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }

        public Transform transform { get { return owner.transform; } }

        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it runs no OnEnable or OnDisable, unlike the
        /// engine's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        /// <summary>Calls the named method after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.Invoke(this, methodName, time);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Coroutine
    {
        internal Coroutine()
        {
        }
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = new Vector3(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// A local value that is never combined with the parent's, unlike the engine's rotation,
        /// which is in world space.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>
        /// The local position is kept as it is, so the world position moves with the new parent,
        /// unlike the engine's SetParent, which by default keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        /// <summary>The parent's position plus the local position scaled by the parent's scale.</summary>
        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                Vector3 p = parentTransform.position;
                Vector3 s = parentTransform.localScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The direct child of that name, or null.</summary>
        public Transform FindChild(string name)
        {
            return children.Find(c => c.name == name);
        }

        public int GetSiblingIndex()
        {
            // A root object gives 0 here, unlike the engine, which gives its place among the
            // scene's root objects.
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
