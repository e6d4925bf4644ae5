/*
 * Lets the user edit the baudrate, resistor, start delay and rate limit of each CAN interface in a
 * CANConfigModel, working on clones so the model changes only when OK is pressed. The constructor
 * clones the interfaces sorted by idx into a working list whose positions match the rows of
 * uListCAN. Selecting a row loads that clone into the editors, and each editor's change handler
 * writes the new value back to the clone and sets the unsaved flag. OK copies every clone onto the
 * model entry with the same idx.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using Infragistics.Win.UltraWinListView;

namespace NORREFEN.SelraTor.Designer
{
	using Convert = System.Convert;
	public class CANConfiguration : Form
	{
		private CANConfigModel config;
		
		/// <summary>
		/// Working clones; entry i belongs to row i of uListCAN, and every handler relies on this
		/// to map the selected row to its interface.
		/// </summary>
		private List<CanIntf> CAN = new List<CanIntf>();
		/// <summary>
		/// Set only when a handler stores a value that differs from the clone; nothing here resets
		/// it.
		/// </summary>
		private bool unsavedChanges = false;
		
		private IContainer components;

		#region attributes
		public bool UnsavedChanges
		{
			get { return unsavedChanges; }
		}
		#endregion

		public CANConfiguration(CANConfigModel canConfigModel)
		{
			InitializeComponent();
			this.config = canConfigModel;
			// Must follow InitializeComponent, because it fills uListCAN and drives the editors
			// created there.
			this.InternalCreateCAN();
			this.uListCAN.Select();
			this.Text = Translation.WizardName;
			this.uGroupBox.Text = Translation.WizardName;
			this.uLabel1.Text = Translation.Description;
		}

		private void uListCAN_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
		{
			// With no row selected, the editors are only disabled and keep showing the previous
			// interface's values.
			CanIntf canIntf = uListCAN.SelectedItems.First != null ? CAN[uListCAN.SelectedItems.First.Index] : null;
			if (canIntf == null)
			{
				this.uComboBaudrates.Enabled = false;
				this.uCheckBoxResistor.Enabled = false;
				this.uNumericStartDelay.Enabled = false;
				this.uNumericRateLimit.Enabled = false;

				return;
			}

			this.uComboBaudrates.Enabled = true;
			this.uCheckBoxResistor.Enabled = true;
			this.uNumericStartDelay.Enabled = true;
			this.uNumericRateLimit.Enabled = true;
			this.uComboBaudrates.Items.Clear();
			this.uLabelPossibleBaudrates.Text = Translation.CANPossibleBaudClockReference + canIntf.name + ":";

			if (canIntf.PossibleBraudrates.Count <= 0)
			{
				this.uComboBaudrates.NullText = Translation.NoBaudrates;
				this.uComboBaudrates.Enabled = false;
			}
			else
			{
				this.uComboBaudrates.NullText = string.Empty;
				this.uComboBaudrates.Enabled = true;
				int i = 0;

				while (i < canIntf.PossibleBraudrates.Count)
				{
					this.uComboBaudrates.Items.Add(canIntf.PossibleBraudrates[i]);
					i++;
				}

				// The stored baudrate is matched by text, e.g. 500000 selects the item shown as
				// "500000"; if nothing matches, the first item is chosen below.
				foreach (ValueListItem current in this.uComboBaudrates.Items)
				{
					if (current.DisplayText == canIntf.baudrate.ToString())
					{
						this.uComboBaudrates.SelectedIndex = this.uComboBaudrates.Items.IndexOf(current);
					}
				}

				if (this.uComboBaudrates.SelectedIndex == -1 && this.uComboBaudrates.Items.Count > 0)
				{
					this.uComboBaudrates.SelectedIndex = 0;
				}
			}

			if (!canIntf.IsResistorSwitchable)
			{
				this.uCheckBoxResistor.Enabled = false;
				this.uCheckBoxResistor.Checked = false;
			}
			else
			{
				this.uCheckBoxResistor.Enabled = true;
				this.uCheckBoxResistor.Checked = canIntf.resistor;
			}

			// Assigning these raises ValueChanged, but the handlers find the value equal to the
			// clone and return, so loading a row does not set the unsaved flag.
			this.uNumericStartDelay.Value = canIntf.startDelay;
			this.uNumericRateLimit.Value = canIntf.rateLimt;
		}


		private void SelectedChangedBaudrate(object sender, EventArgs e)
		{
			// This handler and the three below index with SelectedItems.First, so they expect a
			// row to be selected.
			CanIntf canIntf = CAN[uListCAN.SelectedItems.First.Index];
			if (canIntf == null || this.uComboBaudrates.SelectedItem == null)
			{
				return;
			}
			// Returns early when the selection already equals the stored baudrate, so re-selecting
			// the current value is not counted as a change.
			if (canIntf.baudrate == Convert.ToUInt32(this.uComboBaudrates.SelectedItem.DisplayText))
			{
				return;
			}
			canIntf.baudrate = (uint)this.uComboBaudrates.SelectedItem.DataValue;
			this.unsavedChanges = true;
		}

		private void CheckedChangedCheckboxResistor(object sender, EventArgs e)
		{
			CanIntf canIntf = CAN[uListCAN.SelectedItems.First.Index];

			if (canIntf == null || canIntf.resistor == this.uCheckBoxResistor.Checked)
			{
				return;
			}
			canIntf.resistor = this.uCheckBoxResistor.Checked;
			this.unsavedChanges = true;
		}

		private void ValueChangedNumericStartDelay(object sender, EventArgs e)
		{
			CanIntf canIntf = CAN[uListCAN.SelectedItems.First.Index];
			if (canIntf == null)
			{
				return;
			}
			// The editor limits this value to 0–65535, and the rate limit editor limits its value
			// to 0–8, so the int and uint casts keep the value unchanged.
			if ((int)canIntf.startDelay == (int)this.uNumericStartDelay.Value)
			{
				return;
			}
			canIntf.startDelay = (uint)((int)this.uNumericStartDelay.Value);
			this.unsavedChanges = true;
		}

		private void ValueChangedNumericRateLimit(object sender, EventArgs e)
		{
			CanIntf canIntf = CAN[uListCAN.SelectedItems.First.Index];
			if (canIntf == null)
			{
				return;
			}
			if ((int)canIntf.rateLimt == (int)this.uNumericRateLimit.Value)
			{
				return;
			}
			canIntf.rateLimt = (uint)((int)this.uNumericRateLimit.Value);
			this.unsavedChanges = true;
		}

		private void Click_OK(object sender, EventArgs e)
		{
			foreach (CanIntf current in this.CAN)
			{
				// Matches by idx, not by position, because the working list is sorted by idx and
				// its order may differ from config.Can.
				CanIntf canIntf = config.Can.Where((CanIntf x) => x.idx == current.idx).First();
				canIntf.ApplySettings(current);
			}
			// Setting DialogResult closes the modal dialog and tells the caller that the model was
			// updated.
			this.DialogResult = DialogResult.OK;
		}

		private void InternalCreateCAN()
		{
			// Each interface is cloned, so edits reach the model only through ApplySettings in
			// Click_OK.
			using (IEnumerator<CanIntf> enumerator = (from val in config.Can orderby val.idx select val.Clone()).GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					CanIntf current = enumerator.Current;
					CAN.Add(current);
				}
			}
			using (List<CanIntf>.Enumerator enumerator2 = CAN.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					CanIntf current2 = enumerator2.Current;
					// The name is used as both the item key and the displayed text.
					uListCAN.Items.Add(current2.name, current2.name);
				}
			}
			if (uListCAN.Items.Count != 0)
			{
				this.uListCAN.SelectedItems.Add(this.uListCAN.Items[0]);
			}
			// Called directly with nulls because the handler ignores its arguments; this loads the
			// first interface, or disables the editors when there are none.
			this.uListCAN_ItemSelectionChanged(null, null);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Designer layout; it also sets the numeric ranges and connects the editors' change events
		/// to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CANConfiguration));
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.clientPanel = new System.Windows.Forms.Panel();
			this.uGroupInterfaces = new Infragistics.Win.Misc.UltraGroupBox();
			this.uLabelPossibleBaudrates = new Infragistics.Win.Misc.UltraLabel();
			this.uNumericRateLimit = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.uListCAN = new Infragistics.Win.UltraWinListView.UltraListView();
			this.uNumericStartDelay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.uLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.uComboBaudrates = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.uCheckBoxResistor = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.uLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this.uLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.uLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.uLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.uButtonCancel = new Infragistics.Win.Misc.UltraButton();
			this.uButtonOK = new Infragistics.Win.Misc.UltraButton();
			this.uGroupBox = new Infragistics.Win.Misc.UltraGroupBox();
			this.uLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraFormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
			this.dockableWindow1UIElement = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea4 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea3 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.ultraFormDockArea1 = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
			this.clientPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uGroupInterfaces)).BeginInit();
			this.uGroupInterfaces.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uNumericRateLimit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uListCAN)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uNumericStartDelay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uComboBaudrates)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uCheckBoxResistor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uGroupBox)).BeginInit();
			this.uGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).BeginInit();
			base.SuspendLayout();
			this.clientPanel.Controls.Add(this.uGroupInterfaces);
			this.clientPanel.Controls.Add(this.uButtonCancel);
			this.clientPanel.Controls.Add(this.uButtonOK);
			this.clientPanel.Controls.Add(this.uGroupBox);
			this.clientPanel.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.clientPanel, "ultraFormDockArea2");
			this.clientPanel.Name = "ultraFormDockArea2";
			resources.ApplyResources(this.uGroupInterfaces, "uGroupInterfaces");
			this.uGroupInterfaces.Controls.Add(this.uLabelPossibleBaudrates);
			this.uGroupInterfaces.Controls.Add(this.uNumericRateLimit);
			this.uGroupInterfaces.Controls.Add(this.uListCAN);
			this.uGroupInterfaces.Controls.Add(this.uNumericStartDelay);
			this.uGroupInterfaces.Controls.Add(this.uLabel7);
			this.uGroupInterfaces.Controls.Add(this.uComboBaudrates);
			this.uGroupInterfaces.Controls.Add(this.uCheckBoxResistor);
			this.uGroupInterfaces.Controls.Add(this.uLabel6);
			this.uGroupInterfaces.Controls.Add(this.uLabel4);
			this.uGroupInterfaces.Controls.Add(this.uLabel3);
			this.uGroupInterfaces.Controls.Add(this.uLabel2);
			this.uGroupInterfaces.Name = "ultraGroupBox1";
			resources.ApplyResources(this.uLabelPossibleBaudrates, "uLabelPossibleBaudrates");
			this.uLabelPossibleBaudrates.Name = "uLabelPossibleBaudrates";
			resources.ApplyResources(this.uNumericRateLimit, "uNumericRateLimit");
			appearance.BackColor = System.Drawing.Color.White;
			this.uNumericRateLimit.Appearance = appearance;
			this.uNumericRateLimit.BackColor = System.Drawing.Color.White;
			this.uNumericRateLimit.MaskInput = "nnn";
			this.uNumericRateLimit.MaxValue = 8;
			this.uNumericRateLimit.MinValue = 0;
			this.uNumericRateLimit.Name = "uNumericRateLimit";
			this.uNumericRateLimit.PromptChar = ' ';
			this.uNumericRateLimit.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
			this.uNumericRateLimit.SpinIncrement = 1;
			this.uNumericRateLimit.ValueChanged += new System.EventHandler(this.ValueChangedNumericRateLimit);
			resources.ApplyResources(this.uListCAN, "uListCAN");
			this.uListCAN.Name = "uListCAN";
			this.uListCAN.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.List;
			this.uListCAN.ViewSettingsList.ImageSize = new System.Drawing.Size(0, 0);
			this.uListCAN.ViewSettingsList.MultiColumn = false;
			this.uListCAN.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(this.uListCAN_ItemSelectionChanged);
			resources.ApplyResources(this.uNumericStartDelay, "uNumericStartDelay");
			appearance2.BackColor = System.Drawing.Color.White;
			this.uNumericStartDelay.Appearance = appearance2;
			this.uNumericStartDelay.BackColor = System.Drawing.Color.White;
			this.uNumericStartDelay.MaskInput = "nnnnn";
			this.uNumericStartDelay.MaxValue = 65535;
			this.uNumericStartDelay.MinValue = 0;
			this.uNumericStartDelay.Name = "uNumericStartDelay";
			this.uNumericStartDelay.PromptChar = ' ';
			this.uNumericStartDelay.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.OnMouseEnter;
			this.uNumericStartDelay.SpinIncrement = 1;
			this.uNumericStartDelay.ValueChanged += new System.EventHandler(this.ValueChangedNumericStartDelay);
			resources.ApplyResources(this.uLabel7, "uLabel7");
			this.uLabel7.Name = "uLabel7";
			resources.ApplyResources(this.uComboBaudrates, "uComboBaudrates");
			this.uComboBaudrates.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
			this.uComboBaudrates.Name = "uComboBaudrates";
			this.uComboBaudrates.ValueChanged += new System.EventHandler(this.SelectedChangedBaudrate);
			resources.ApplyResources(this.uCheckBoxResistor, "uCheckBoxResistor");
			this.uCheckBoxResistor.BackColor = System.Drawing.Color.Transparent;
			this.uCheckBoxResistor.BackColorInternal = System.Drawing.Color.Transparent;
			this.uCheckBoxResistor.Name = "uCheckBoxResistor";
			this.uCheckBoxResistor.CheckedChanged += new System.EventHandler(this.CheckedChangedCheckboxResistor);
			resources.ApplyResources(this.uLabel6, "uLabel6");
			this.uLabel6.Name = "uLabel6";
			resources.ApplyResources(this.uLabel4, "uLabel4");
			this.uLabel4.Name = "uLabel4";
			resources.ApplyResources(this.uLabel3, "uLabel3");
			this.uLabel3.Name = "uLabel3";
			resources.ApplyResources(this.uLabel2, "uLabel2");
			this.uLabel2.Name = "uLabel2";
			resources.ApplyResources(this.uButtonCancel, "uButtonCancel");
			this.uButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uButtonCancel.Name = "uButtonCancel";
			resources.ApplyResources(this.uButtonOK, "uButtonOK");
			this.uButtonOK.Name = "uButtonOK";
			this.uButtonOK.Click += new System.EventHandler(this.Click_OK);
			resources.ApplyResources(this.uGroupBox, "uGroupBox");
			this.uGroupBox.Controls.Add(this.uLabel1);
			this.uGroupBox.Name = "uGroupBox";
			appearance3.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
			this.uLabel1.Appearance = appearance3;
			resources.ApplyResources(this.uLabel1, "uLabel1");
			this.uLabel1.Name = "uLabel1";
			this.ultraFormManager.Form = this;
			this.dockableWindow1UIElement.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.dockableWindow1UIElement.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.dockableWindow1UIElement.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
			this.dockableWindow1UIElement.ForeColor = System.Drawing.SystemColors.ControlText;
			this.dockableWindow1UIElement.FormManager = this.ultraFormManager;
			this.dockableWindow1UIElement.InitialResizeAreaExtent = 9;
			resources.ApplyResources(this.dockableWindow1UIElement, "dockableWindow1UIElement");
			this.dockableWindow1UIElement.Name = "dockableWindow1UIElement";
			this.ultraFormDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea4.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.ultraFormDockArea4.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
			this.ultraFormDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea4.FormManager = this.ultraFormManager;
			this.ultraFormDockArea4.InitialResizeAreaExtent = 9;
			resources.ApplyResources(this.ultraFormDockArea4, "ultraFormDockArea4");
			this.ultraFormDockArea4.Name = "ultraFormDockArea4";
			this.ultraFormDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea3.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.ultraFormDockArea3.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
			this.ultraFormDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea3.FormManager = this.ultraFormManager;
			resources.ApplyResources(this.ultraFormDockArea3, "ultraFormDockArea3");
			this.ultraFormDockArea3.Name = "ultraFormDockArea3";
			this.ultraFormDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.ultraFormDockArea1.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
			this.ultraFormDockArea1.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
			this.ultraFormDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.ultraFormDockArea1.FormManager = this.ultraFormManager;
			this.ultraFormDockArea1.InitialResizeAreaExtent = 9;
			resources.ApplyResources(this.ultraFormDockArea1, "ultraFormDockArea1");
			this.ultraFormDockArea1.Name = "ultraFormDockArea1";
			this.AcceptButton = this.uButtonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uButtonCancel;
			this.Controls.Add(this.clientPanel);
			this.Controls.Add(this.dockableWindow1UIElement);
			this.Controls.Add(this.ultraFormDockArea4);
			this.Controls.Add(this.ultraFormDockArea3);
			this.Controls.Add(this.ultraFormDockArea1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.Name = "Configuration";
			this.ShowIcon = false;
			this.clientPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uGroupInterfaces)).EndInit();
			this.uGroupInterfaces.ResumeLayout(false);
			this.uGroupInterfaces.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uNumericRateLimit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uListCAN)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uNumericStartDelay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uComboBaudrates)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uCheckBoxResistor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uGroupBox)).EndInit();
			this.uGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraFormManager)).EndInit();
			base.ResumeLayout(false);
		}

		private System.Windows.Forms.Panel clientPanel;
		private UltraFormDockArea ultraFormDockArea1;
		private UltraFormDockArea ultraFormDockArea3;
		private UltraFormDockArea ultraFormDockArea4;
		private UltraFormDockArea dockableWindow1UIElement;
		private UltraFormManager ultraFormManager;
		private UltraLabel uLabel1;
		private UltraGroupBox uGroupBox;
		private UltraButton uButtonOK;
		private UltraButton uButtonCancel;
		private UltraGroupBox uGroupInterfaces;
		private UltraListView uListCAN;
		private UltraLabel uLabel4;
		private UltraLabel uLabel2;
		private UltraLabel uLabel3;
		private UltraLabel uLabel6;
		private UltraCheckEditor uCheckBoxResistor;
		private UltraComboEditor uComboBaudrates;
		private UltraNumericEditor uNumericRateLimit;
		private UltraNumericEditor uNumericStartDelay;
		private UltraLabel uLabel7;
		private UltraLabel uLabelPossibleBaudrates;
	}
}
