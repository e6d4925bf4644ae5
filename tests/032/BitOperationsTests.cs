/*
 * Checks that WrappedShift rotates a 32-bit value left, so bits shifted out at the top wrap back
 * in at the bottom.
 */
using NORREFEN.Numerics;
using Xunit;

namespace NORREFEN.Tests.XamlControls
{
    public class BitOperationsTests
    {
        [Fact]
        public void WrappedShiftRotatesBitsBackIn()
        {
            // Bit 31 wraps round to bit 0 and bit 0 moves to bit 1, which gives 3.
            Assert.Equal(0x00000003, BitOperations.WrappedShift(unchecked((int)0x80000001), 1));
            Assert.Equal(0x12345678, BitOperations.WrappedShift(0x12345678, 0));
            Assert.Equal(0x23456781, BitOperations.WrappedShift(0x12345678, 4));
        }
    }
}
