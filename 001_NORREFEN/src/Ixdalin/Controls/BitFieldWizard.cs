/*
 * Shows a modal table for editing the bits of a bit description collection, and keeps its own copy
 * so the caller's collection stays untouched whichever button closes the window. The constructor
 * copies each description into a new BitDescription and adds a matching row in the same order. The
 * OK click handler later writes the rows back into that copy by index. After OK the caller reads
 * the edited copy from BitDescriptionCollection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Designer;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Edits a copy of the bit descriptions of a BitField in a table of bit number, visibility and
    /// description. After OK the caller reads the copy from BitDescriptionCollection.
    /// </summary>
    public class BitFieldWizard : Form
    {
        private readonly System.Windows.Forms.DataGridView gridBits = new System.Windows.Forms.DataGridView();
        /// <summary>
        /// Row i of the grid and entry i here always describe the same bit, because both are filled
        /// in the same loop and the user can neither add nor delete rows.
        /// </summary>
        private readonly BitDescriptionCollection mBitDescriptionCollection = new BitDescriptionCollection();

        public BitFieldWizard(BitDescriptionCollection bitDescriptions, bool bitZeroBased)
        {
            Text = "Bit Field Wizard";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 360);

            gridBits.Dock = DockStyle.Fill;
            gridBits.AllowUserToAddRows = false;
            gridBits.AllowUserToDeleteRows = false;
            gridBits.RowHeadersVisible = false;
            gridBits.AutoGenerateColumns = false;
            gridBits.Columns.Add(new DataGridViewTextBoxColumn { Name = "Bit", HeaderText = "Bit", ReadOnly = true, Width = 50 });
            gridBits.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Visible", HeaderText = "Visible", Width = 60 });
            gridBits.Columns.Add(new DataGridViewTextBoxColumn { Name = "Description", HeaderText = "Description", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            // Only the label in the Bit column depends on this. With one-based numbering the first
            // bit shows as 1, but it still lives at collection index 0.
            int index = bitZeroBased ? 0 : 1;
            foreach (BitDescription bit in bitDescriptions)
            {
                mBitDescriptionCollection.Add(new BitDescription(bit.Description, bit.Visible));
                gridBits.Rows.Add(index++, bit.Visible, bit.Description);
            }

            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            System.Windows.Forms.Button cancel = new System.Windows.Forms.Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            System.Windows.Forms.Button ok = new System.Windows.Forms.Button { Text = "OK", DialogResult = DialogResult.OK };
            ok.Click += Ok_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(gridBits);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Raised when the wizard wants the host to show a message.
        /// </summary>
        public event EventHandler<MessageBoxEventArgs> MessageBoxEvent;

        /// <summary>
        /// The edited bit descriptions; they are taken from the table when OK is pressed.
        /// </summary>
        public BitDescriptionCollection BitDescriptionCollection
        {
            get { return mBitDescriptionCollection; }
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Commits a cell that is still being edited, such as a description just typed, so that
            // its value is read below. The OK button's DialogResult then closes the window.
            gridBits.EndEdit();
            for (int i = 0; i < mBitDescriptionCollection.Count; i++)
            {
                DataGridViewRow row = gridBits.Rows[i];
                // Entries are replaced with new instances rather than changed in place. The check
                // box cell holds the bool and the text cell holds the string that the casts
                // expect.
                mBitDescriptionCollection[i] = new BitDescription((string)row.Cells["Description"].Value, (bool)row.Cells["Visible"].Value);
            }
        }
    }
}
