/*
 * A modal dialog that asks for one value in one of three editors: a numeric spinner, a drop-down
 * list or a text box, all placed at the same spot. Each static Show overload builds a new form,
 * fills the label and its editor through the private setters, makes only that editor visible and
 * runs ShowDialog. On OK it returns that editor's value, otherwise null. The OK button carries no
 * DialogResult, so Btn_OK_Click decides whether the dialog closes with OK. Cancel, or Escape
 * through CancelButton, closes it with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Summary description for InputForm.
    /// </summary>
    internal sealed class InputForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its DialogResult is None, so a click or Enter (AcceptButton) does not close the form by
        /// itself.
        /// </summary>
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
        /// <summary>
        /// num_Value, combo_Value and text_Value all sit at (113, 9) and start hidden, and each
        /// Show overload shows exactly one of them.
        /// </summary>
        private NumericUpDownEx num_Value;
        private System.Windows.Forms.ComboBox combo_Value;
        private System.Windows.Forms.TextBox text_Value;
        private System.Windows.Forms.Label lbl_Description;

        /// <summary>
        /// Initializes a new instance of InputForm.
        /// </summary>
        public InputForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.num_Value = new NumericUpDownEx(true);
            this.lbl_Description = new System.Windows.Forms.Label();
            this.combo_Value = new System.Windows.Forms.ComboBox();
            this.text_Value = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.num_Value)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.None;
            this.btn_OK.Location = new System.Drawing.Point(113, 35);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(194, 35);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // num_Value
            // 
            this.num_Value.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.num_Value.DisplayValue = null;
            this.num_Value.Location = new System.Drawing.Point(113, 9);
            this.num_Value.Maximum = double.MaxValue;
            this.num_Value.Minimum = double.MinValue;
            this.num_Value.Name = "num_Value";
            this.num_Value.Size = new System.Drawing.Size(156, 20);
            this.num_Value.TabIndex = 2;
            this.num_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.num_Value.Visible = false;
            // 
            // lbl_Description
            // 
            this.lbl_Description.Location = new System.Drawing.Point(12, 6);
            this.lbl_Description.Name = "lbl_Description";
            this.lbl_Description.Size = new System.Drawing.Size(95, 28);
            this.lbl_Description.TabIndex = 1;
            this.lbl_Description.Text = "Value";
            this.lbl_Description.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // combo_Value
            // 
            this.combo_Value.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_Value.FormattingEnabled = true;
            this.combo_Value.Location = new System.Drawing.Point(113, 9);
            this.combo_Value.Name = "combo_Value";
            this.combo_Value.Size = new System.Drawing.Size(156, 21);
            this.combo_Value.TabIndex = 5;
            this.combo_Value.Visible = false;
            // 
            // text_Value
            // 
            this.text_Value.Location = new System.Drawing.Point(113, 9);
            this.text_Value.Name = "text_Value";
            this.text_Value.Size = new System.Drawing.Size(156, 21);
            this.text_Value.TabIndex = 6;
            this.text_Value.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.text_Value.Visible = false;
            // 
            // InputForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(281, 74);
            this.Controls.Add(this.text_Value);
            this.Controls.Add(this.combo_Value);
            this.Controls.Add(this.lbl_Description);
            this.Controls.Add(this.num_Value);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 99);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(186, 99);
            this.Name = "InputForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Input a Value";
            ((System.ComponentModel.ISupportInitialize)(this.num_Value)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Properties

        /// <summary>
        /// Get the Value of the NumericUpDownEx format field
        /// </summary>
        public double Value
        {
            get { return (double)this.num_Value.Value; }
        }

        /// <summary>
        /// Get the Text value set in the input field
        /// </summary>
        public string TextValue
        {
            get { return this.text_Value.Text; }
        }

        /// <summary>
        /// Get the Value of the combobox
        /// </summary>
        public object VerbalValue
        {
            get
            {
                int index = this.combo_Value.SelectedIndex;
                // SelectedIndex is -1 when nothing is selected, and the null returned then looks
                // the same to the caller as a cancelled dialog.
                if (index < 0) return null;
                return this.combo_Value.Items[index];
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Turns off UseDecimalPlaces and reads Value so that text typed but not committed in
        /// num_Value is parsed, as the comment below says. The dialog closes with OK only if
        /// LastParseSuccessful, and otherwise stays open.
        /// </summary>
        private void Btn_OK_Click(object sender, EventArgs e)
        {
            //hack to make sure that the correct value is parsed out of the text (esp. when text has been entered but not committed
            this.num_Value.UseDecimalPlaces = false;
            var num = Value;
            if (this.num_Value.LastParseSuccessful)
                this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Private Functions

        private void SetDescription(string text)
        {
            // A null or empty description keeps the designer text "Value".
            if (!string.IsNullOrEmpty(text))
                this.lbl_Description.Text = text;
        }

        private void SetVerbalValues(object[] verbalValues)
        {
            // The items added here are what SetVerbalValue matches against, so this must run
            // first, as the first Show overload does.
            this.combo_Value.Items.AddRange(verbalValues);
        }

        private void SetFormat(ValueObjectTypes format)
        {
            this.num_Value.Format = format;
        }

        private void SetDecimalPlaces(int decimalPlaces)
        {
            // Values outside 0..99 fall back to 17, so -1 gives 17, 5 stays 5 and 100 gives 17.
            if (decimalPlaces < 0 || decimalPlaces > 99)
                this.num_Value.DecimalPlaces = 17;
            else
                this.num_Value.DecimalPlaces = decimalPlaces;
        }

        private void SetValue(double value)
        {
            this.num_Value.Value = value;
        }

        private void SetTextValue(string value)
        {
            this.text_Value.Text = value;
        }

        private void SetVerbalValue(object value)
        {
            this.combo_Value.SelectedItem = value;
        }
        #endregion

        #region Static Methods
        public static object Show(string description, object[] verbalValues, object value)
        {
            InputForm dialog = new InputForm();

            dialog.SetDescription(description);
            dialog.SetVerbalValues(verbalValues);
            dialog.SetVerbalValue(value);
            // Only the combo box is made visible, so num_Value and text_Value stay hidden.
            dialog.combo_Value.Visible = true;
            dialog.combo_Value.Focus();

            return (dialog.ShowDialog() == DialogResult.OK) ? dialog.VerbalValue : null;
        }

        public static double? Show(string description, ValueObjectTypes format, int decimalPlaces, double value, CalculationModes mode)
        {
            InputForm dialog = new InputForm();

            dialog.SetDescription(description);
            dialog.SetFormat(format);
            dialog.SetDecimalPlaces(decimalPlaces);

            // The starting value depends on the mode. New shows the current value. Add and
            // Subtract start at 0 and Multiply and Divide at 1, values that leave the operand
            // unchanged. Percent switches the format to Physical and starts at 100. Any other mode
            // keeps the control's default.
            if (mode == CalculationModes.New)
                dialog.SetValue(value);
            else if (mode == CalculationModes.Add || mode == CalculationModes.Subtract)
                dialog.SetValue(0);
            else if (mode == CalculationModes.Multiply || mode == CalculationModes.Divide)
                dialog.SetValue(1);
            else if (mode == CalculationModes.Percent)
            {
                dialog.SetFormat(ValueObjectTypes.Physical);
                dialog.SetValue(100);
            }

            dialog.num_Value.Visible = true;
            // Takes the child at index 1 as the spinner's text box, and the as-cast skips the
            // selection if it is not a TextBox.
            TextBox txtBox = dialog.num_Value.Controls[1] as TextBox;
            if (txtBox != null)
            {
                txtBox.SelectAll();
            }

            // The cast to double? lets both branches of the conditional share one type, with null
            // meaning cancel.
            return (dialog.ShowDialog() == DialogResult.OK) ? dialog.Value : (double?)null;
        }

        public static string Show(string description, string value)
        {
            InputForm dialog = new InputForm();

            dialog.SetDescription(description);
            dialog.SetTextValue(value);

            dialog.text_Value.Visible = true;
            // The existing text is selected so that typing replaces it.
            dialog.text_Value.SelectAll();
            
            return (dialog.ShowDialog() == DialogResult.OK) ? dialog.TextValue : null;
        }
        #endregion
    }
}
