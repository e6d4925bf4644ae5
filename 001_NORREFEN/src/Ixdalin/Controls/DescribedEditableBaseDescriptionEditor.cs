/*
 * Edits the Description of a DescribedEditableBase in a TextBox that is right-aligned and has a
 * single border. Initialization copies the description in, the select step highlights all of it,
 * and the commit step writes the text back as it is, empty text included.
 */
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    internal sealed class DescribedEditableBaseDescriptionEditor : DescribedEditableBaseEditor
    {
        public DescribedEditableBaseDescriptionEditor(DescribedEditableBase describedEditableBase)
        {
            DescribedEditableBase = describedEditableBase;
        }
        private DescribedEditableBase DescribedEditableBase;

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
            return new TextBox();
        }

        /// <summary>
        /// The base call must run first, because it creates the TextBox that TypedEditingControl
        /// casts. Before that, the control is null.
        /// </summary>
        public override void InitializeEditingControl()
        {
            base.InitializeEditingControl();
            TypedEditingControl.TextAlign = HorizontalAlignment.Right;
            TypedEditingControl.BorderStyle = BorderStyle.FixedSingle;
            TypedEditingControl.Text = DescribedEditableBase.Description;
        }
        public override void SelectEditingControlContent()
        {
            TypedEditingControl.SelectAll();
        }

        public override void CommitEdit()
        {
            DescribedEditableBase.Description = TypedEditingControl.Text;
        }

    }
}
