using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.XamlControls
{
	partial class SearchForm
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

			DisposeInternal(disposing);
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btn_FindNext = new System.Windows.Forms.Button();
            this.btn_Abort = new System.Windows.Forms.Button();
            this.lbl_Value = new System.Windows.Forms.Label();
            this.lbl_Header = new System.Windows.Forms.Label();
            this.lbl_Hints = new System.Windows.Forms.Label();
            this.ComboBox_Condition = new System.Windows.Forms.ComboBox();
            this.num_Value = new System.Windows.Forms.NumericUpDownDouble();
            ((System.ComponentModel.ISupportInitialize)(this.num_Value)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_FindNext
            // 
            this.btn_FindNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_FindNext.Location = new System.Drawing.Point(240, 77);
            this.btn_FindNext.Name = "btn_FindNext";
            this.btn_FindNext.Size = new System.Drawing.Size(75, 23);
            this.btn_FindNext.TabIndex = 5;
            this.btn_FindNext.Text = "Find Next";
            this.btn_FindNext.UseVisualStyleBackColor = true;
            this.btn_FindNext.Click += new System.EventHandler(this.btn_FindNext_Click);
            // 
            // btn_Abort
            // 
            this.btn_Abort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Abort.Location = new System.Drawing.Point(321, 77);
            this.btn_Abort.Name = "btn_Abort";
            this.btn_Abort.Size = new System.Drawing.Size(75, 23);
            this.btn_Abort.TabIndex = 6;
            this.btn_Abort.Text = "Abort";
            this.btn_Abort.UseVisualStyleBackColor = true;
            this.btn_Abort.Click += new System.EventHandler(this.btn_Abort_Click);
            // 
            // lbl_Value
            // 
            this.lbl_Value.AutoSize = true;
            this.lbl_Value.Location = new System.Drawing.Point(12, 53);
            this.lbl_Value.Name = "lbl_Value";
            this.lbl_Value.Size = new System.Drawing.Size(90, 13);
            this.lbl_Value.TabIndex = 2;
            this.lbl_Value.Text = "Search for values";
            // 
            // lbl_Header
            // 
            this.lbl_Header.AutoSize = true;
            this.lbl_Header.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Header.Location = new System.Drawing.Point(12, 9);
            this.lbl_Header.Name = "lbl_Header";
            this.lbl_Header.Size = new System.Drawing.Size(118, 13);
            this.lbl_Header.TabIndex = 0;
            this.lbl_Header.Text = "Oscilloscope cache";
            // 
            // lbl_Hints
            // 
            this.lbl_Hints.AutoSize = true;
            this.lbl_Hints.ForeColor = System.Drawing.SystemColors.InfoText;
            this.lbl_Hints.Location = new System.Drawing.Point(12, 31);
            this.lbl_Hints.Name = "lbl_Hints";
            this.lbl_Hints.Size = new System.Drawing.Size(244, 13);
            this.lbl_Hints.TabIndex = 1;
            this.lbl_Hints.Text = "                                                                               " +
                ""; // at least one place will be painted
            // 
            // ComboBox_Condition
            // 
            this.ComboBox_Condition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBox_Condition.FormattingEnabled = true;
            this.ComboBox_Condition.Items.AddRange(new object[] {
            "LESS or EQUAL",
            "GREATER or EQUAL"});
            this.ComboBox_Condition.Location = new System.Drawing.Point(108, 50);
            this.ComboBox_Condition.Name = "ComboBox_Condition";
            this.ComboBox_Condition.Size = new System.Drawing.Size(126, 21);
            this.ComboBox_Condition.TabIndex = 3;
            // 
            // num_Value
            // 
            this.num_Value.DecimalPlaces = 17;
            this.num_Value.Location = new System.Drawing.Point(240, 51);
            this.num_Value.Maximum = double.MaxValue;
            this.num_Value.Minimum = double.MinValue;
            this.num_Value.Name = "num_Value";
            this.num_Value.Size = new System.Drawing.Size(156, 20);
            this.num_Value.TabIndex = 4;
            // 
            // SearchForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(408, 112);
            this.Controls.Add(this.ComboBox_Condition);
            this.Controls.Add(this.lbl_Hints);
            this.Controls.Add(this.lbl_Header);
            this.Controls.Add(this.lbl_Value);
            this.Controls.Add(this.num_Value);
            this.Controls.Add(this.btn_Abort);
            this.Controls.Add(this.btn_FindNext);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "SearchForm";
            this.ShowInTaskbar = false;
            this.Text = "Search";
            ((System.ComponentModel.ISupportInitialize)(this.num_Value)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btn_FindNext;
		private System.Windows.Forms.Button btn_Abort;
		private System.Windows.Forms.NumericUpDownDouble num_Value;
		private System.Windows.Forms.Label lbl_Value;
		private System.Windows.Forms.Label lbl_Header;
		private System.Windows.Forms.Label lbl_Hints;
		private ComboBox ComboBox_Condition;
	}
}
