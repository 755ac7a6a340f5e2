// Plain stand-in for the game engine: art and sound assets (material, texture, sprite, audio clip). They only hold
// their values; nothing is drawn or played.
using System.Collections.Generic;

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
        public float length;
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        private readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            foreach (KeyValuePair<string, Vector2> pair in source.textureOffsets)
            {
                textureOffsets[pair.Key] = pair.Value;
            }
        }

        public Vector2 mainTextureOffset
        {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            textureOffsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 offset;
            textureOffsets.TryGetValue(propertyName, out offset);
            return offset;
        }
    }
}
