// Plain stand-in for the game engine: the placement of a UI element (a Transform with a size). Adding it to a
// GameObject replaces the object's plain Transform.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        // The element's rectangle around its centre, in its own space.
        public Rect rect
        {
            get { return new Rect(-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); }
        }
    }
}
