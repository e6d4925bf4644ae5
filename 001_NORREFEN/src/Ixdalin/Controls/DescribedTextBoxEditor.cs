/*
 * Edits a DescribedTextBox's string value in a TextBoxNoBeep. Initialization copies the text,
 * alignment and length limit. The select step highlights everything, and the commit step writes
 * the text back.
 */
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    internal sealed class DescribedTextBoxEditor : DescribedEditableBaseEditor
    {
        public DescribedTextBoxEditor(DescribedTextBox describedTextBox)
        {
            DescribedTextBox = describedTextBox;
        }
        private DescribedTextBox DescribedTextBox;

        #region public Properties
        public TextBox TypedEditingControl
        {
            get
            {
                return (TextBox)EditingControl;
            }
        }
        #endregion
        protected override Control CreateEditingControl()
        {
            // TextBoxNoBeep is cast to TextBox by TypedEditingControl, so it has to stay
            // TextBox-derived.
            return new TextBoxNoBeep();
        }

        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            TypedEditingControl.Text = DescribedTextBox.Value;
            TypedEditingControl.TextAlign = DescribedTextBox.TextAlignment;
            // Input is limited to the same length as the source control.
            TypedEditingControl.MaxLength = DescribedTextBox.MaxLength;
            TypedEditingControl.BorderStyle = BorderStyle.FixedSingle;
        }
        public override void SelectEditingControlContent()
        {
            TypedEditingControl.SelectAll();
        }
        public override void CommitEdit()
        {
            DescribedTextBox.Value = EditingControl.Text;
        }
    }
}
