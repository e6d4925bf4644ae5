using System;
using NORREFEN.ModeOne.Data;
using Infragistics.Win;

namespace NORREFEN.ModeOne.Design
{
    partial class Info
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Info));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._lbTitle = new System.Windows.Forms.Label();
            this._lbDescription = new System.Windows.Forms.Label();
            this._lbPoweredBy = new System.Windows.Forms.Label();
            this._picLogo = new System.Windows.Forms.PictureBox();
            this._panelLogo = new System.Windows.Forms.Panel();
            this._bOK = new Infragistics.Win.Misc.UltraButton();
            this._bHomepage = new Infragistics.Win.Misc.UltraButton();
            this._lkHomepage = new System.Windows.Forms.LinkLabel();
            this._lbCopyright = new System.Windows.Forms.Label();
            this._panelColour = new System.Windows.Forms.Panel();
            this._dg = new System.Windows.Forms.DataGridView();
            this._ultraToolbarsManager_Menu = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._panelRest = new System.Windows.Forms.Panel();
            this._formDockAreaLeft = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._formDockAreaRight = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._formDockAreaTop = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._formDockAreaBottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._panelColour.SuspendLayout();
            this._panelRest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._dg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager_Menu)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelLogo
            // 
            resources.ApplyResources(this._panelLogo, "_panelLogo");
            this._panelLogo.BackColor = System.Drawing.Color.Gray;
            this._panelLogo.Name = "_panelLogo";
            // 
            // _lkHomepage
            // 
            resources.ApplyResources(this._lkHomepage, "_lkHomepage");
            this._lkHomepage.Name = "_lkHomepage";
            this._lkHomepage.TabStop = true;
            this._lkHomepage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lkHomepage_LinkClicked);
            // 
            // _lbCopyright
            // 
            resources.ApplyResources(this._lbCopyright, "_lbCopyright");
            this._lbCopyright.BackColor = System.Drawing.Color.Transparent;
            this._lbCopyright.Name = "_lbCopyright";
            // 
            // _lbTitle
            // 
            resources.ApplyResources(this._lbTitle, "_lbTitle");
            this._lbTitle.BackColor = System.Drawing.Color.Transparent;
            this._lbTitle.Name = "_lbTitle";
            // 
            // _lbDescription
            // 
            resources.ApplyResources(this._lbDescription, "_lbDescription");
            this._lbDescription.BackColor = System.Drawing.Color.Transparent;
            this._lbDescription.Name = "_lbDescription";
            // 
            // _picLogo
            // 
            resources.ApplyResources(this._picLogo, "_picLogo");
            this._picLogo.Name = "_picLogo";
            this._picLogo.TabStop = false;
            // 
            // _panelColour
            // 
            this._panelColour.BackColor = System.Drawing.Color.White;
            this._panelColour.Controls.Add(this._lkHomepage);
            this._panelColour.Controls.Add(this._lbCopyright);
            this._panelColour.Controls.Add(this._lbTitle);
            this._panelColour.Controls.Add(this._lbDescription);
            this._panelColour.Controls.Add(this._dg);
            this._panelColour.Controls.Add(this._lbPoweredBy);
            this._panelColour.Controls.Add(this._picLogo);
            this._panelColour.Controls.Add(this._panelLogo);
            resources.ApplyResources(this._panelColour, "_panelColour");
            this._panelColour.Name = "_panelColour";
            // 
            // _dg
            // 
            this._dg.AllowUserToAddRows = false;
            this._dg.AllowUserToDeleteRows = false;
            this._dg.AllowUserToResizeColumns = false;
            this._dg.AllowUserToResizeRows = false;
            this._dg.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dg.BackgroundColor = System.Drawing.Color.White;
            this._dg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._dg.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._dg.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._dg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dg.ColumnHeadersVisible = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._dg.DefaultCellStyle = dataGridViewCellStyle1;
            this._dg.ReadOnly = true;
            this._dg.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._dg.RowHeadersVisible = false;
            this._dg.RowTemplate.Height = 18;
            this._dg.RowTemplate.ReadOnly = true;
            this._dg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            resources.ApplyResources(this._dg, "_dg");
            this._dg.Name = "_dg";
            // 
            // _bOK
            // 
            resources.ApplyResources(this._bOK, "_bOK");
            this._bOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._bOK.Name = "_bOK";
            this._bOK.Click += new System.EventHandler(this._bOK_Click);
            // 
            // _bHomepage
            // 
            resources.ApplyResources(this._bHomepage, "_bHomepage");
            this._bHomepage.Name = "_bHomepage";
            this._bHomepage.Click += new System.EventHandler(this._bHomepage_Click);
            // 
            // _lbPoweredBy
            // 
            resources.ApplyResources(this._lbPoweredBy, "_lbPoweredBy");
            this._lbPoweredBy.BackColor = System.Drawing.Color.Transparent;
            this._lbPoweredBy.Name = "_lbPoweredBy";
            // 
            // _ultraToolbarsManager_Menu
            // 
            this._ultraToolbarsManager_Menu.DesignerFlags = 1;
            this._ultraToolbarsManager_Menu.DockWithinContainer = this;
            this._ultraToolbarsManager_Menu.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this._ultraToolbarsManager_Menu.IsGlassSupported = false;
            this._ultraToolbarsManager_Menu.Office2007UICompatibility = false;
            this._ultraToolbarsManager_Menu.Ribbon.AllowAutoHide = Infragistics.Win.DefaultableBoolean.False;
            this._ultraToolbarsManager_Menu.Ribbon.FileMenuStyle = Infragistics.Win.UltraWinToolbars.FileMenuStyle.ApplicationMenu;
            this._ultraToolbarsManager_Menu.Ribbon.QuickAccessToolbar.Visible = false;
            this._ultraToolbarsManager_Menu.Ribbon.Visible = true;
            // 
            // _formDockAreaLeft
            // 
            resources.ApplyResources(this._formDockAreaLeft, "_formDockAreaLeft");
            this._formDockAreaLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._formDockAreaLeft.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._formDockAreaLeft.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._formDockAreaLeft.ForeColor = System.Drawing.SystemColors.ControlText;
            this._formDockAreaLeft.InitialResizeAreaExtent = 8;
            this._formDockAreaLeft.Name = "_formDockAreaLeft";
            this._formDockAreaLeft.ToolbarsManager = this._ultraToolbarsManager_Menu;
            // 
            // _formDockAreaRight
            // 
            resources.ApplyResources(this._formDockAreaRight, "_formDockAreaRight");
            this._formDockAreaRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._formDockAreaRight.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._formDockAreaRight.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._formDockAreaRight.ForeColor = System.Drawing.SystemColors.ControlText;
            this._formDockAreaRight.InitialResizeAreaExtent = 8;
            this._formDockAreaRight.Name = "_formDockAreaRight";
            this._formDockAreaRight.ToolbarsManager = this._ultraToolbarsManager_Menu;
            // 
            // _formDockAreaTop
            // 
            resources.ApplyResources(this._formDockAreaTop, "_formDockAreaTop");
            this._formDockAreaTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._formDockAreaTop.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._formDockAreaTop.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._formDockAreaTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this._formDockAreaTop.Name = "_formDockAreaTop";
            this._formDockAreaTop.ToolbarsManager = this._ultraToolbarsManager_Menu;
            // 
            // _formDockAreaBottom
            // 
            resources.ApplyResources(this._formDockAreaBottom, "_formDockAreaBottom");
            this._formDockAreaBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._formDockAreaBottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._formDockAreaBottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._formDockAreaBottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._formDockAreaBottom.InitialResizeAreaExtent = 8;
            this._formDockAreaBottom.Name = "_formDockAreaBottom";
            this._formDockAreaBottom.ToolbarsManager = this._ultraToolbarsManager_Menu;
            // 
            // _panelRest
            // 
            this._panelRest.Controls.Add(this._bHomepage);
            this._panelRest.Controls.Add(this._panelColour);
            this._panelRest.Controls.Add(this._bOK);
            this._panelRest.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._panelRest, "_panelRest");
            this._panelRest.Name = "_panelRest";
            // 
            // Info
            // 
            this.AcceptButton = this._bOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._bOK;
            this.ControlBox = false;
            this.Controls.Add(this._panelRest);
            this.Controls.Add(this._formDockAreaLeft);
            this.Controls.Add(this._formDockAreaRight);
            this.Controls.Add(this._formDockAreaBottom);
            this.Controls.Add(this._formDockAreaTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Info";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.Info_Load);
            this._panelColour.ResumeLayout(false);
            this._panelColour.PerformLayout();
            this._panelRest.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._dg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._picLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ultraToolbarsManager_Menu)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private System.Windows.Forms.DataGridView _dg;
        private System.Windows.Forms.PictureBox _picLogo;
        private Infragistics.Win.Misc.UltraButton _bOK;
        private Infragistics.Win.Misc.UltraButton _bHomepage;
        private System.Windows.Forms.LinkLabel _lkHomepage;
        private System.Windows.Forms.Label _lbCopyright;
        private System.Windows.Forms.Label _lbPoweredBy;
        private System.Windows.Forms.Label _lbTitle;
        private System.Windows.Forms.Label _lbDescription;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _ultraToolbarsManager_Menu;
        private System.Windows.Forms.Panel _panelLogo;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _formDockAreaLeft;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _formDockAreaRight;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _formDockAreaTop;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _formDockAreaBottom;
        private System.Windows.Forms.Panel _panelColour;
        private System.Windows.Forms.Panel _panelRest;

    }
}
