// Stand-in for the Unity engine (UnityEngine): Rigidbody2D keeps the values the game sets; there is
// no physics here, so nothing moves.
namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        public bool simulated { get; set; } = true;
        public float gravityScale { get; set; } = 1f;
        public Vector2 velocity { get; set; }
    }
}
