// Engine stand-in: the one scene of the process and its player loop (Awake, OnEnable, Start, FixedUpdate,
// Update, coroutines, Invoke, LateUpdate, end of frame, OnDisable, OnDestroy), copies and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        internal sealed class Invocation
        {
            public readonly string Method;
            public float Due;
            public readonly float Repeat;
            public bool Cancelled;

            public Invocation(string method, float due, float repeat) { Method = method; Due = due; Repeat = repeat; }
        }

        static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> sPendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly List<Exception> Errors = new List<Exception>();

        internal static void Register(GameObject go) { sObjects.Add(go); }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return sObjects.Where(g => g.InScene && g.activeInHierarchy).ToArray();
        }

        internal static IEnumerable<GameObject> AllObjects() { return sObjects.Where(g => g.InScene).ToArray(); }

        internal static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.m_Children.ToArray())
            {
                foreach (GameObject g in Subtree(child.gameObject))
                    yield return g;
            }
        }

        /// <summary>
        /// Everything is marked destroyed at once and no script gets OnDisable or OnDestroy; Unity
        /// sends both to scripts when it unloads a scene.
        /// </summary>
        internal static void Clear()
        {
            foreach (GameObject g in sObjects)
            {
                g.m_Destroyed = true;
                g.m_Components.ForEach(c => c.m_Destroyed = true);
            }
            sObjects.Clear();
            sPendingDestroy.Clear();
            Errors.Clear();
        }

        // ---------------------------------------------------------------- messages

        /// <summary>The most derived declaration of the method, whatever its access, as the engine finds it.</summary>
        static MethodInfo Find(Type type, string name)
        {
            if (sMethods.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            }
            sMethods[(type, name)] = found;
            return found;
        }

        internal static object Call(Component target, string name, object arg)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
                return null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType)
                return null;
            try
            {
                return m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("[error] " + e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace);
        }

        // ---------------------------------------------------------------- lifetime

        static bool Runs(Component c)
        {
            return !c.m_Destroyed && c.m_GameObject.InScene && c.m_GameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static void Wake(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Call(c, "Awake", null);
            }
            if (!c.m_Enabled && Runs(c))
            {
                c.m_Enabled = true;
                Call(c, "OnEnable", null);
            }
        }

        static void Sleep(Component c)
        {
            if (c.m_Enabled)
            {
                c.m_Enabled = false;
                Call(c, "OnDisable", null);
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (!go.InScene || wasActive == go.activeInHierarchy)
                return;
            foreach (GameObject g in Subtree(go).ToArray())
            {
                if (go.activeInHierarchy)
                {
                    if (!g.activeInHierarchy)
                        continue;
                    foreach (Component c in g.m_Components.ToArray())
                        Wake(c);
                }
                else
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        Sleep(c);
                        if (c is MonoBehaviour mb)
                            mb.StopAllCoroutines();
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.m_GameObject.InScene || !b.m_GameObject.activeInHierarchy)
                return;
            if (b.enabled)
                Wake(b);
            else
                Sleep(b);
        }

        /// <summary>Puts a template hierarchy into the scene and wakes it, as loading a scene does.</summary>
        internal static void Load(GameObject root)
        {
            root.m_Prefab = false;
            if (root.activeInHierarchy)
                ActiveChanged(root, false);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null)
                return;
            sPendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                foreach (GameObject g in Subtree(go).Reverse().ToArray())
                {
                    foreach (Component c in g.m_Components.ToArray())
                        DestroyComponent(c);
                    g.m_Destroyed = true;
                    sObjects.Remove(g);
                }
                go.transform.m_Parent?.m_Children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.m_GameObject.m_Components.Remove(c);
            }
            else
            {
                // A Transform reaches this branch and is only marked destroyed, so it compares
                // equal to null while its object lives on; Unity refuses to destroy a Transform
                // and logs an error.
                obj.m_Destroyed = true;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
                return;
            Sleep(c);
            if (c.m_Awoken && c.m_GameObject.InScene)
                Call(c, "OnDestroy", null);
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
        }

        // ---------------------------------------------------------------- copies

        /// <summary>
        /// Copies a hierarchy: scripts get their serialized fields (public or [SerializeField]), engine
        /// parts all their fields; references into the copied hierarchy point at the copies.
        /// </summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyObjects(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            }
            if (copy.activeInHierarchy)
                ActiveChanged(copy, false);
            return map[original];
        }

        static GameObject CopyObjects(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag };
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            map[from] = to;
            if (parent != null)
            {
                to.m_Parent = parent;
                parent.m_Children.Add(to);
            }
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            to.pivot = from.pivot;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = go;
                go.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (Transform child in source.transform.m_Children)
                CopyObjects(child.gameObject, to, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Scene).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        continue;
                    if (engine || Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
            if (from is Behaviour b)
                ((Behaviour)to).enabled = b.enabled;
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || t == typeof(AnimationCurve)
                || (t.IsClass && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++)
                        na.SetValue(CopyValue(a.GetValue(i), map), i);
                    return na;
                case IList list when value.GetType().IsGenericType:
                    IList nl = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        nl.Add(CopyValue(item, map));
                    return nl;
                case Delegate d:
                    Delegate rebound = null;
                    foreach (Delegate one in d.GetInvocationList())
                    {
                        rebound = Delegate.Combine(rebound, one.Target is Object target && map.TryGetValue(target, out Object moved)
                            ? Delegate.CreateDelegate(one.GetType(), moved, one.Method) : one);
                    }
                    return rebound;
                case AnimationCurve curve:
                    return new AnimationCurve(curve.keys);
                case string _:
                    return value;
            }
            Type t = value.GetType();
            if (t.IsValueType || !t.IsSerializable || t.Namespace == "UnityEngine")
                return value;
            object copy = Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, CopyValue(f.GetValue(value), map));
            return copy;
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            // A routine started on an inactive or destroyed object gives null here with no
            // message; Unity logs an error when an inactive object starts a coroutine.
            if (routine == null || !owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
                return null;
            var co = new Coroutine(owner, routine, methodName);
            owner.m_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        /// <summary>Runs the coroutine to its next wait, or to its end.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                IEnumerator top = co.m_Stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    more = false;
                    co.m_Stack.Clear();
                    co.m_Stack.Push(top);
                }
                if (co.m_Done)
                    return;
                if (!more)
                {
                    co.m_Stack.Pop();
                    if (co.m_Stack.Count == 0)
                    {
                        co.m_Done = true;
                        return;
                    }
                    continue;
                }
                object wait = top.Current;
                if (wait is IEnumerator nested)
                {
                    co.m_Stack.Push(nested);
                    continue;
                }
                co.m_Wait = wait;
                co.m_WaitFrame = Time.frameCount;
                if (wait is WaitForSeconds w)
                    co.m_ResumeTime = Time.time + w.m_Seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.m_Done)
                return false;
            switch (co.m_Wait)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds _:
                    return !endOfFrame && co.m_WaitFrame < Time.frameCount && Time.time >= co.m_ResumeTime - 1e-5f;
                case Coroutine other:
                    return !endOfFrame && other.m_Done;
                default:
                    return !endOfFrame && co.m_WaitFrame < Time.frameCount;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in Scripts<MonoBehaviour>(false))
            {
                foreach (Coroutine co in mb.m_Coroutines.ToArray())
                {
                    if (Ready(co, endOfFrame) && co.m_Owner.m_GameObject.activeInHierarchy)
                        Advance(co);
                }
                mb.m_Coroutines.RemoveAll(c => c.m_Done);
            }
        }

        static void RunInvokes()
        {
            foreach (MonoBehaviour mb in Scripts<MonoBehaviour>(false))
            {
                foreach (Invocation inv in mb.m_Invokes.ToArray())
                {
                    if (inv.Cancelled || inv.Due > Time.time + 1e-5f || mb.m_Destroyed)
                        continue;
                    if (inv.Repeat > 0)
                        inv.Due += inv.Repeat;
                    else
                        inv.Cancelled = true;
                    Call(mb, inv.Method, null);
                }
                mb.m_Invokes.RemoveAll(i => i.Cancelled);
            }
        }

        // ---------------------------------------------------------------- the frame

        static IEnumerable<T> Scripts<T>(bool runningOnly) where T : Component
        {
            return sObjects.Where(g => g.InScene).SelectMany(g => g.m_Components).OfType<T>()
                .Where(c => !c.m_Destroyed && (!runningOnly || Runs(c))).ToArray();
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Scripts<MonoBehaviour>(true))
            {
                if (Runs(b) && b.m_Started)
                    Call(b, message, null);
            }
        }

        internal static void Step(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            Time.frameCount++;
            foreach (MonoBehaviour mb in Scripts<MonoBehaviour>(true))
            {
                if (!mb.m_Started && Runs(mb))
                {
                    mb.m_Started = true;
                    Call(mb, "Start", null);
                }
            }
            // FixedUpdate runs exactly once per Step and sees the frame's deltaTime; Unity runs it
            // zero or more times per frame on its fixed timestep.
            Each("FixedUpdate");
            Each("Update");
            RunInvokes();
            RunCoroutines(false);
            Each("LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> pending in sPendingDestroy.ToArray())
            {
                if (pending.Value <= Time.time + 1e-5f)
                {
                    sPendingDestroy.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            Input.EndFrame();
        }
    }
}
