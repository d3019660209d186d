// Stand-in for Unity's UI module (UnityEngine.UI): ScrollRect keeps its scroll position, Shadow is a
// drop-shadow effect the game only switches on and off (Behaviour.enabled); nothing is drawn.

namespace UnityEngine.UI
{
    // Only the vertical position (1 = top, 0 = bottom) is kept.
    public class ScrollRect : MonoBehaviour
    {
        /// <summary>
        /// Kept as set, unlike Unity, which works it out from the content and viewport bounds.
        /// </summary>
        public float verticalNormalizedPosition { get; set; } = 1f;
    }

    public class Shadow : MonoBehaviour
    {
    }
}
