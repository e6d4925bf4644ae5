namespace NORREFEN.Numerics
{
    /// <summary>
    /// Bit helpers used for hash codes.
    /// </summary>
    public static class BitOperations
    {
        /// <summary>
        /// Rotates the bits of <paramref name="value"/> left by <paramref name="shift"/> places; the bits that leave
        /// on the left come back on the right.
        /// </summary>
        public static int WrappedShift(int value, int shift)
        {
            uint bits = (uint)value;
            shift &= 31;
            return (int)((bits << shift) | (bits >> (32 - shift)));
        }
    }
}
