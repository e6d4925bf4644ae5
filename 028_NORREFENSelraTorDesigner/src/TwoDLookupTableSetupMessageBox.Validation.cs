/*
 * Checks the chosen table size: OK closes the dialog only when columns times rows stays within
 * FunctionBlockSettings.MAXCOUNTTABLEDATA.
 */
using NORREFEN.Helper.GUI;
using System;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Designer
{
    public partial class TwoDLookupTableSetupMessageBox : Form
    {
        /// <summary>
        /// The defaults of 10 by 10 replace the spin boxes' initial value of 2. A value outside 1
        /// to 256 makes NumericUpDown throw.
        /// </summary>
        public TwoDLookupTableSetupMessageBox(uint columns = 10, uint rows = 10)
        {
            this.InitializeComponent();
            nudColumns.Value = columns;
            nudRows.Value = rows;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if(ValidateInput())
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        bool ValidateInput()
        {
            // For example, 16 by 16 gives 256 and passes, while 17 by 16 gives 272 and is refused,
            // leaving the dialog open.
            if(Columns * Rows > FunctionBlockSettings.MAXCOUNTTABLEDATA)
            {
                CustomMessageBox.Show(WindowType.OKMessageBox, HeaderImage.Error, "Your table contains more than maximum number of " + FunctionBlockSettings.MAXCOUNTTABLEDATA + " values.", null, false, false);
                return false;
            }
            
            return true;
        }
    }
}
