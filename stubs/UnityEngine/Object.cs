// Stand-in for the Unity engine (UnityEngine): objects, the hierarchy and MonoBehaviour's messages, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static void Destroy(Object obj) => World.Destroy(obj);
        public static void Destroy(Object obj, float t) => World.DestroyLater(obj, t);
        public static void DontDestroyOnLoad(Object target) => World.KeepOnLoad(target);
        public static T FindObjectOfType<T>() where T : Object => World.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public static T Instantiate<T>(T original) where T : Object => World.Instantiate(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => World.Instantiate(original, parent);

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static implicit operator bool(Object o) => o != null;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        bool active = true;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            World.roots.Add(this);
        }

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value) World.WakeUp();
            else World.StopRoutines(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T).Namespace == "UnityEngine.UI" && !(transform is RectTransform))
            {
                var rect = new RectTransform { localPosition = transform.localPosition, localScale = transform.localScale };
                rect.children = transform.children;
                foreach (var child in rect.children) child.parentTransform = rect;
                rect.parentTransform = transform.parentTransform;
                if (rect.parentTransform != null) rect.parentTransform.children[rect.parentTransform.children.IndexOf(transform)] = rect;
                components.Remove(transform);
                Attach(rect);
            }
            return Attach(new T());
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.owner = this;
            if (component is Transform t) { transform = t; components.Insert(0, t); }
            else components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            // This stub only adds the parents' positions, ignoring their rotation and scale, which
            // Unity applies when turning a local position into a world position.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// In this stub localPosition is kept, so the world position shifts with the new parent.
        /// Unity's SetParent and parent setter keep the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else World.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else World.roots.Add(gameObject);
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so changing it runs no OnEnable or OnDisable. Unity calls
        /// those when a behaviour is enabled or disabled.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => World.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)World.Send(this, methodName));
        public void StopCoroutine(IEnumerator routine) => World.routines.RemoveAll(r => r.owner == this && r.enumerator == routine);

        public void Invoke(string methodName, float time) => World.invokes.Add(new World.Invocation { owner = this, method = methodName, at = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            World.invokes.Add(new World.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine
    {
        internal IEnumerator enumerator;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
}
