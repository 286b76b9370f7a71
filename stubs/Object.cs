// Engine stand-in: objects, the object hierarchy and its lifetime. An object tests true while it lives
// and compares equal to null once destroyed, as the engine's objects do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { Scene.Destroy(obj, t); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Instantiate(original); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Scene.Instantiate(original);
            Transform t = copy is GameObject go ? go.transform : ((Component)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Scene.LiveObjects().SelectMany(g => g.m_Components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Prefab;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Each object gets a RectTransform here, so a cast to RectTransform always succeeds;
            // Unity gives a new GameObject a plain Transform, and that cast then fails.
            m_Transform = new RectTransform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Scene.Register(this);
        }

        internal GameObject(string name, bool prefab) : this(name) { m_Prefab = prefab; }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Prefabs (the host's templates) never run scripts; only their copies do.</summary>
        internal bool InScene { get { return !m_Destroyed && !m_Transform.root.gameObject.m_Prefab; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            Scene.ActiveChanged(this, before);
        }

        /// <summary>
        /// Any string is compared as it stands here; Unity reports an error when the tag is not
        /// defined in the project.
        /// </summary>
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_Destroyed); }
        public T[] GetComponents<T>() { return m_Components.Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Scene.Subtree(this).Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.m_Components).Where(c => c is T && !c.m_Destroyed).Cast<T>().ToArray();
        }

        /// <summary>
        /// Inactive objects on the way up are searched here too; Unity's default call returns only
        /// components on active objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type0) == null)
                    AddComponent(req.m_Type0);
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            if (InScene && activeInHierarchy)
                Scene.Wake(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object that has it, with or without the argument.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no script has is dropped silently here; by default Unity logs an
            // error when a message finds no receiver.
            foreach (Component c in m_Components.ToArray())
            {
                if (c is Behaviour && !c.m_Destroyed)
                    Scene.Call(c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            foreach (GameObject g in Scene.LiveObjects())
            {
                if (g.name != path[0])
                    continue;
                Transform t = g.transform;
                for (int i = 1; i < path.Length && t != null; i++)
                    t = t.Find(path[i]);
                if (t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken, m_Started, m_Enabled;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }
        public void SendMessage(string methodName, object value = null) { m_GameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                    return;
                mEnabled = value;
                Scene.EnabledChanged(this);
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal float m_ResumeTime;
        internal int m_WaitFrame;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal readonly List<Scene.Invocation> m_Invokes = new List<Scene.Invocation>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Scene.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            return Scene.StartCoroutine(this, (IEnumerator)Scene.Call(this, methodName, null), methodName);
        }

        public void StopCoroutine(IEnumerator routine) { m_Coroutines.ForEach(c => { if (c.m_Routine == routine) c.m_Done = true; }); }
        public void StopCoroutine(string methodName) { m_Coroutines.ForEach(c => { if (c.m_MethodName == methodName) c.m_Done = true; }); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopAllCoroutines() { m_Coroutines.ForEach(c => c.m_Done = true); }

        public void Invoke(string methodName, float time) { m_Invokes.Add(new Scene.Invocation(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_Invokes.Add(new Scene.Invocation(methodName, Time.time + time, repeatRate));
        }
        public void CancelInvoke() { m_Invokes.ForEach(i => i.Cancelled = true); }
        public void CancelInvoke(string methodName) { m_Invokes.ForEach(i => { if (i.Method == methodName) i.Cancelled = true; }); }
    }
}
