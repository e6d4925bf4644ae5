/*
 * Edits a DescribedNumericBox's value in a NumericBoxEx. Initialization copies the source's
 * precision, format, hexadecimal prefix, value, display string and alignment. The commit step
 * writes back only Value.
 */
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    internal sealed class DescribedNumericBoxEditor : DescribedEditableBaseEditor
    {
        public DescribedNumericBoxEditor(DescribedNumericBox describedNumericBox)
        {
            DescribedNumericBox = describedNumericBox;
        }
        private DescribedNumericBox DescribedNumericBox;

        #region public Properties
        public NumericBoxEx TypedEditingControl
        {
            get
            {
                return (NumericBoxEx)EditingControl;
            }
        }
        #endregion
        protected override Control CreateEditingControl()
        {
            return new NumericBoxEx();
        }

        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            // A negative precision on the source is not passed through. For example, -1 becomes 17
            // in the editor, while 2 stays 2.
            if (DescribedNumericBox.DecimalPlaces < 0)
            {
                TypedEditingControl.DecimalPlaces = 17;
            }
            else
            {
                TypedEditingControl.DecimalPlaces = DescribedNumericBox.DecimalPlaces;
            }
            TypedEditingControl.Format = DescribedNumericBox.Format;
            TypedEditingControl.HexadecimalPrefix = DescribedNumericBox.HexadecimalPrefix;
            // Value is assigned before DisplayValue. A non-empty DisplayValue then makes the
            // editor show that string rather than the formatted Value.
            TypedEditingControl.Value = DescribedNumericBox.Value;
            TypedEditingControl.DisplayValue= DescribedNumericBox.DisplayValue;
            TypedEditingControl.TextAlign = DescribedNumericBox.TextAlignment;
            TypedEditingControl.BorderStyle = BorderStyle.FixedSingle;
        }
        public override void SelectEditingControlContent()
        {
            TypedEditingControl.SelectAll();
        }

        public override void CommitEdit()
        {
            // The editor's DisplayValue text is not copied back, only the numeric Value.
            DescribedNumericBox.Value = TypedEditingControl.Value;
        }
    }
}
