// Plain stand-in for the game engine: a 2D rectangle.
namespace UnityEngine
{
    public struct Rect
    {
        public float width;

        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
        }
    }
}
