// Plain stand-in for the game engine: art and sound assets (material, texture, sprite, audio clip). They only hold
// their values; nothing is drawn or played.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
        }
    }
}
