/*
 * Pins the number-format, arithmetic and clipboard rules by calling them directly. It covers hex
 * and binary text in both directions, the format checks, each calculation mode with its
 * divide-by-zero and negative-percent cases, and linear interpolation over an array and over a map
 * rectangle. It also checks which clipboard prefixes pick a source format.
 */
using System;
using System.Drawing;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // StringConversion, Tools and ClipboardInformation: the rules the fields and grids rest on.
    public class B_RulesTests
    {
        [Fact]
        public void StringConversionFormatsAndParsesHexBinaryAndDetectsFormats()
        {
            // ToHex(255.9) gives FF, so the fraction is dropped; rounding up to 256 would give
            // 100.
            Assert.Equal("FF", StringConversion.ToHex(255.9));
            // The 0x prefix is accepted, and an empty string parses to 0 instead of throwing.
            Assert.Equal(26, StringConversion.FromHex("0x1A"));
            Assert.Equal(0, StringConversion.FromHex(""));
            Assert.Equal("101", StringConversion.ToBinary(5.0));
            Assert.Equal(5UL, StringConversion.FromBinary("101"));
            Assert.True(StringConversion.IsHex("0xbeef"));
            // A bare prefix with no digits is not hex, and 102 is not binary because of the digit
            // 2.
            Assert.False(StringConversion.IsHex("0x"));
            Assert.False(StringConversion.IsBinary("102"));
            Assert.True(StringConversion.IsValueObjectType("0x1F", ValueObjectTypes.Hex));
            Assert.False(StringConversion.IsValueObjectType("12", ValueObjectTypes.Binary));
        }

        [Fact]
        public void CalculateAppliesEachModeAndKeepsTheValueOnDivisionByZero()
        {
            Assert.Equal(3.5, Tools.Calculate(1.25, CalculationModes.Add, 2.25), 10);
            Assert.Equal(-1, Tools.Calculate(1, CalculationModes.Subtract, 2), 10);
            Assert.Equal(7.5, Tools.Calculate(2.5, CalculationModes.Multiply, 3), 10);
            // Division by zero returns the left value, 4, unchanged, and New returns the right
            // operand, 9.
            Assert.Equal(4, Tools.Calculate(4, CalculationModes.Divide, 0), 10);
            Assert.Equal(9, Tools.Calculate(4, CalculationModes.New, 9), 10);
            // Percent takes the right operand as a percentage of the left, so 50 percent of 4 is
            // 2; a negative percentage yields 0.
            Assert.Equal(2, Tools.Calculate(4, CalculationModes.Percent, 50), 10);
            Assert.Equal(0, Tools.Calculate(4, CalculationModes.Percent, -10), 10);
            // InterpolationX is a mode that Calculate does not carry out; it throws.
            Assert.Throws<NotImplementedException>(() => Tools.Calculate(1, CalculationModes.InterpolationX, 1));
        }

        [Fact]
        public void InterpolateSpreadsLinearlyBetweenTheEnds()
        {
            var curve = new double[] { 10, 0, 0, 0, 20 };
            Tools.Interpolate(curve, 0, 4);
            // The ends at index 0 and 4 stay, and each inner step adds (20 - 10) / 4 = 2.5.
            Assert.Equal(new double[] { 10, 12.5, 15, 17.5, 20 }, curve);
            Assert.Throws<ArgumentNullException>(() => Tools.Interpolate(null, 0, 1));

            var map = new double[3, 1] { { 0 }, { 0 }, { 8 } };
            // The three cells sit at axis values 0, 1 and 4, so the middle one gets 8 * 1/4 = 2
            // and not the index midpoint 4: the axis spacing sets the weight.
            Tools.Interpolate(new double[] { 0, 1, 4 }, true, map, new Rectangle(0, 0, 3, 1));
            Assert.Equal(2, map[1, 0], 10);
        }

        [Fact]
        public void ClipboardPrefixesSelectTheSourceFormat()
        {
            // A hex prefix returns true, strips the prefix and the spaces, and reports Hex.
            Assert.True(ClipboardInformation.DetectIncaFormatType("hex 1A 2B", out string text, out ValueObjectTypes format));
            Assert.Equal("1A2B", text);
            Assert.Equal(ValueObjectTypes.Hex, format);
            // The binnibbles prefix selects Binary.
            Assert.True(ClipboardInformation.DetectIncaFormatType("binnibbles 0101 1", out text, out format));
            Assert.Equal(ValueObjectTypes.Binary, format);
            // An unknown leading word returns false, leaves the text as given and reports
            // Physical; a plain number also returns false.
            Assert.False(ClipboardInformation.DetectIncaFormatType("volts 12", out text, out format));
            Assert.Equal("volts 12", text);
            Assert.Equal(ValueObjectTypes.Physical, format);
            Assert.False(ClipboardInformation.DetectIncaFormatType("12.5", out text, out format));
        }
    }
}
