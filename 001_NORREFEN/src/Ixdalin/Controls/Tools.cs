using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
	/// <summary>
	/// A utility class that includes tools for applying interpolation.
	/// </summary>
	public static class Tools
	{
		/// <summary>
		/// Ripartisce in "mean square" la differenza tra <b>value[end] e value[start]</b> tra tutti gli elementi compresi tra start e end,
		/// scala "approssimativamente" in the translation in pixels from [start..end] a [0..end].
		/// </summary>
		/// <param name="value">The value to interpolate.</param>
		/// <param name="fromIndex">The first index to interpolate.</param>
		/// <param name="toIndex">The last index to interpolate.</param>
		public static void Interpolate(double[] value, int fromIndex, int toIndex)
		{
			// Only null is checked; fromIndex and toIndex must be valid indices with fromIndex
			// below toIndex, or the loop does nothing.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			double start = value[fromIndex];
			int interval = toIndex - fromIndex;
			double diffStartEnd = value[toIndex] - value[fromIndex];

			for (int i = fromIndex + 1; i < toIndex; i++)
			{
				// Linear spread by index: ends 10 and 20 over indices 0..4 give 12.5, 15, 17.5 in
				// between.
				value[i] = start + diffStartEnd * (i - fromIndex) / interval;
			}
		}

		/// <summary>
		/// Ripartisce in "mean square" la differenza tra <b>value[end..., x] e value[start..., x]</b> tra tutti gli elementi compresi tra start e end,
		/// scala "approssimativamente" in translation in pixels from [start..end] a [0..end].
		/// </summary>
		/// <param name="axis">Axis values, or null if the interpolated axis is not an axis.</param>
		/// <param name="xAxis">Determines if the interpolation is for the x-axis (true) or for the y-axis (false).</param>
		/// <param name="value">The value to interpolate (two dimensional).</param>
		/// <param name="region">The region where interpolation is applied.</param>
		public static void Interpolate(double[] axis, bool xAxis, double[,] value, Rectangle region)
		{
			if (axis == null)
			{
				throw new ArgumentNullException("axis");
			}

			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (xAxis)
			{
				// The x axis indexes the first dimension of value, the y axis the second.
				if (axis.Length != value.GetLength(0))
				{
					throw new ArgumentOutOfRangeException("axis", "The size of the axis and the first dimension of the value must be equal.");
				}
			}
			else
			{
				if (axis.Length != value.GetLength(1))
				{
					throw new ArgumentOutOfRangeException("axis", "The size of the axis and the second dimension of the value must be equal.");
				}
			}

			if (xAxis)
			{
				// Region edges stay fixed: Left and Right - 1 are the end columns, and only the
				// columns between them are rewritten.
				for (int i = region.Left + 1; i < region.Right - 1; i++)
				{
					for (int j = region.Top; j < region.Bottom; j++)
					{
						// Weighted by axis distance rather than index, so uneven breakpoints still
						// give a straight line; equal end axis values divide by zero and yield
						// infinity or NaN.
						value[i, j] = value[region.Left, j] + (value[region.Right - 1, j] - value[region.Left, j]) * (axis[i] - axis[region.Left]) / (axis[region.Right - 1] - axis[region.Left]);
					}
				}
			}
			else
			{
				for (int i = region.Top + 1; i < region.Bottom - 1; i++)
				{
					for (int j = region.Left; j < region.Right; j++)
					{
						// The first index is the column, so the y-axis case writes value[j, i]
						// with i running over rows.
						value[j, i] = value[j, region.Top] + (value[j, region.Bottom - 1] - value[j, region.Top]) * (axis[i] - axis[region.Top]) / (axis[region.Bottom - 1] - axis[region.Top]);
					}
				}
			}
		}

		/// <summary>
		/// Ripartisce in "mean square" la differenza tra <b>value[end..., x] e value[start..., x]</b> tra tutti gli elementi compresi tra start e end,
		/// scala "approssimativamente" in translation in pixels from [start..end] a [0..end].
		/// </summary>
		/// <param name="axis">Axis values, or null if the interpolated axis is not an axis.</param>
		/// <param name="xAxis">Determines if the interpolation is for the x-axis (true) or for the y-axis (false).</param>
		/// <param name="value">The value to interpolate (three dimensional).</param>
		/// <param name="region">The region where interpolation is applied.</param>
		public static void Interpolate(double[] axis, bool xAxis, double[,,] value, Rectangle region)
		{
			if (axis == null)
			{
				throw new ArgumentNullException("axis");
			}

			if (value == null)
			{
				throw new ArgumentNullException("value");
			}

			if (xAxis)
			{
				if (axis.Length != value.GetLength(0))
				{
					throw new ArgumentOutOfRangeException("axis", "The size of the axis and the first dimension of the value must be equal.");
				}
			}
			else
			{
				if (axis.Length != value.GetLength(1))
				{
					throw new ArgumentOutOfRangeException("axis", "The size of the axis and the second dimension of the value must be equal.");
				}
			}

			if (xAxis)
			{
				for (int i = region.Left + 1; i < region.Right - 1; i++)
				{
					for (int j = region.Top; j < region.Bottom; j++)
					{
						// Every entry of the third dimension is interpolated with the same axis
						// weight.
						for (int k = 0; k < value.GetLength(2); k++)
						{
							value[i, j, k] = value[region.Left, j, k] + (value[region.Right - 1, j, k] - value[region.Left, j, k]) * (axis[i] - axis[region.Left]) / (axis[region.Right - 1] - axis[region.Left]);
						}
					}
				}
			}
			else
			{
				for (int i = region.Top + 1; i < region.Bottom - 1; i++)
				{
					for (int j = region.Left; j < region.Right; j++)
					{
						for (int k = 0; k < value.GetLength(2); k++)
						{
							value[j, i, k] = value[j, region.Top, k] + (value[j, region.Bottom - 1, k] - value[j, region.Top, k]) * (axis[i] - axis[region.Top]) / (axis[region.Bottom - 1] - axis[region.Top]);
						}
					}
				}
			}
		}

		/// <summary>
		/// This method returns the result of applying the mode to the input value.
		/// </summary>
		/// <param name="value">The value to calculate the result of.</param>
		/// <param name="mode">The mode to use in the calculation.</param>
		/// <param name="modeValue">The value belonging to the mode.</param>
		/// <returns></returns>
		public static double Calculate(double value, CalculationModes mode, double modeValue)
		{
			try
			{
				// F15 then trimming zeros leaves the digits actually used, so 2.5 gives "2.5" and
				// the count after the point is 1; a whole number leaves "3." and a count of 0.
				string modeValueString = modeValue.ToString("F15", CultureInfo.InvariantCulture).TrimEnd(new char[] { '0' });
				string valueString = value.ToString("F15", CultureInfo.InvariantCulture).TrimEnd(new char[] { '0' });
				int decimalPlacesValue = valueString.Substring(valueString.IndexOf(".")).Length - 1;
				// Uses the larger precision of the two operands, so 1.25 and 0.1 round the value
				// to 2 places before the operation.
				int decimalPlaces = Math.Max(decimalPlacesValue, modeValueString.Substring(modeValueString.IndexOf(".")).Length - 1);
				// Math.Round accepts at most 15 places for a double.
				if (decimalPlaces > 15)
				{
					decimalPlaces = 15;
				}

				if (decimalPlaces > -1)
				{
					value = Math.Round(value, decimalPlaces);
				}
			}
			catch (Exception e)
			{
				// A rounding failure is only reported; the calculation still runs on the unrounded
				// value.
				CustomMessageBox.ShowAsync(WindowTypes.ErrorWindow, HeaderImages.Error, "Unable to round the number", e.Message, false, true);
			}

			switch (mode)
			{
				case CalculationModes.Add:
					return value + modeValue;
				case CalculationModes.Subtract:
					return value - modeValue;
				case CalculationModes.Multiply:
					return value * modeValue;
				case CalculationModes.Divide:
					{
						if (modeValue != 0)
						{
							return value / modeValue;
						}

						// Division by zero falls out of the switch and returns the rounded value
						// unchanged.
						break;
					}

				case CalculationModes.New:
					return modeValue;
				case CalculationModes.Percent:
					{
						if (modeValue < 0)
						{
							// Negative percentages clamp to 0, which yields 0; 50 halves the
							// value.
							modeValue = 0;
						}

						return value * (modeValue / 100);
					}

				default:
					throw new NotImplementedException("The calculation mode '" + mode.ToString() + "' is not implemented by this method.");
			}

			return value;
		}
	}
}
