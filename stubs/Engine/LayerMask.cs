// Plain stand-in for the game engine: layer names and numbers.
namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "Bullet";
            names[9] = "Obstacle";
            names[10] = "Structure";
            names[11] = "Weapon";
        }

        // The layer's number, or -1 for a name that is not a layer.
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != null && names[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        // The layer's name, or an empty string for a number without one.
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= names.Length || names[layer] == null)
            {
                return "";
            }
            return names[layer];
        }
    }
}
