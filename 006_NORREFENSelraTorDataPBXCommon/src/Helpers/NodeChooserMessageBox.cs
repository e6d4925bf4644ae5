/*
 * Asks the user to choose one of two client objects in a message-box dialog, with an option to
 * remember the choice for the remaining blocks of a block type. Constructors store the clients and
 * labels, build the controls, then check the first radio button. Radio handlers copy the checked
 * button's Tag into SelectedClient, and the checkbox is mirrored into ApplyAll.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.Data.PBXCommon.Helpers
{
    public class NodeChooserMessageBox : FrmMessageBox
    {
        object clientA, clientB;
        string clientAOpt, clientBOpt, blockType;
        private FlowLayoutPanel ultraPanel = new FlowLayoutPanel();
        private RadioButton rb = new RadioButton();
        private RadioButton rb1 = new RadioButton();
        private CheckBox cb = new CheckBox();
        public NodeChooserMessageBox(WindowType windowTyp, HeaderImage imageType, string message, object _clientA, object _clientB, string blockTypeName)
            :
            base(windowTyp, imageType, message, String.Empty, false, false)
        {
            // Both clients must be non-null before InitializeComponent, which calls ToString on
            // them.
            clientA = _clientA;
            clientB = _clientB;
            blockType = blockTypeName;
            InitializeComponent();
            // Checked only after the handlers are attached, so Rb_CheckedChanged fires and
            // SelectedClient defaults to the first client.
            rb.Checked = true;
        }

        public NodeChooserMessageBox(WindowType windowTyp, HeaderImage imageType, string message, object _clientA, object _clientB, string _clientAOptionalMsg, string _clientBOptionalMsg, string blockTypeName)
            :
            base(windowTyp, imageType, message, String.Empty, false, false)
        {
            clientAOpt = _clientAOptionalMsg;
            clientBOpt = _clientBOptionalMsg;
            clientA = _clientA;
            clientB = _clientB;
            blockType = blockTypeName;
            InitializeComponent();
            rb.Checked = true;
        }

        /// <summary>
        /// Labels fall back to ToString when no optional text is given; with height 350 the panel
        /// starts at y = 175.
        /// </summary>
        private void InitializeComponent()
        {
            this.Size = new System.Drawing.Size(400, 350);
            ultraPanel.Size = new System.Drawing.Size(360, 90);
            rb.Name = clientA.ToString();
            rb.Text = !String.IsNullOrEmpty(clientAOpt) ? clientAOpt : clientA.ToString();
            rb.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            rb.Font = new Font(this.Font.FontFamily, 7f, FontStyle.Regular);
            rb.Tag = clientA;
            rb.CheckedChanged += new EventHandler(Rb_CheckedChanged);
            rb1.Name = clientB.ToString();
            rb1.Text = !String.IsNullOrEmpty(clientBOpt) ? clientBOpt : clientB.ToString();
            rb1.Font = new Font(this.Font.FontFamily, 7f, FontStyle.Regular);
            rb1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            rb1.Tag = clientB;
            rb1.CheckedChanged += new EventHandler(Rb1_CheckedChanged);
            cb.AutoSize = true;
            cb.Text = "Remember this selection for all the remaining blocks \n from " + blockType;
            cb.Font = new Font(this.Font.FontFamily, 8f, FontStyle.Regular);
            cb.Padding = new Padding(10, 10, 0, 0);
            cb.CheckedChanged += new EventHandler(Cb_CheckedChanged);
            ultraPanel.Controls.Add(rb);
            ultraPanel.Controls.Add(rb1);
            ultraPanel.Controls.Add(cb);
            this.Controls.Add(ultraPanel);
            int x = 10;
            int y = this.Height / 2;
            ultraPanel.Location = new System.Drawing.Point(x, y);
            ultraPanel.BringToFront();
        }
        public object SelectedClient { get; set; }
        public bool ApplyAll { get; set; }
        void Rb_CheckedChanged(object sender, EventArgs e)
        {
            if (rb.Checked)
            {
                SelectedClient = rb.Tag;
            }
        }
        void Rb1_CheckedChanged(object sender, EventArgs e)
        {
            if (rb1.Checked)
            {
                SelectedClient = rb1.Tag;
            }
        }

        void Cb_CheckedChanged(object sender, EventArgs e)
        {
            ApplyAll = cb.Checked;
        }
    }
}
