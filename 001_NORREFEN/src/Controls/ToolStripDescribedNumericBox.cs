using System;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    /// <summary>
    /// Described host for a numeric box whose range and decimal places follow a numeric type.
    /// ValueChanged is raised when a typed value is taken (Enter or leaving the box) or stepped.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripDescribedNumericBox : ToolStripDescribedControlHost
    {
        private readonly Type mType;
        private bool mSetting;

        public ToolStripDescribedNumericBox(string description, Type numericType)
            : base(description, new NumericBox())
        {
            mType = numericType;
            NumericBox.BorderStyle = BorderStyle.FixedSingle;
            NumericBox.TextAlign = HorizontalAlignment.Right;
            NumericBox.Minimum = System.Convert.ToDouble(numericType.GetField("MinValue").GetValue(null), CultureInfo.InvariantCulture);
            NumericBox.Maximum = System.Convert.ToDouble(numericType.GetField("MaxValue").GetValue(null), CultureInfo.InvariantCulture);
            NumericBox.ValueChanged += NumericBox_ValueChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && NumericBox != null)
            {
                NumericBox.ValueChanged -= NumericBox_ValueChanged;
            }
            base.Dispose(disposing);
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// The numeric type of the edited property.
        /// </summary>
        public Type Type
        {
            get { return mType; }
        }

        /// <summary>
        /// Gets the internal <see cref="System.Windows.Forms.NumericBox"/>.
        /// </summary>
        public NumericBox NumericBox
        {
            get { return (NumericBox)Control; }
        }

        public double Value
        {
            get { return NumericBox.Value; }
            set
            {
                mSetting = true;
                try
                {
                    NumericBox.DecimalPlaces = DecimalPlacesOf(value);
                    NumericBox.Value = value;
                }
                finally
                {
                    mSetting = false;
                }
            }
        }

        private int DecimalPlacesOf(double value)
        {
            // Whole-number types show no decimals; the others as many as the value has.
            if (mType != typeof(float) && mType != typeof(double) && mType != typeof(decimal))
                return 0;
            string text = value.ToString("R", CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return (point < 0 || text.IndexOf('E') >= 0) ? 0 : text.Length - point - 1;
        }

        private void NumericBox_ValueChanged(object sender, EventArgs e)
        {
            if (mSetting)
                return;
            NumericBox.DecimalPlaces = Math.Max(NumericBox.DecimalPlaces, DecimalPlacesOf(NumericBox.Value));
            ValueChanged?.Invoke(this, e);
        }
    }
}
