// Stand-in for the Unity engine (UnityEngine): Rigidbody2D keeps the values the game sets; there is
// no physics here, so nothing moves.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        private bool m_simulated = true;
        private float m_gravityScale = 1f;
        private Vector2 m_velocity;

        public bool simulated { get { return m_simulated; } set { m_simulated = value; } }
        public float gravityScale { get { return m_gravityScale; } set { m_gravityScale = value; } }
        public Vector2 velocity { get { return m_velocity; } set { m_velocity = value; } }
    }
}
