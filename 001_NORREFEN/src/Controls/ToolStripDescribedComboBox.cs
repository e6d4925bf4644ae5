using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.Controls
{
    /// <summary>
    /// Described host for a drop-down list of the names of an enum; Value is the chosen enum value.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripDescribedComboBox : ToolStripDescribedControlHost
    {
        private readonly Type mEnumType;
        private bool mSetting;

        public ToolStripDescribedComboBox(string description, Type enumType)
            : base(description, new ComboBox())
        {
            mEnumType = enumType;
            ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBox.Items.AddRange(Enum.GetNames(enumType));
            ComboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ComboBox != null)
            {
                ComboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
            }
            base.Dispose(disposing);
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Gets the internal Windows Forms <see cref="ComboBox"/>.
        /// </summary>
        public ComboBox ComboBox
        {
            get { return (ComboBox)Control; }
        }

        /// <summary>
        /// The enum value of the selected name, or null while nothing is selected.
        /// </summary>
        public object Value
        {
            get { return ComboBox.SelectedItem == null ? null : Enum.Parse(mEnumType, (string)ComboBox.SelectedItem); }
            set
            {
                mSetting = true;
                try
                {
                    ComboBox.SelectedItem = value == null ? null : Enum.GetName(mEnumType, value);
                }
                finally
                {
                    mSetting = false;
                }
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
            ValueChanged?.Invoke(this, e);
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A choice in the list is reported, a value set through Value is not.
            if (!mSetting)
                OnValueChanged(e);
        }
    }
}
