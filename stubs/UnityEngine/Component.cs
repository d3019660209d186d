// Stand-in for the Unity engine (UnityEngine): Component, Behaviour and MonoBehaviour, with the magic
// methods Awake, Start, Update and OnApplicationPause found by name (any visibility) as Unity does,
// and the coroutine entry points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject is null ? null : m_gameObject.transform; }
        }

        internal override string GetName()
        {
            return m_gameObject is null ? base.GetName() : m_gameObject.name;
        }

        internal override void SetName(string value)
        {
            if (m_gameObject is null)
            {
                base.SetName(value);
            }
            else
            {
                m_gameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        internal virtual void DestroyComponent()
        {
            MarkDestroyed();
            if (m_gameObject is not null)
            {
                m_gameObject.m_components.Remove(this);
            }
        }

        internal virtual void MarkDestroyed()
        {
            m_destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            // Only stores the flag; Unity also calls OnEnable or OnDisable when it changes.
            set { m_enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Every live MonoBehaviour, in creation order.
        internal static readonly List<MonoBehaviour> s_all = new List<MonoBehaviour>();

        [NonSerialized] internal bool m_awoken;
        [NonSerialized] internal bool m_started;

        // Runs the routine at once up to its first yield; null (an error logged) if the GameObject is inactive.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartNamed(routine, null);
        }

        // Starts the parameterless IEnumerator method of that name (private ones too).
        public Coroutine StartCoroutine(string methodName)
        {
            if (!CanStartCoroutine())
            {
                return null;
            }
            MethodInfo method = MagicMethods.Find(GetType(), methodName, Type.EmptyTypes);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                return null;
            }
            return StartNamed(routine, methodName);
        }

        private Coroutine StartNamed(IEnumerator routine, string methodName)
        {
            if (!CanStartCoroutine())
            {
                return null;
            }
            if (routine == null)
            {
                Debug.LogError("StartCoroutine: routine is null");
                return null;
            }
            return CoroutineRunner.Start(this, routine, methodName);
        }

        private bool CanStartCoroutine()
        {
            if (m_destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the MonoBehaviour was destroyed!");
                return false;
            }
            if (m_gameObject is null || !m_gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return false;
            }
            return true;
        }

        // Stops the coroutines of this behaviour started with StartCoroutine(methodName).
        public void StopCoroutine(string methodName)
        {
            CoroutineRunner.StopByName(this, methodName);
        }

        public void StopAllCoroutines()
        {
            CoroutineRunner.StopAll(this);
        }

        internal override void MarkDestroyed()
        {
            CoroutineRunner.StopAll(this);
            base.MarkDestroyed();
        }

        internal void CallAwake()
        {
            m_awoken = true;
            MagicMethods.Call(this, MagicMethods.Of(GetType()).Awake, null, false);
        }

        internal void CallStart()
        {
            m_started = true;
            MagicMethods.Call(this, MagicMethods.Of(GetType()).Start, null, true);
        }

        internal bool HasUpdate
        {
            get { return MagicMethods.Of(GetType()).Update != null; }
        }

        internal void CallUpdate()
        {
            MagicMethods.Call(this, MagicMethods.Of(GetType()).Update, null, false);
        }

        internal void CallOnApplicationPause(bool paused)
        {
            MagicMethods.Call(this, MagicMethods.Of(GetType()).OnApplicationPause, new object[] { paused }, false);
        }
    }

    // Finds Unity's magic methods by name, any visibility, declared anywhere below MonoBehaviour.
    internal static class MagicMethods
    {
        /// <summary>
        /// Only these four are looked up, so OnEnable, OnDisable, OnDestroy, LateUpdate and Unity's
        /// other messages never run here.
        /// </summary>
        internal sealed class Entry
        {
            public MethodInfo Awake;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo OnApplicationPause;
        }

        private static readonly Dictionary<Type, Entry> s_cache = new Dictionary<Type, Entry>();

        internal static Entry Of(Type type)
        {
            lock (s_cache)
            {
                Entry entry;
                if (!s_cache.TryGetValue(type, out entry))
                {
                    entry = new Entry
                    {
                        Awake = Find(type, "Awake", Type.EmptyTypes),
                        Start = Find(type, "Start", Type.EmptyTypes),
                        Update = Find(type, "Update", Type.EmptyTypes),
                        OnApplicationPause = Find(type, "OnApplicationPause", new[] { typeof(bool) }),
                    };
                    s_cache[type] = entry;
                }
                return entry;
            }
        }

        internal static MethodInfo Find(Type type, string name, Type[] parameterTypes)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length != parameterTypes.Length)
                    {
                        continue;
                    }
                    bool match = true;
                    for (int i = 0; i < ps.Length; i++)
                    {
                        match &= ps[i].ParameterType == parameterTypes[i];
                    }
                    if (match)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        // Exceptions are logged and the game goes on, as in Unity.
        internal static void Call(MonoBehaviour mb, MethodInfo method, object[] args, bool coroutineResult)
        {
            if (method == null)
            {
                return;
            }
            try
            {
                object result = method.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
                IEnumerator routine = result as IEnumerator;
                if (coroutineResult && routine != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
