/*
 * Wizard step that lets the user choose a license file, checks it and reports the outcome to the
 * hosting wizard. Each change of the path text runs InputChanged. InputChanged resets the display,
 * stops on an empty or missing path, and otherwise starts the background worker, which maps the
 * state returned by LicenseManager.WorkTheLicenseFile to success or failure. Results leave only
 * through DataChanged: a bool saying whether the step is complete, then a button caption.
 * SaveLicenseFile repeats the call with the fourth argument set to true and keeps any exception in
 * LastError.
 */
namespace NORREFEN.ULM.Licensing.Forms.Assistent_GetLicenseFile
{
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using NORREFEN.ULM.Licensing.Classes;
	using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
	using NORREFEN.ULM.Licensing.Controls;
	using NORREFEN.ULM.Licensing.Language;
	
	internal class Step_03_LicenseFile : UserControl
	{
		// Events
		public event EventHandler<AssistentEventArgs> DataChanged;
		
		// Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Step_03_LicenseFile()
		{
			this.InitializeComponent();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Step_03_LicenseFile_Load(object sender, EventArgs e)
		{
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				this.pictureBoxLicenseFile.Image = Properties.Resources._12_steps;
				this.labelState.Text = Lang.Assistent_GetLicenseFile_CheckInput;
				Application.DoEvents();
				// The seven states listed below count as usable license data. Any other returned
				// state shows the warning image and the no-data text, and reports failure.
				switch (LicenseManager.WorkTheLicenseFile(this.textBoxLicenseFile.Text, this.richTextBox, this.labelState, false, false))
				{
					case LicenseState.InvalidExpirationDate_Refresh1:
					case LicenseState.InvalidExpirationDate_Refresh2:
					case LicenseState.InvalidExpirationDate_Refresh3:
					case LicenseState.InvalidMaintenanceExpirationDateWarning:
					case LicenseState.Ok:
					case LicenseState.UnRegisteredUser1:
					case LicenseState.UnRegisteredUser2:
					{
						break;
					}
					default:
					{
						this.pictureBoxLicenseFile.Image = Properties.Resources.warning;
						this.richTextBox.Text = Lang.Assistent_GetLicenseFile_NoLicenseData;
						// Listeners receive a null sender, and false tells them the step may not
						// be completed.
						if (this.DataChanged != null)
						{
							this.DataChanged(null, new AssistentEventArgs(false));
						}
						return;
					}
				}
			}
			catch (Exception exception1)
			{
				this.pictureBoxLicenseFile.Image = Properties.Resources.warning;
				this.labelState.Text = exception1.Message;
				if (this.DataChanged != null)
				{
					this.DataChanged(null, new AssistentEventArgs(false));
				}
				return;
			}
			this.pictureBoxLicenseFile.Image = Properties.Resources.check;
			if (this.DataChanged != null)
			{
				this.DataChanged(null, new AssistentEventArgs(true));
			}
			// On success a second event carries a button caption. When the settings hold
			// AssistentButton equal to FinishButton, compared case-insensitively, the caption sent
			// is NextButton_Text; when the key is missing or holds any other value, it is
			// FinishButton_Text.
			if ((global::LicenseRuntime.ClockSource.GetSettings().ContainsKey("AssistentButton") && (global::LicenseRuntime.ClockSource.GetSettings()["AssistentButton"].ToString().ToUpperInvariant() == "FinishButton".ToUpperInvariant())))
			{
				if (this.DataChanged != null)
				{
					this.DataChanged(null, new AssistentEventArgs(Lang.NextButton_Text));
				}
				return;
			}
			if (this.DataChanged != null)
			{
				this.DataChanged(null, new AssistentEventArgs(Lang.FinishButton_Text));
			}
			return;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buttonOpenSourceFolder_Click(object sender, EventArgs e)
		{
			this.openFileDialog.Filter = Lang.Assistent_GetLicenseFile_FileFilter;
			this.openFileDialog.FileName = this.textBoxLicenseFile.Text;
			this.openFileDialog.ShowDialog();
			// Clearing first makes the next assignment raise TextChanged even when the dialog
			// returns the same name, for example after Cancel. That way the file is checked again.
			this.textBoxLicenseFile.Text = String.Empty;
			this.textBoxLicenseFile.Text = this.openFileDialog.FileName;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void buttonShowInformation_Click(object sender, EventArgs e)
		{
			General_Information information1 = new General_Information();
			information1.ShowDialog();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InputChanged(object sender, EventArgs e)
		{
			this.pictureBoxLicenseFile.Image = null;
			this.richTextBox.Clear();
			this.richTextBox.Text = Lang.Assistent_GetLicenseFile_NoLicenseData;
			this.labelState.Text = String.Empty;
			// An empty path only resets the display and raises no event.
			if (String.IsNullOrEmpty(this.textBoxLicenseFile.Text))
			{
				return;
			}
			if (!File.Exists(this.textBoxLicenseFile.Text))
			{
				this.pictureBoxLicenseFile.Image = Properties.Resources.warning;
				this.labelState.Text = String.Format(CultureInfo.InvariantCulture, Lang.Exception_FileNotFound, new object[] { this.textBoxLicenseFile.Text });
				if (this.DataChanged != null)
				{
					this.DataChanged(null, new AssistentEventArgs(false));
				}
				return;
			}
			// The check result arrives later through DataChanged, raised by
			// backgroundWorker_DoWork.
			this.backgroundWorker.RunWorkerAsync();
			return;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool SaveLicenseFile()
		{
			try
			{
				// The returned state is ignored and no controls are passed for output. Only an
				// exception makes saving fail.
				LicenseManager.WorkTheLicenseFile(this.textBoxLicenseFile.Text, null, null, true, false);
			}
			catch (Exception exception1)
			{
				// Kept so the caller can read the reason through LastError after a false result.
				this.mLastError = exception1;
				return false;
			}
			return true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void VisibilityChanged(object sender, EventArgs e)
		{
			// Each time the step is shown the path is cleared. If the text was already empty, no
			// TextChanged fires, so the explicit InputChanged call still resets the display.
			if (this.Visible)
			{
				this.textBoxLicenseFile.Text = String.Empty;
				this.textBoxLicenseFile.Focus();
				if (this.DataChanged != null)
				{
					this.InputChanged(sender, e);
				}
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager manager1 = new ComponentResourceManager(typeof(Step_03_LicenseFile));
			this.label1 = new Label();
			this.buttonOpenSourceFolder = new Button();
			this.textBoxLicenseFile = new TextBox();
			this.openFileDialog = new OpenFileDialog();
			this.backgroundWorker = new BackgroundWorker();
			this.label4 = new Label();
			this.labelState = new Label();
			this.richTextBox = new RichTextBox();
			this.pictureBox1 = new PictureBox();
			this.pictureBox2 = new PictureBox();
			this.pictureBox3 = new PictureBox();
			this.label3 = new Label();
			this.pictureBoxLicenseFile = new Animation();
			((ISupportInitialize) this.pictureBox1).BeginInit();
			((ISupportInitialize) this.pictureBox2).BeginInit();
			((ISupportInitialize) this.pictureBox3).BeginInit();
			this.SuspendLayout();
			manager1.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			manager1.ApplyResources(this.buttonOpenSourceFolder, "buttonOpenSourceFolder");
			this.buttonOpenSourceFolder.Name = "buttonOpenSourceFolder";
			this.buttonOpenSourceFolder.UseVisualStyleBackColor = true;
			this.buttonOpenSourceFolder.Click += new EventHandler(this.buttonOpenSourceFolder_Click);
			manager1.ApplyResources(this.textBoxLicenseFile, "textBoxLicenseFile");
			this.textBoxLicenseFile.Name = "textBoxLicenseFile";
			this.textBoxLicenseFile.TextChanged += new EventHandler(this.InputChanged);
			this.openFileDialog.FileName = "openFileDialog1";
			manager1.ApplyResources(this.openFileDialog, "openFileDialog");
			this.backgroundWorker.DoWork += new DoWorkEventHandler(this.backgroundWorker_DoWork);
			manager1.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			manager1.ApplyResources(this.labelState, "labelState");
			this.labelState.Name = "labelState";
			manager1.ApplyResources(this.richTextBox, "richTextBox");
			this.richTextBox.BackColor = SystemColors.Control;
			this.richTextBox.BorderStyle = BorderStyle.None;
			this.richTextBox.Name = "richTextBox";
			this.richTextBox.ReadOnly = true;
			manager1.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Image = Properties.Resources.certificate1;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			manager1.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Image = Properties.Resources.certificate_information;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			manager1.ApplyResources(this.pictureBox3, "pictureBox3");
			this.pictureBox3.Image = Properties.Resources.certificate_view;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			manager1.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			manager1.ApplyResources(this.pictureBoxLicenseFile, "pictureBoxLicenseFile");
			this.pictureBoxLicenseFile.Image = null;
			this.pictureBoxLicenseFile.ImageWidth = 28;
			this.pictureBoxLicenseFile.Interval = 100;
			this.pictureBoxLicenseFile.Name = "pictureBoxLicenseFile";
			manager1.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.pictureBoxLicenseFile);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.labelState);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.buttonOpenSourceFolder);
			this.Controls.Add(this.textBoxLicenseFile);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.richTextBox);
			this.Name = "Step_03_LicenseFile";
			this.Load += new EventHandler(this.Step_03_LicenseFile_Load);
			this.VisibleChanged += new EventHandler(this.VisibilityChanged);
			((ISupportInitialize) this.pictureBox1).EndInit();
			((ISupportInitialize) this.pictureBox2).EndInit();
			((ISupportInitialize) this.pictureBox3).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		// Fields
		private Exception mLastError;
		private IContainer components;
		private PictureBox pictureBox1;
		private Label label1;
		private Button buttonOpenSourceFolder;
		private TextBox textBoxLicenseFile;
		private OpenFileDialog openFileDialog;
		private RichTextBox richTextBox;
		private BackgroundWorker backgroundWorker;
		private Label label4;
		private Label labelState;
		private PictureBox pictureBox2;
		private PictureBox pictureBox3;
		private Label label3;
		private Animation pictureBoxLicenseFile;
		
		// Properties
		public string FileName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns the text as typed or chosen, whether or not it has been checked.
				return this.textBoxLicenseFile.Text;
			}
		}
		
		public Exception LastError
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.mLastError;
			}
		}
	}
}
