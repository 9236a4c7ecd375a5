// Stand-in for the host's Utilities library; only the colour helpers that TPMSupport calls.
using System;
using System.Drawing;

namespace Utilities
{
    public class Utilities
    {
        /// <summary>
        /// Blends the colour toward white by the given fraction (0 keeps it, 1 gives white).
        /// </summary>
        public static Color Lighten(Color color, double amount)
        {
            return Blend(color, Color.White, amount);
        }

        /// <summary>
        /// Blends the colour toward black by the given fraction (0 keeps it, 1 gives black).
        /// </summary>
        public static Color Darken(Color color, double amount)
        {
            return Blend(color, Color.Black, amount);
        }

        static Color Blend(Color from, Color to, double amount)
        {
            return Color.FromArgb(from.A,
                (int)Math.Round(from.R + (to.R - from.R) * amount),
                (int)Math.Round(from.G + (to.G - from.G) * amount),
                (int)Math.Round(from.B + (to.B - from.B) * amount));
        }
    }
}
