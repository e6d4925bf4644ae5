namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelMain;
        private Infragistics.Win.UltraWinEditors.UltraNumericEditor uc_constant_value;
        private Infragistics.Win.Misc.UltraGroupBox ucConstants;
        private Infragistics.Win.Misc.UltraLabel ucDescription;
        private Infragistics.Win.Misc.UltraGroupBox ucFB;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor uc_mux_channel;
        private Infragistics.Win.Misc.UltraButton ucOK;
        private Infragistics.Win.Misc.UltraButton ucCancel;
        private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ucDockAreaLeft;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ucDockAreaRight;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ucDockAreaTop;
        private Infragistics.Win.UltraWinForm.UltraFormDockArea ucDockAreaBottom;
        private Infragistics.Win.Misc.UltraLabel ucLabel1;
        private Infragistics.Win.Misc.UltraLabel ucLabel2;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.panelMain = new System.Windows.Forms.Panel();
            this.ucOK = new Infragistics.Win.Misc.UltraButton();
            this.ucCancel = new Infragistics.Win.Misc.UltraButton();
            this.ucConstants = new Infragistics.Win.Misc.UltraGroupBox();
            this.ucLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.ucLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.uc_mux_channel = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.uc_constant_value = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ucFB = new Infragistics.Win.Misc.UltraGroupBox();
            this.ucDescription = new Infragistics.Win.Misc.UltraLabel();
            this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ucDockAreaLeft = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ucDockAreaRight = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ucDockAreaTop = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ucDockAreaBottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.panelMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ucConstants)).BeginInit();
            this.ucConstants.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uc_mux_channel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uc_constant_value)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucFB)).BeginInit();
            this.ucFB.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.ucFB);
            this.panelMain.Controls.Add(this.ucConstants);
            this.panelMain.Controls.Add(this.ucCancel);
            this.panelMain.Controls.Add(this.ucOK);
            resources.ApplyResources(this.panelMain, Module1.q<string>(3670280632u));
            this.panelMain.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelMain.Name = Module1.p<string>(1847360791u);
            // 
            // ucOK
            // 
            resources.ApplyResources(this.ucOK, Module1.r<string>(3045199630u));
            this.ucOK.Name = Module1.q<string>(1537216081u);
            this.ucOK.Click += new System.EventHandler(this.ucOK_Click);
            // 
            // ucCancel
            // 
            resources.ApplyResources(this.ucCancel, Module1.s<string>(4140392950u));
            this.ucCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ucCancel.Name = Module1.s<string>(4140392950u);
            // 
            // ucConstants
            // 
            this.ucConstants.Controls.Add(this.uc_constant_value);
            this.ucConstants.Controls.Add(this.ucLabel1);
            this.ucConstants.Controls.Add(this.uc_mux_channel);
            this.ucConstants.Controls.Add(this.ucLabel2);
            resources.ApplyResources(this.ucConstants, Module1.t<string>(3181663067u));
            this.ucConstants.Name = Module1.t<string>(3181663067u);
            // 
            // ucLabel1
            // 
            resources.ApplyResources(this.ucLabel1, Module1.q<string>(155463817u));
            this.ucLabel1.Name = Module1.t<string>(1116063762u);
            // 
            // ucLabel2
            // 
            resources.ApplyResources(this.ucLabel2, Module1.p<string>(4288665834u));
            this.ucLabel2.Name = Module1.q<string>(846339949u);
            // 
            // uc_mux_channel
            // 
            this.uc_mux_channel.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.uc_mux_channel, Module1.s<string>(2749468570u));
            this.uc_mux_channel.Name = Module1.t<string>(1747072618u);
            // 
            // uc_constant_value
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            this.uc_constant_value.Appearance = appearance1;
            this.uc_constant_value.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.uc_constant_value, Module1.r<string>(2698600396u));
            this.uc_constant_value.MaskInput = Module1.q<string>(2046783748u);
            this.uc_constant_value.Name = Module1.p<string>(2706431612u);
            this.uc_constant_value.PromptChar = ' ';
            this.uc_constant_value.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
            this.uc_constant_value.SpinIncrement = 1;
            // 
            // ucFB
            // 
            this.ucFB.Controls.Add(this.ucDescription);
            resources.ApplyResources(this.ucFB, Module1.r<string>(2953441637u));
            this.ucFB.Name = Module1.p<string>(2359843289u);
            // 
            // ucDescription
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.ucDescription.Appearance = appearance2;
            resources.ApplyResources(this.ucDescription, Module1.q<string>(3488972167u));
            this.ucDescription.Name = Module1.q<string>(3488972167u);
            // 
            // ultraFormManager
            // 
            this.ultraFormManager.Form = this;
            // 
            // ucDockAreaLeft
            // 
            this.ucDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ucDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ucDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ucDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucDockAreaLeft.FormManager = this.ultraFormManager;
            this.ucDockAreaLeft.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ucDockAreaLeft, Module1.t<string>(3812671923u));
            this.ucDockAreaLeft.Name = Module1.t<string>(3812671923u);
            // 
            // ucDockAreaRight
            // 
            this.ucDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ucDockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ucDockAreaRight.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ucDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucDockAreaRight.FormManager = this.ultraFormManager;
            this.ucDockAreaRight.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ucDockAreaRight, Module1.s<string>(2834613861u));
            this.ucDockAreaRight.Name = Module1.q<string>(3307663702u);
            // 
            // ucDockAreaTop
            // 
            this.ucDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ucDockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ucDockAreaTop.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ucDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucDockAreaTop.FormManager = this.ultraFormManager;
            resources.ApplyResources(this.ucDockAreaTop, Module1.t<string>(96470186u));
            this.ucDockAreaTop.Name = Module1.t<string>(96470186u);
            // 
            // ucDockAreaBottom
            // 
            this.ucDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ucDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ucDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ucDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ucDockAreaBottom.FormManager = this.ultraFormManager;
            this.ucDockAreaBottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ucDockAreaBottom, Module1.t<string>(4227668796u));
            this.ucDockAreaBottom.Name = Module1.s<string>(1929213804u);
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.ucOK;
            resources.ApplyResources(this, Module1.p<string>(1018276725u));
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ucCancel;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.ucDockAreaLeft);
            this.Controls.Add(this.ucDockAreaRight);
            this.Controls.Add(this.ucDockAreaTop);
            this.Controls.Add(this.ucDockAreaBottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Module1.s<string>(3149847602u);
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ucFB_Load);
            this.panelMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ucConstants)).EndInit();
            this.ucConstants.ResumeLayout(false);
            this.ucConstants.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uc_mux_channel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uc_constant_value)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ucFB)).EndInit();
            this.ucFB.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
