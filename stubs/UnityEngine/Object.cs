// Stand-in for the Unity engine (UnityEngine): Object, the base of every engine object, with Unity's
// "destroyed equals null" semantics, Destroy (immediate here), Instantiate and FindObject(s)OfType.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private string m_name = "";
        [NonSerialized] internal bool m_destroyed;

        // A component's name is its GameObject's.
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        // Unity's comparison: a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aMissing = !a;
            bool bMissing = !b;
            if (aMissing || bMissing)
            {
                return aMissing && bMissing;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return m_destroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return m_destroyed ? "null" : name + " (" + GetType().FullName + ")";
        }

        internal Object CloneAsset()
        {
            Object copy = (Object)MemberwiseClone();
            copy.m_destroyed = false;
            return copy;
        }

        // Destroys at once: a GameObject with its children and components (their coroutines stop) leaves
        // its parent; a component leaves its GameObject; anything else is marked destroyed.
        public static void Destroy(Object obj)
        {
            if (!obj)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go is not null)
            {
                go.DestroyHierarchy();
            }
            else if (component is not null)
            {
                component.DestroyComponent();
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        // Copies a GameObject (or a component's GameObject) with its children and components; references
        // inside the copied hierarchy point at the copies. Awake runs on the copies if active.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)Cloner.Clone(original, parent);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Find<T>())
            {
                return found;
            }
            return null;
        }

        // Live objects whose GameObject is active in the hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return new List<T>(Find<T>()).ToArray();
        }

        private static IEnumerable<T> Find<T>() where T : Object
        {
            foreach (GameObject go in GameObject.s_all.ToArray())
            {
                if (go.m_destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T asT)
                {
                    yield return asT;
                }
                foreach (Component c in go.m_components.ToArray())
                {
                    if (!c.m_destroyed && c is T found)
                    {
                        yield return found;
                    }
                }
            }
        }
    }
}
