/*
 * An about dialog built on the designer layout: the constructor creates the controls and keeps the
 * module collection, and Info_Load then fills the title and subtitle labels from
 * ModeOneConfiguration and swaps in a configured logo. The two-column grid gets its fixed text
 * rows only when a non-null collection was passed. OK closes the form, while the homepage button
 * and link each start an external process to open a web page.
 */
using NORREFEN.ModeOne.Data;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design
{
    public partial class Info : Form
    {
        private Collection<IModeOneModule> modules;

        public Info(Collection<IModeOneModule> modules)
        {
            // Must run before anything else, since it creates every control that Info_Load writes
            // to.
            InitializeComponent();
            this.modules = modules;
        }

        /// <summary>
        /// The designer also makes _bOK the AcceptButton and CancelButton, so Enter and Escape
        /// close the dialog the same way.
        /// </summary>
        private void _bOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void _bHomepage_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor.example");
        }

        private void Info_Load(object sender, EventArgs e)
        {
            _lbTitle.Text = ModeOneConfiguration.Title;

            _lbDescription.Text = ModeOneConfiguration.SubTitle;

            _lbPoweredBy.Text = "Powered by";

            _lbPoweredBy.Visible = true;
            _lbCopyright.Visible = true;
            _lkHomepage.Visible = true;

            // With no configured image, the picture box keeps whatever image the designer
            // resources gave it.
            bool picture = ModeOneConfiguration.InfoImage != null;

            if (picture)
            {
                _picLogo.Image = ModeOneConfiguration.InfoImage;
            }

            // A null collection leaves the grid with no columns or rows, though the labels and
            // logo are already filled.
            if (modules == null)
            {
                return;
            }

            // Column 0 fills the leftover width, and column 1 sizes to its longest cell and is
            // right-aligned, so values line up along the right edge.
            _dg.Columns.Add("Title", "Entity");
            _dg.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _dg.Columns.Add("Value", "Value");
            _dg.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _dg.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // Rows of two empty strings serve as blank spacer lines.
            _dg.Rows.Add("All rights reserved", "");
            _dg.Rows.Add("", "");
            _dg.Rows.Add("Copyright", "Example Corp.");
            _dg.Rows.Add("EVALUATION version", "development by Example Corp.");
            _dg.Rows.Add("Entry 5", "Value 5");
            _dg.Rows.Add("", "");
            _dg.Rows.Add("Entry 6", "Value 6");
            _dg.Rows.Add("Entry 7", "Value 7");
            _dg.Rows.Add("Entry 8", "Shared value");
            _dg.Rows.Add("Entry 9", "Value 9");
            _dg.Rows.Add("Entry 10", "Value 10");
            _dg.Rows.Add("Entry 11", "Shared value");
            _dg.Rows.Add("Entry 12", "Value 12");
            _dg.Rows.Add("Entry 13", "Value 13");
            _dg.Rows.Add("Entry 14", "Value 14");
            _dg.Rows.Add("Entry 15", "Value 15");
            _dg.Rows.Add("Entry 16", "Value 16");
        }

        private void _lkHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Starts iexplore.exe by name with the address as its argument, from the application's
            // startup folder, while the button passes the address straight to Process.Start.
            ProcessStartInfo psi = new ProcessStartInfo("iexplore.exe", "http://www.vendor.example");
            Process p = new Process();

            psi.WorkingDirectory = System.Windows.Forms.Application.StartupPath;

            p.StartInfo = psi;

            p.Start();
        }
    }
}
