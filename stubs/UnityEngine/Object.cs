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

        /// <summary>The object's name (a component's name is its GameObject's).</summary>
        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return m_name; }
        internal virtual void SetName(string value) { m_name = value ?? ""; }

        /// <summary>False when the reference is null or the object was destroyed.</summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.m_destroyed;
        }

        /// <summary>Unity's comparison: a destroyed object equals null.</summary>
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

        /// <summary>Destroys at once: a GameObject with its children and components (their coroutines
        /// stop) leaves its parent; a component leaves its GameObject; anything else is marked destroyed.</summary>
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

        /// <summary>A copy at the scene root (see Instantiate(original, parent)).</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>Copies a GameObject (or a component's GameObject) with its children and components;
        /// references inside the copied hierarchy point at the copies. Awake runs on the copies if active.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            return (T)Cloner.Clone(original, parent);
        }

        /// <summary>The first live object of type T whose GameObject is active in the hierarchy, else null.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T found in Find<T>())
            {
                return found;
            }
            return null;
        }

        /// <summary>Every live object of type T whose GameObject is active in the hierarchy.</summary>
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
