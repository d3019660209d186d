// Stand-in for Unity's UI module (UnityEngine.UI): ScrollRect keeps its scroll position, Shadow is a
// drop-shadow effect the game only switches on and off (Behaviour.enabled); nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    /// <summary>A scroll view; only its vertical position (1 = top, 0 = bottom) is kept.</summary>
    public class ScrollRect : MonoBehaviour
    {
        private float m_verticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return m_verticalNormalizedPosition; }
            set { m_verticalNormalizedPosition = value; }
        }
    }

    /// <summary>A drop-shadow effect on a UI element; only `enabled` (inherited) matters.</summary>
    public class Shadow : MonoBehaviour
    {
    }
}
