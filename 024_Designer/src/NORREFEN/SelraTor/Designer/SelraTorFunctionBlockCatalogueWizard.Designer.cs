namespace NORREFEN.SelraTor.Designer
{
	partial class SelraTorFunctionBlockCatalogueWizard
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.uiMessage = new Infragistics.Win.Misc.UltraLabel();
			this.uiExit = new System.Windows.Forms.Button();
			this.uiCopy = new System.Windows.Forms.Button();
			this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
			this.uiPanel = new System.Windows.Forms.Panel();
			this.uiFileInfo = new Infragistics.Win.Misc.UltraLabel();
			this.uiRefresh = new Infragistics.Win.Misc.UltraButton();
			this.uiGrp = new Infragistics.Win.Misc.UltraGroupBox();
			this.uiInfo = new Infragistics.Win.Misc.UltraLabel();
			this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
			this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea2 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).BeginInit();
			this.uiPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGrp)).BeginInit();
			this.uiGrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).BeginInit();
			this.ultraGroupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiInfo
			// 
			appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
			this.uiInfo.Appearance = appearance1;
			this.uiInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uiInfo.Location = new System.Drawing.Point(9, 19);
			this.uiInfo.Name = "uiInfo";
			this.uiInfo.Size = new System.Drawing.Size(345, 41);
			this.uiInfo.TabIndex = 1;
			this.uiInfo.Text = "Info label";
			// 
			// uiExit
			// 
			this.uiExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uiExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uiExit.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uiExit.Location = new System.Drawing.Point(297, 199);
			this.uiExit.Name = "uiExit";
			this.uiExit.Size = new System.Drawing.Size(75, 23);
			this.uiExit.TabIndex = 21;
			this.uiExit.Text = "Exit";
			this.uiExit.UseVisualStyleBackColor = true;
			// 
			// uiCopy
			// 
			this.uiCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.uiCopy.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uiCopy.Location = new System.Drawing.Point(216, 199);
			this.uiCopy.Name = "uiCopy";
			this.uiCopy.Size = new System.Drawing.Size(75, 23);
			this.uiCopy.TabIndex = 20;
			this.uiCopy.Text = "INIs copy";
			this.uiCopy.UseVisualStyleBackColor = true;
			this.uiCopy.Click += new System.EventHandler(this.OK_Click);
			// 
			// uiFileInfo
			// 
			this.uiFileInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
			appearance2.Image = global::ResourceStrings.img_sign_error_16x16;
			appearance2.TextHAlignAsString = "Left";
			appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
			appearance2.TextVAlignAsString = "Middle";
			this.uiFileInfo.Appearance = appearance2;
			this.uiFileInfo.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uiFileInfo.Location = new System.Drawing.Point(6, 56);
			this.uiFileInfo.Name = "uiFileInfo";
			this.uiFileInfo.Size = new System.Drawing.Size(262, 44);
			this.uiFileInfo.TabIndex = 15;
			this.uiFileInfo.Text = "Info Placeholder";
			this.uiFileInfo.Visible = false;
			// 
			// ultraFormManager1
			// 
			this.ultraFormManager1.Form = this;
			// 
			// uiPanel
			// 
			this.uiPanel.Controls.Add(this.uiGrp);
			this.uiPanel.Controls.Add(this.ultraGroupBox1);
			this.uiPanel.Controls.Add(this.uiExit);
			this.uiPanel.Controls.Add(this.uiCopy);
			this.uiPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.uiPanel.Location = new System.Drawing.Point(8, 32);
			this.uiPanel.Name = "uiPanel";
			this.uiPanel.Size = new System.Drawing.Size(384, 234);
			this.uiPanel.TabIndex = 0;
			this.uiPanel.Cursor = System.Windows.Forms.Cursors.Default;
			// 
			// uiGrp
			// 
			this.uiGrp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.uiGrp.Controls.Add(this.uiRefresh);
			this.uiGrp.Controls.Add(this.uiFileInfo);
			this.uiGrp.Controls.Add(this.uiMessage);
			this.uiGrp.Location = new System.Drawing.Point(12, 84);
			this.uiGrp.Name = "uiGrp";
			this.uiGrp.Size = new System.Drawing.Size(360, 109);
			this.uiGrp.TabIndex = 24;
			this.uiGrp.Text = "Content";
			// 
			// uiMessage
			// 
			appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
			this.uiMessage.Appearance = appearance3;
			this.uiMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.uiMessage.Location = new System.Drawing.Point(6, 19);
			this.uiMessage.Name = "uiMessage";
			this.uiMessage.Size = new System.Drawing.Size(348, 30);
			this.uiMessage.TabIndex = 2;
			this.uiMessage.Text = "Message";
			// 
			// uiRefresh
			// 
			this.uiRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.uiRefresh.Location = new System.Drawing.Point(274, 55);
			this.uiRefresh.Name = "uiRefresh";
			this.uiRefresh.Size = new System.Drawing.Size(75, 23);
			this.uiRefresh.TabIndex = 16;
			this.uiRefresh.Text = "Refresh";
			this.uiRefresh.Click += new System.EventHandler(this.uiRefresh_Click);
			// 
			// ultraGroupBox1
			// 
			this.ultraGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ultraGroupBox1.Controls.Add(this.uiInfo);
			this.ultraGroupBox1.Location = new System.Drawing.Point(12, 5);
			this.ultraGroupBox1.Name = "ultraGroupBox1";
			this.ultraGroupBox1.Size = new System.Drawing.Size(360, 73);
			this.ultraGroupBox1.TabIndex = 22;
			this.ultraGroupBox1.Text = "Wizard";
			// 
			// ultraFormDockArea1
			// 
			this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea1.FormManager = this.ultraFormManager1;
			this.ultraFormDockArea1.InitialResizeAreaExtent = 8;
			this.ultraFormDockArea1.Location = new System.Drawing.Point(0, 32);
			this.ultraFormDockArea1.Name = "ultraFormDockArea1";
			this.ultraFormDockArea1.Size = new System.Drawing.Size(8, 234);
			// 
			// ultraFormDockArea2
			// 
			this.ultraFormDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ultraFormDockArea2.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this.ultraFormDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea2.FormManager = this.ultraFormManager1;
			this.ultraFormDockArea2.InitialResizeAreaExtent = 8;
			this.ultraFormDockArea2.Location = new System.Drawing.Point(392, 32);
			this.ultraFormDockArea2.Name = "ultraFormDockArea2";
			this.ultraFormDockArea2.Size = new System.Drawing.Size(8, 234);
			// 
			// ultraFormDockArea3
			// 
			this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea3.FormManager = this.ultraFormManager1;
			this.ultraFormDockArea3.Location = new System.Drawing.Point(0, 0);
			this.ultraFormDockArea3.Name = "ultraFormDockArea3";
			this.ultraFormDockArea3.Size = new System.Drawing.Size(400, 32);
			// 
			// ultraFormDockArea4
			// 
			this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea4.FormManager = this.ultraFormManager1;
			this.ultraFormDockArea4.InitialResizeAreaExtent = 8;
			this.ultraFormDockArea4.Location = new System.Drawing.Point(0, 266);
			this.ultraFormDockArea4.Name = "ultraFormDockArea4";
			this.ultraFormDockArea4.Size = new System.Drawing.Size(400, 8);
			// 
			// FunctionBlockCatalogueWizard
			// 
			this.AcceptButton = this.uiCopy;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uiExit;
			this.ClientSize = new System.Drawing.Size(400, 274);
			this.Controls.Add(this.uiPanel);
			this.Controls.Add(this.ultraFormDockArea1);
			this.Controls.Add(this.ultraFormDockArea2);
			this.Controls.Add(this.ultraFormDockArea3);
			this.Controls.Add(this.ultraFormDockArea4);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelraTorFunctionBlockCatalogueWizard";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export PRG File";
			this.Load += new System.EventHandler(this.FunctionBlockCatalogueWizard_Load);
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager1)).EndInit();
			this.uiPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGrp)).EndInit();
			this.uiGrp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGroupBox1)).EndInit();
			this.ultraGroupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.Misc.UltraLabel uiInfo;
		private System.Windows.Forms.Button uiExit;
		private System.Windows.Forms.Button uiCopy;
		private Infragistics.Win.Misc.UltraLabel uiFileInfo;
		private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;
		private System.Windows.Forms.Panel uiPanel;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea1;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea2;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea3;
		private Infragistics.Win.UltraWinForm.UltraFormDockArea ultraFormDockArea4;
		private Infragistics.Win.Misc.UltraGroupBox uiGrp;
		private Infragistics.Win.Misc.UltraButton uiRefresh;
		private Infragistics.Win.Misc.UltraLabel uiMessage;
		private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;
	}
}
