// Plain stand-in for the game engine: an RGBA color.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

        public override string ToString()
        {
            return "RGBA(" + r.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + ", "
                + g.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + ", "
                + b.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + ", "
                + a.ToString("F3", System.Globalization.CultureInfo.InvariantCulture) + ")";
        }
    }
}
