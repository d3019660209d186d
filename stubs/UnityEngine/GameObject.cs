// Stand-in for the Unity engine (UnityEngine): GameObject, a node of the scene holding components;
// every GameObject's transform is a RectTransform (component 0). Activation drives Awake and stops
// coroutines, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Every live GameObject, in creation order.
        internal static readonly List<GameObject> s_all = new List<GameObject>();

        [NonSerialized] internal readonly List<Component> m_components = new List<Component>();
        [NonSerialized] internal bool m_activeSelf = true;
        [NonSerialized] private readonly RectTransform m_transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            s_all.Add(this);
            Transform.s_roots.Add(m_transform);
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed)
                {
                    return false;
                }
                for (Transform t = m_transform; t is not null; t = t.m_parent)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            // On a destroyed GameObject this stub returns silently, where Unity throws a
            // MissingReferenceException.
            if (m_destroyed || m_activeSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_activeSelf = value;
            OnActiveInHierarchyChanged(before, activeInHierarchy);
        }

        internal void OnActiveInHierarchyChanged(bool before, bool after)
        {
            if (!before && after)
            {
                AwakeHierarchy(this);
            }
            else if (before && !after)
            {
                StopCoroutinesInHierarchy(this);
            }
        }

        // Awake on the not yet awoken MonoBehaviours of the active part of go's hierarchy.
        internal static void AwakeHierarchy(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is not null && !mb.m_destroyed && !mb.m_awoken && go.activeInHierarchy)
                {
                    mb.CallAwake();
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                AwakeHierarchy(child.m_gameObject);
            }
        }

        private static void StopCoroutinesInHierarchy(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb is not null)
                {
                    CoroutineRunner.StopAll(mb);
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                StopCoroutinesInHierarchy(child.m_gameObject);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Makes the component with its type's constructor (private ones too); Awake runs at once if this
        // GameObject is active in the hierarchy, else when it first becomes so.
        public Component AddComponent(Type componentType)
        {
            // On a destroyed GameObject this stub logs an error and returns null, where Unity
            // throws a MissingReferenceException.
            if (m_destroyed)
            {
                Debug.LogError("AddComponent on the destroyed GameObject '" + name + "'");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return m_transform;
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            Attach(component);
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb is not null && activeInHierarchy)
            {
                mb.CallAwake();
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            MonoBehaviour mb = component as MonoBehaviour;
            if (mb is not null)
            {
                MonoBehaviour.s_all.Add(mb);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c is T found)
                {
                    list.Add(found);
                }
            }
            return list.ToArray();
        }

        // This GameObject first, then its children depth-first (inactive ones included).
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in m_transform.m_children)
            {
                found = child.m_gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Children first, then the components (coroutines stop); leaves the parent's child list.
        internal void DestroyHierarchy()
        {
            if (m_destroyed)
            {
                return;
            }
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.m_gameObject.DestroyHierarchy();
            }
            foreach (Component c in m_components.ToArray())
            {
                c.MarkDestroyed();
            }
            m_transform.DetachFromParent();
            m_destroyed = true;
        }
    }
}
