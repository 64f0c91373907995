// Stand-in for UnityEngine.Color.
namespace UnityEngine
{
    /// <summary>
    /// Has only a few of Unity's named colors and none of its operators.
    /// </summary>
    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);

        public static Color red => new Color(1f, 0f, 0f);

        public static Color green => new Color(0f, 1f, 0f);

        public static Color grey => new Color(0.5f, 0.5f, 0.5f);

        public static Color gray => grey;

        public static implicit operator Color32(Color c)
        {
            return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
        }

        private static byte Byte(float f) => (byte)Mathf.RoundToInt(Mathf.Clamp01(f) * 255f);
    }
}
