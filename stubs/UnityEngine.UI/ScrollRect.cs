// Stand-in for Unity's UI module (UnityEngine.UI): ScrollRect keeps its scroll position, Shadow is a
// drop-shadow effect the game only switches on and off (Behaviour.enabled); nothing is drawn.

namespace UnityEngine.UI
{
    // Only the vertical position (1 = top, 0 = bottom) is kept.
    public class ScrollRect : MonoBehaviour
    {
        private float m_verticalNormalizedPosition = 1f;

        public float verticalNormalizedPosition
        {
            get { return m_verticalNormalizedPosition; }
            set { m_verticalNormalizedPosition = value; }
        }
    }

    public class Shadow : MonoBehaviour
    {
    }
}
