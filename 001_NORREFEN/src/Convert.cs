using System;

namespace NORREFEN
{
    public static class Convert
    {
        #region Color

        // opacity is a double between 0 - 1 that indicates the ratio.
        // transparency is a double between 0 - 100 that represents percentage.
        public static double OpacityToTransparency(double opacity)
        {
            // For example, opacity 0.25 gives transparency 75.
            return 100 - (opacity * 100);
        }

        // opacity is a double between 0 - 1 that indicates the ratio.
        // transparency is a double between 0 - 100 that represents percentage.
        public static double TransparencyToOpacity(double transparency)
        {
            // For example, transparency 75 gives opacity 0.25.
            return (100 - transparency) / 100;
        }

        // transparency is a double between 0 - 100 that represents percentage.
        // alpha is a byte between 0 - 255 that indicates the ratio.
        public static double AlphaToTransparency(byte alpha)
        {
            // For example, alpha 51 gives 100 - 20 = 80.
            return 100 - ((double)alpha / 255 * 100);
        }

        // transparency is a double between 0 - 100 that represents percentage.
        // alpha is a byte between 0 - 255 that indicates the ratio.
        public static byte TransparencyToAlpha(double transparency)
        {
            // Rounds to the nearest byte; for example, transparency 80 gives 51. Input outside 0 -
            // 100 falls outside the byte range before the cast.
            return (byte)Math.Round(((100 - transparency) / 100 * 255));
        }

        #endregion
    }
}
