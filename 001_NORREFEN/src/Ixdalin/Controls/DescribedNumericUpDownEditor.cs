using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Represents an object restricted to conditions for editing and validating texts
    /// of a <see cref="DescribedNumericUpDown"/> object. This class cannot be inherited.
    /// </summary>
    internal sealed class DescribedNumericUpDownEditor : DescribedEditableBaseEditor
    {
        #region Fields

        private DescribedNumericUpDown DescribedNumericUpDown;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DescribedNumericUpDownEditor"/>
        /// class with the specified <see cref="DescribedNumericUpDown"/> object to be
        /// edited.
        /// </summary>
        /// <param name="describedNumericUpDown"></param>
        public DescribedNumericUpDownEditor( DescribedNumericUpDown describedNumericUpDown )
        {
            // The field is kept for the lifetime of the editor; every setup value and every
            // forwarded event goes to it.
            this.DescribedNumericUpDown = describedNumericUpDown;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the typed editing control.
        /// </summary>
        public NumericUpDownEx TypedEditingControl
        {
            // The cast holds only because CreateEditingControl always returns a NumericUpDownEx;
            // returning any other control there would make this getter throw InvalidCastException.
            get { return ( NumericUpDownEx )EditingControl; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Raises the <see cref="NumericUpDownEx.UpButtonClick"/> event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs"/>.</param>
        private void EditingControl_UpButtonClick( object sender, System.EventArgs e )
        {
            DescribedNumericUpDown.OnUpButtonClick( e );
        }

        /// <summary>
        /// Raises the <see cref="NumericUpDownEx.DownButtonClick"/> event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs"/>.</param>
        private void EditingControl_DownButtonClick( object sender, System.EventArgs e )
        {
            DescribedNumericUpDown.OnDownButtonClick( e );
        }

        /// <summary>
        /// Validates the limits when the value of the editing control changes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="EventArgs"/>.</param>
        private void EditingControl_ValueChanged( object sender, System.EventArgs e )
        {
            // Every change of the value, whether typed or stepped, rechecks the field's limits
            // straight away instead of waiting for the commit.
            DescribedNumericUpDown.ValidateLimits( false );
        }

        /// <summary>
        /// Validates the edited text of the <see cref="NumericUpDownEx.EditTextValidating"/> event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="NumericUpDownEx.EditTextValidating"/>.</param>
        private void TypedEditingControl_EditTextValidating( object sender, EditTextEventArgs e )
        {
            DescribedNumericUpDown.ValidateEditedText( e );
        }

        /// <summary>
        /// Forwards the <see cref="NumericUpDownEx.MessageBoxEvent"/> event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e"><see cref="NumericUpDownEx.MessageBoxEvent"/>.</param>
        private void TypedEditingControl_MessageBoxEvent( object sender, MessageBoxEventArgs e )
        {
            DescribedNumericUpDown.ForwardMessageBoxEvent( e );
        }

        #endregion

        #region Overrides

        /// <inheritdoc />
        /// <remarks>Disable the up-down portion of the control for different display
        /// format.</remarks>
        protected override Control CreateEditingControl()
        {
            NumericUpDownEx control = new NumericUpDownEx();
            if ( DescribedNumericUpDown.Format != ValueObjectTypes.Decimal && control.Controls.Count > 0 )
            {
                // The first child of the spin box holds the up-down buttons; they are disabled for
                // every format other than Decimal. The count check avoids an index error when the
                // control has no child controls yet.
                control.Controls[ 0 ].Enabled = false;
            }
            return control;
        }

        /// <inheritdoc />
        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            // The spin box handles neither arrow keys nor the mouse wheel itself, so those inputs
            // do not step the value while editing.
            TypedEditingControl.InterceptArrowKeys = false;
            TypedEditingControl.InterceptMouseWheel = false;
            TypedEditingControl.ThousandsSeparator = DescribedNumericUpDown.ThousandsSeparator;
            // A negative DecimalPlaces on the field is never passed on; the editor uses 17 places
            // instead, and zero or positive values are copied as they are.
            if ( DescribedNumericUpDown.DecimalPlaces < 0 )
            {
                TypedEditingControl.DecimalPlaces = 17;
            }
            else
            {
                TypedEditingControl.DecimalPlaces = DescribedNumericUpDown.DecimalPlaces;
            }
            TypedEditingControl.Increment = DescribedNumericUpDown.Increment;
            TypedEditingControl.Format = DescribedNumericUpDown.Format;
            TypedEditingControl.HexadecimalPrefix = DescribedNumericUpDown.HexadecimalPrefix;
            // Value is assigned before DisplayValue, so DisplayValue is the last of the two to be
            // set from the field.
            TypedEditingControl.Value = DescribedNumericUpDown.Value;
            TypedEditingControl.DisplayValue = DescribedNumericUpDown.DisplayValue;
            TypedEditingControl.TextAlign = DescribedNumericUpDown.TextAlignment;
            TypedEditingControl.BorderStyle = BorderStyle.FixedSingle;
        }

        /// <inheritdoc />
        public override void WireEditingControlEventHandler()
        {
            base.WireEditingControlEventHandler();

            // The handlers pass button clicks, text validation and message prompts back to the
            // owning field, which raises its own events.
            TypedEditingControl.UpButtonClick += EditingControl_UpButtonClick;
            TypedEditingControl.DownButtonClick += EditingControl_DownButtonClick;
            TypedEditingControl.ValueChanged += EditingControl_ValueChanged;
            TypedEditingControl.EditTextValidating += TypedEditingControl_EditTextValidating;
            TypedEditingControl.MessageBoxEvent += TypedEditingControl_MessageBoxEvent;
        }

        /// <inheritdoc />
        public override void UnwireEditingControlEventHandler()
        {
            base.UnwireEditingControlEventHandler();

            // Every handler attached in WireEditingControlEventHandler must be detached here as
            // well; a handler left out would stay attached and run twice after the next wiring.
            TypedEditingControl.UpButtonClick -= EditingControl_UpButtonClick;
            TypedEditingControl.DownButtonClick -= EditingControl_DownButtonClick;
            TypedEditingControl.ValueChanged -= EditingControl_ValueChanged;
            TypedEditingControl.EditTextValidating -= TypedEditingControl_EditTextValidating;
            TypedEditingControl.MessageBoxEvent -= TypedEditingControl_MessageBoxEvent;
        }

        /// <inheritdoc />
        public override void SelectEditingControlContent()
        {
            // Selecting all of the content means the first typed character replaces the old value
            // instead of being inserted into it.
            TypedEditingControl.SelectAll();
        }

        /// <inheritdoc />
        public override void CommitEdit()
        {
            double value = TypedEditingControl.Value;
            // A value outside the field's constraints is dropped without notice, so the field
            // keeps its previous value and no exception is raised.
            if ( DescribedNumericUpDown.AllowConstraints( value ) )
            {
                DescribedNumericUpDown.Value = value;
            }
        }

        #endregion
    }
}
