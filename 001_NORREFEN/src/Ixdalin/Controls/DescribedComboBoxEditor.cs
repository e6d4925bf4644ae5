using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// The <see cref="DescribedComboBoxEditor"/> is a helper class that wrappes the editing control needed for the 
    /// <see cref="Ixdalin.Controls.DescribedComboBox"/> control and provides helper routines for initializing
    /// and committing edits.
    /// </summary>
    internal sealed class DescribedComboBoxEditor : DescribedEditableBaseEditor
    {
        public DescribedComboBoxEditor(DescribedComboBox describedComboBox)
        {
            DescribedComboBox = describedComboBox;
        }
        private DescribedComboBox DescribedComboBox;

        #region public Properties
        public ComboBox TypedEditingControl
        {
            get
            {
                return (ComboBox)EditingControl;
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Handle the scroll event on the editing control
        /// to avoid changing the selected value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditingControl_MouseWheel(object sender, MouseEventArgs e)
        {
            ((HandledMouseEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Need to end here to have proper retrieval of Column value (ComboBox)
        /// see <see cref="NORREFEN.Ixdalin.Controls.NORREFENDataGridView.DataGridView_CurrentCellDirtyStateChanged"/>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditingControlBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ends the edit as soon as the selection changes so the grid reads the new column
            // value at once.
            DescribedComboBox.EndEdit();
        }
        #endregion
        #region Overides
        protected override Control CreateEditingControl()
        {
            return new ComboBox();
        }

        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            // DropDownList allows only listed items, so the committed index always refers to an
            // entry in Items.
            TypedEditingControl.DropDownStyle = ComboBoxStyle.DropDownList;
            // With no items the list stays empty, and the index set below must then be -1.
            if (DescribedComboBox.Items != null)
            {
                TypedEditingControl.Items.AddRange(DescribedComboBox.Items);
            }
            // Items are copied before the index is set, because the index must fall within the
            // list that is already filled.
            TypedEditingControl.SelectedIndex = DescribedComboBox.SelectedIndex;
        }
        public override void WireEditingControlEventHandler()
        {
            base.WireEditingControlEventHandler();

            // Wheel events are marked handled so scrolling over the grid does not change the
            // selection.
            TypedEditingControl.MouseWheel += new MouseEventHandler(EditingControl_MouseWheel);
            TypedEditingControl.SelectedIndexChanged += new EventHandler(EditingControlBox_SelectedIndexChanged);
        }
        public override void UnwireEditingControlEventHandler()
        {
            base.UnwireEditingControlEventHandler();
            // Removal uses new delegates for the same methods, which detaches the handlers
            // attached in the wire method.
            TypedEditingControl.MouseWheel -= new MouseEventHandler(EditingControl_MouseWheel);
            TypedEditingControl.SelectedIndexChanged -= new EventHandler(EditingControlBox_SelectedIndexChanged);
        }
        public override void SelectEditingControlContent()
        {
            // Opening the list at once lets one click both enter edit mode and show the choices.
            TypedEditingControl.DroppedDown = true;
        }

        public override void CommitEdit()
        {
            // The owner may refuse an index; the old selection then remains and nothing is
            // reported.
            if (DescribedComboBox.AllowSelectedIndex(TypedEditingControl.SelectedIndex))
            {
                DescribedComboBox.SelectedIndex = TypedEditingControl.SelectedIndex;
            }
        }
        #endregion
    }
}
