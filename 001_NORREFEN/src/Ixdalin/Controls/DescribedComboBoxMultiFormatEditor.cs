namespace NORREFEN.Ixdalin.Controls
{
    using NORREFEN.Ixdalin.Designer;

    using Infragistics.Win;

    /// <summary>
    /// Editor for multi selectors, enabling advanced format switches (decimal, hex).
    /// </summary>
    public class DescribedComboBoxMultiFormatEditor : DescribedEditableBaseEditor
    {
        /// <summary>
        /// Local described combo box member.
        /// </summary>
        private DescribedComboBox DescribedComboBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="DescribedComboBoxMultiFormatEditor" /> class.
        /// </summary>
        /// <param name="describedComboBox">The described combo box.</param>
        public DescribedComboBoxMultiFormatEditor(DescribedComboBox describedComboBox)
        {
            this.DescribedComboBox = describedComboBox;
        }

        /// <summary>
        /// Gets the typed editing control.
        /// </summary>
        /// <value>The typed editing control.</value>
        public NumericUpDownEx TypedEditingControl => (NumericUpDownEx)this.EditingControl;

        /// <summary>
        /// Called when [edit text validating].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void TypedEditingControl_EditTextValidating(object sender, EditTextEventArgs e)
        {
            // Parsing is left to the combo box, which fills in the parse result on e.
            this.DescribedComboBox.ValidateEditedText(e);
        }

        /// <summary>
        /// Called when [message box event].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event argument.</param>
        private void TypedEditingControl_MessageBoxEvent(object sender, NORREFEN.Ixdalin.Designer.MessageBoxEventArgs e)
        {
            // The combo box decides how to show any message the editing control raises.
            this.DescribedComboBox.ForwardMessageBoxEvent(e);
        }

        /// <summary>
        /// Commmits the edit after proper constrain type conversion and range checks.
        /// </summary>
        public override void CommitEdit()
        {
            // The value is read before the constraint check; if the check fails, nothing is
            // written and the combo box keeps its old value.
            double eValue = this.TypedEditingControl.Value;
            if (this.DescribedComboBox.AllowConstraints(eValue))
            {
                this.DescribedComboBox.Value = eValue;
            }
        }

        /// <summary>
        /// Selects all text in the editing control.
        /// </summary>
        public override void SelectEditingControlContent()
        {
            this.TypedEditingControl.SelectAll();
        }

        /// <summary>
        /// Creates the editing control.
        /// </summary>
        /// <returns>A control reference.</returns>
        protected override System.Windows.Forms.Control CreateEditingControl()
        {
            // Spinner state is fixed when the control is created, so a later format change does
            // not re-enable or disable it.
            NumericUpDownEx editControl = new NumericUpDownEx();

            // Disable spinner buttons when not in decimal format.
            if (this.DescribedComboBox.Format != ValueObjectTypes.Decimal
                && editControl.Controls.Count > 0)
            {
                editControl.Controls[0].Enabled = false;
            }

            return editControl;
        }

        /// <summary>
        /// Initializes the editing control.
        /// </summary>
        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            // Two decimal places are always set, even when the format is hex or binary.
            this.TypedEditingControl.DecimalPlaces = 2;
            // The format is assigned before the value so the value is shown in the selected
            // format.
            this.TypedEditingControl.Format = this.DescribedComboBox.Format;
            this.TypedEditingControl.Value = this.DescribedComboBox.Value;
            // DisplayValue is set after Value so the shown text comes from the combo box rather
            // than from the value assigned just above.
            this.TypedEditingControl.DisplayValue = this.DescribedComboBox.DisplayValue;
            this.TypedEditingControl.TextAlign = this.DescribedComboBox.TextAlignment;
            this.TypedEditingControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Wires the editing control event handlers.
        /// </summary>
        public override void WireEditingControlEventHandler()
        {
            // The base handlers are wired first; the unwire method removes these same two handlers
            // so they are not attached twice.
            base.WireEditingControlEventHandler();
            this.TypedEditingControl.EditTextValidating += this.TypedEditingControl_EditTextValidating;
            this.TypedEditingControl.MessageBoxEvent += this.TypedEditingControl_MessageBoxEvent;
        }

        /// <summary>
        /// Unwires the editing control event handlers.
        /// </summary>
        public override void UnwireEditingControlEventHandler()
        {
            base.UnwireEditingControlEventHandler();
            this.TypedEditingControl.EditTextValidating -= this.TypedEditingControl_EditTextValidating;
            this.TypedEditingControl.MessageBoxEvent -= this.TypedEditingControl_MessageBoxEvent;
        }
    }
}
