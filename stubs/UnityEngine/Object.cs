// Stand-in for the Unity engine's objects and scripts: GameObject, its components and the MonoBehaviour
// messages (Awake, OnEnable, Start, Update), SendMessage, Invoke and coroutines, run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.doomed.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool keep;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = new Transform { gameObject = this };
            components.Add(transform);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value)
        {
            var was = Tree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (var g in Tree().ToList())
            {
                if (!g.activeInHierarchy) Engine.routines.RemoveAll(r => r.owner.gameObject == g);
                else if (!was.Contains(g)) g.components.ToList().ForEach(Engine.Enable);
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // As the engine serializes a new script, an unset public string is empty rather than null.
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.Enable(c);
            return c;
        }

        /// <summary>
        /// A method that no script on the object has is skipped silently here; Unity by default
        /// logs an error that the message had no receiver.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.Call(c, methodName, args);
        }

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(t => t.gameObject.Tree()).Prepend(this);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        public void SendMessage(string methodName, params object[] args) => gameObject.SendMessage(methodName, args);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { owner = this, routine = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
        }

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class RequireComponent : Attribute
    {
        internal readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
