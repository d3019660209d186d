// Stand-in for the Unity engine (UnityEngine): Transform and RectTransform, the hierarchy (parent,
// children in order, sibling index) and local values only; nothing is laid out or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        // The scene-root transforms, in order.
        internal static readonly List<Transform> s_roots = new List<Transform>();

        [NonSerialized] internal Transform m_parent;
        [NonSerialized] internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform()
        {
        }

        public Vector3 localPosition { get; set; } = Vector3.zero;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; } = Vector3.zero;

        // Positions are local only, so worldPositionStays changes nothing; the new child comes last.
        // Becoming active in the hierarchy runs Awake, becoming inactive stops coroutines.
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!parent)
            {
                parent = null;
            }
            // On a destroyed Transform this stub returns silently, where Unity throws a
            // MissingReferenceException.
            if (ReferenceEquals(parent, m_parent) || m_destroyed)
            {
                return;
            }
            for (Transform t = parent; t is not null; t = t.m_parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: '" + name + "' can't become a child of its own descendant");
                    return;
                }
            }
            bool before = m_gameObject.activeInHierarchy;
            SetParentCore(parent);
            m_gameObject.OnActiveInHierarchyChanged(before, m_gameObject.activeInHierarchy);
        }

        internal void SetParentCore(Transform parent)
        {
            DetachFromParent();
            m_parent = parent;
            Siblings.Add(this);
        }

        internal void DetachFromParent()
        {
            List<Transform> siblings = Siblings;
            int index = siblings.FindIndex(t => ReferenceEquals(t, this));
            if (index >= 0)
            {
                siblings.RemoveAt(index);
            }
            m_parent = null;
        }

        private List<Transform> Siblings
        {
            get { return m_parent is null ? s_roots : m_parent.m_children; }
        }

        public int GetSiblingIndex()
        {
            return Siblings.FindIndex(t => ReferenceEquals(t, this));
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            int current = siblings.FindIndex(t => ReferenceEquals(t, this));
            if (current < 0)
            {
                return;
            }
            siblings.RemoveAt(current);
            siblings.Insert(Math.Clamp(index, 0, siblings.Count), this);
        }

        internal override void DestroyComponent()
        {
            Debug.LogError("Can't destroy Transform component of '" + name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
        }
    }

    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
