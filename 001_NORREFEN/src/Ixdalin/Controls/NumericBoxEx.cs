/*
 * A NumericBox that accepts any double and is right-aligned by default. A non-empty DisplayValue
 * replaces the formatted number as the shown text. Editing then records the typed text back into
 * DisplayValue before normal validation. The first click after gaining focus selects all the text,
 * unless the user has already selected part of it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// An experimental version of the NumericBox control.
    /// </summary>
    public class NumericBoxEx : NumericBox, ISupportInitializeNotification
    {
        [SuppressMessage("Microsoft.Performance", "CA1805:DoNotInitializeUnnecessarily")]
        public NumericBoxEx()
        {
            // Opening the range to the full span of double lets any value supplied by an editor be
            // accepted.
            Minimum = Double.MinValue;
            Maximum = Double.MaxValue;
            TextAlign = HorizontalAlignment.Right; // default
            OnInitialized(EventArgs.Empty);
        }

        [Category("Data"), Description("Gets or sets the string representation of the value."), DefaultValue(null)]
        public string DisplayValue            
        {
            get
            {
                return mDisplayValue;
            }
            set
            {
                if (mDisplayValue != value)
                {
                    mDisplayValue = value;
                    UpdateEditText();
                }
            }
        }
        /// <summary>
        /// While initialization is in progress nothing is updated. With an empty or null
        /// DisplayValue, the base formatting of Value is used.
        /// </summary>
        protected override void UpdateEditText()
        {
            if (Initializing)
                return;
            if (string.IsNullOrEmpty(mDisplayValue) == false)
            {
                ChangingText = true;
                Text = mDisplayValue;
            }
            else
            {
                base.UpdateEditText();
            }
        }
        protected override void ValidateEditText()
        {
            // The typed text is stored straight into the field, which skips UpdateEditText, and
            // then the base validation runs.
            if (string.IsNullOrEmpty(mDisplayValue) == false)
            {
                mDisplayValue = Text;
            }
            base.ValidateEditText();
        }

        /// <summary>
        /// Set on focus and cleared by the first click that finds no selection, so select-all
        /// happens once per focus.
        /// </summary>
        private bool SelectAllAllowed;
        private string mDisplayValue;

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            SelectAllAllowed = true;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // When a selection already exists, the flag stays set and a later click without a
            // selection still selects all.
            if (SelectAllAllowed && SelectionLength == 0)
            {
                SelectAllAllowed = false;
                SelectAll();
            }
        }
    }
}
