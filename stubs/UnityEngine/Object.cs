// Stand-in for the Unity engine's scripting layer: objects, components and their life cycle (no rendering, physics or sound).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

        public override string ToString() { return name; }

        public static T FindObjectOfType<T>() where T : Component
        {
            return SceneManager.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string tag) { return gameObject.tag == tag; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here only changes the field; in Unity, enabling or disabling a
        /// MonoBehaviour on an active object also calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;

        internal void Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, AnyInstance, null, System.Type.EmptyTypes, null);
            if (m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal void Activate()
        {
            if (live) return;
            live = true;
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled) Call("OnEnable");
        }

        internal void Deactivate()
        {
            if (!live) return;
            live = false;
            PlayerLoop.Stop(this);
            if (enabled) Call("OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Start(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)GetType().GetMethod(methodName, AnyInstance).Invoke(this, null));
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public int layer;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            SceneManager.objects.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy && !SceneManager.building) Propagate(value);
        }

        internal void Propagate(bool on)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                if (on) behaviour.Activate(); else behaviour.Deactivate();
            foreach (Transform child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(on);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy && !SceneManager.building) behaviour.Activate();
            return component;
        }

        // calls the method on each component that has it, converting words and numbers to its parameters
        public void SendMessage(string methodName, params object[] args)
        {
            bool received = false;
            foreach (Component component in components.ToList())
            {
                MethodInfo m = component.GetType().GetMethod(methodName, AnyInstance);
                if (m == null) continue;
                received = true;
                // Unlike Unity, whose SendMessage passes at most one value as it is, this stub
                // passes any number of arguments and converts each that does not fit its parameter
                // with Convert.ChangeType.
                object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsInstanceOfType(args[i]) ? args[i]
                    : System.Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, values, null);
            }
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        /// <summary>
        /// Here rotation is a separate field, not tied to localEulerAngles, unlike Unity, where
        /// both describe one orientation.
        /// </summary>
        public Quaternion rotation;

        public Vector3 position
        {
            // World position here is the parents' positions plus the local one, ignoring their
            // rotation and scale, which Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        // keeps the world position, as Unity does
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }
}
