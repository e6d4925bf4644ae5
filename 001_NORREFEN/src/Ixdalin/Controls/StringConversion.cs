using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// A utility class that converts strings to a certain type or from a certain type to a string.
    /// </summary>
    public static class StringConversion
    {
        #region Methods (Hex and Dec)

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Hexadecimal format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Hexadecimal format.</returns>
        public static string ToHex(decimal value)
        {
            // The cast to ulong drops any fraction, so 12.9 gives "C"; a negative or too-large
            // value is not range-checked here.
            return StringConversion.ToHex((ulong)value);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Hexadecimal format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Hexadecimal format.</returns>
        public static string ToHex(double value)
        {
            // Same truncation as the decimal overload: 255.7 becomes 255 and prints "FF".
            return StringConversion.ToHex((ulong)value);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Hexadecimal format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Hexadecimal format.</returns>
        public static string ToHex(ulong value)
        {
            // Format "X" gives uppercase digits with no prefix and no padding, so 10 gives "A" and
            // 0 gives "0".
            return value.ToString("X", CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the <paramref name="hexText"/> to its equivalent string representation in numeric format.
        /// </summary>
        /// <param name="hexText">A number to convert.</param>
        /// <returns>Numeric representation of the hexText.</returns>
        public static double FromHex(string hexText)
        {
            // Null or empty text counts as zero rather than raising, unlike IsHex, which rejects
            // it.
            if (string.IsNullOrEmpty(hexText))
            {
                return 0;
            }

            // handle the situation if the hex string contains 0x in the beginning, remove the 0x
            if ((hexText.Length > 2) && (string.Compare(hexText.Substring(0, 2), "0x", System.StringComparison.OrdinalIgnoreCase) == 0))
            {
                // The prefix is stripped only when digits follow it, so "0x" on its own reaches
                // the parse unchanged.
                hexText = hexText.Substring(2);
            }

            // HexNumber rejects a "0x" prefix, which is why it is stripped first; the ulong result
            // is widened to double, so values above 2^53 can lose low bits.
            return ulong.Parse(hexText, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Decimal format.
        /// If the <paramref name="decimalPlaces"/> is equal to -1 the number is converted to a string without rounding.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <param name="decimalPlaces">Number of digits after the decimal separator that should be used when rounding the number. If -1 the number is not rounded.</param>
        /// <returns>String representation of value in Decimal format.</returns>
        public static string ToDecimal(decimal value, int decimalPlaces)
        {
            if (decimalPlaces < 0)
            {
                // A negative count of places, not only -1, takes the unrounded path.
                return value.ToString(CultureInfo.CurrentCulture);
            }

            // "F2" rounds to two places and always shows them, so 3.14159 gives "3.14" and 3 gives
            // "3.00".
            return value.ToString("F" + decimalPlaces.ToString(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Decimal format.
        /// If the <paramref name="decimalPlaces"/> is equal to -1 the number is converted to a string without rounding.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <param name="decimalPlaces">Number of digits after the decimal separator that should be used when rounding the number. If -1 the number is not rounded.</param>
        /// <returns>String representation of value in Decimal format.</returns>
        public static string ToDecimal(float value, int decimalPlaces)
        {
            if (decimalPlaces < 0)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }

            // Float precision limits the digits that can be shown, so large place counts print
            // float rounding noise.
            return value.ToString("F" + decimalPlaces.ToString(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Decimal format.
        /// If the <paramref name="decimalPlaces"/> is equal to -1 the number is converted to a string without rounding.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <param name="decimalPlaces">Number of digits after the decimal separator that should be used when rounding the number. If -1 the number is not rounded.</param>
        /// <returns>String representation of value in Decimal format.</returns>
        public static string ToDecimal(int value, int decimalPlaces)
        {
            if (decimalPlaces < 0)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }

            // An int with "F2" gains trailing zeros, so 5 gives "5.00" in a culture using a
            // period.
            return value.ToString("F" + decimalPlaces.ToString(), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Decimal format.
        /// If the <paramref name="decimalPlaces"/> is equal to -1 the number is converted to a string without rounding.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <param name="decimalPlaces">Number of digits after the decimal separator that should be used when rounding the number. If -1 the number is not rounded.</param>
        /// <returns>String representation of value in Decimal format.</returns>
        public static string ToDecimal(double value, int decimalPlaces)
        {
            if (decimalPlaces < 0)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                return value.ToString("F" + decimalPlaces.ToString(), CultureInfo.CurrentCulture);
            }
        }
        #endregion

        #region Methods (Bin)

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Binary format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Binary format.</returns>
        public static string ToBinary(decimal value)
        {
            // The fraction is dropped before conversion and 0 bits means no padding or trimming.
            return StringConversion.ToBinary((ulong)value, 0);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Binary format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Binary format.</returns>
        public static string ToBinary(double value)
        {
            return StringConversion.ToBinary((ulong)value, 0);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Binary format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <returns>String representation of value in Binary format.</returns>
        public static string ToBinary(ulong value)
        {
            return StringConversion.ToBinary(value, 0);
        }

        /// <summary>
        /// Converts the numeric <paramref name="value"/> to its equivalent string representation in Binary format.
        /// </summary>
        /// <param name="value">A number to convert.</param>
        /// <param name="bits">The requested number of bits. The converted number is always checked to be this number of bits wide.</param>
        /// <returns>String representation of value in Binary format.</returns>
        public static string ToBinary(ulong value, int bits)
        {
            // Starts empty so a zero value produces no digits in the loop; the final check
            // supplies "0".
            string binaryText = string.Empty;

            while (value > 0)
            {
                // Each remainder is the next lowest bit and is prepended, so 6 gives "0", "10",
                // then "110".
                ulong reminder = value % 2;
                binaryText = reminder.ToString() + binaryText;
                value /= 2;
            }

            // add or remove bits so that the number has the requested length
            if (bits > 0)
            {
                if (binaryText.Length < bits)
                {
                    binaryText = binaryText.PadLeft(bits, '0');
                }
                else if (binaryText.Length > bits)
                {
                    // Keeps only the lowest bits, so 13 ("1101") with bits 3 gives "101".
                    binaryText = binaryText.Substring(binaryText.Length - bits);
                }
            }

            // Runs after padding, so zero with bits 4 already reads "0000" and only zero with no
            // padding lands here.
            if (binaryText.Length == 0)
            {
                binaryText = "0";
            }

            return binaryText;
        }

        /// <summary>
        /// Converts the <paramref name="binaryText"/> to its equivalent string representation in numeric format.
        /// </summary>
        /// <param name="binaryText">A number to convert.</param>
        /// <returns>Numeric representation of the binaryText.</returns>
        public static ulong FromBinary(string binaryText)
        {
            // Weight of the current digit, doubled per step from the right: "101" gives 1 + 4 = 5.
            ulong value = 1;
            ulong intValue = 0;

            for (int i = (binaryText.Length - 1); i >= 0; i--)
            {
                // Any character other than '1' counts as a zero bit, so unchecked text parses
                // without error; call IsBinary first.
                if (binaryText[i] == '1')
                {
                    intValue += value;
                }

                // Past 64 digits the weight overflows ulong and wraps, so higher digits have no
                // effect.
                value *= 2;
            }

            return intValue;
        }

        #endregion

        #region Methods (IsHex, IsBin, IsDec)

        /// <summary>
        /// Determines if the specified string is in the hex format.
        /// </summary>
        /// <param name="hexText">Hex text.</param>
        /// <returns>true if the string is hex; otherwise false.</returns>
        public static bool IsHex(string hexText)
        {
            // Unlike FromHex, empty text is not hex here.
            if (string.IsNullOrEmpty(hexText))
            {
                return false;
            }

            // handle the situation if the hex string contains 0x in the beginning, remove the 0x
            if ((hexText.Length > 2) && (string.Compare(hexText.Substring(0, 2), "0x", System.StringComparison.OrdinalIgnoreCase) == 0))
            {
                // As in FromHex, a bare "0x" is left intact and then fails on 'x'.
                hexText = hexText.Substring(2);
            }

            foreach (char c in hexText)
            {
                if ((('0' <= c) && (c <= '9')) || (('A' <= c) && (c <= 'F')) || (('a' <= c) && (c <= 'f')))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the specified string is in the Binary format.
        /// </summary>
        /// <param name="binaryText">Text to evaluate.</param>
        /// <returns>true if the string is Binary; otherwise false.</returns>
        public static bool IsBinary(string binaryText)
        {
            if (string.IsNullOrEmpty(binaryText))
            {
                return false;
            }

            foreach (char c in binaryText)
            {
                if ((c == '1') || (c == '0'))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines if the specified string is in the decimal format.
        /// </summary>
        /// <param name="value">A string with a value.</param>
        /// <returns>true if the string is decimal; otherwise false.</returns>
        public static bool IsNumeric(string value)
        {
            double doubleValue;
            // Current culture decides separators, so "1,5" is numeric where the comma is the
            // decimal point; hex letters and a "0x" prefix are rejected since AllowHexSpecifier is
            // not set.
            return double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out doubleValue);
        }

        /// <summary>
        /// Determines if the specified string is in a valid ValueObjectType format.
        /// </summary>
        /// <param name="text">The string to evaluate.</param>
        /// <returns>true if the string is of a valid ValueObjectType; otherwise false.</returns>
        public static bool IsValidValueObjectType(string text)
        {
            // Physical always matches, so after Binary and Decimal checks this returns true for
            // any text, including null.
            if (IsValueObjectType(text, ValueObjectTypes.Binary))
            {
                return true;
            }
            else if (IsValueObjectType(text, ValueObjectTypes.Decimal) || IsValueObjectType(text, ValueObjectTypes.Physical))
            {
                return true;
            }
            else if (IsValueObjectType(text, ValueObjectTypes.Hex))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if the specified string is in the specified format.
        /// </summary>
        /// <param name="text">The string to evaluate.</param>
        /// <param name="valueObjectType">The format to test.</param>
        /// <returns>true if the string is in the specified valueObjectType; otherwise false.</returns>
        public static bool IsValueObjectType(string text, ValueObjectTypes valueObjectType)
        {
            if (valueObjectType == ValueObjectTypes.Decimal && IsNumeric(text))
            {
                return true;
            }
            else if (valueObjectType == ValueObjectTypes.Hex && IsHex(text))
            {
                return true;
            }
            else if (valueObjectType == ValueObjectTypes.Binary && IsBinary(text))
            {
                return true;
            }
            else if (valueObjectType == ValueObjectTypes.Physical)
            {
                // Physical text is accepted without any check of its content.
                return true;
            }

            return false;
        }

        #endregion
    }
}
