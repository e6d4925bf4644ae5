/*
 * Modal information window built on General_Assistent that shows the client name and hardware id.
 * Back and Next are hidden, and Cancel is relabelled as a close button.
 */
namespace NORREFEN.ULM.Licensing.Forms
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Management;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using NORREFEN.ULM.Licensing.Classes;
	using LicenseManager = NORREFEN.ULM.Licensing.Classes.LicenseManager;
	using NORREFEN.ULM.Licensing.Language;
	
	public class General_Information : General_Assistent
	{
		// Methods
		[MethodImpl(MethodImplOptions.NoInlining)]
		public General_Information()
		{
			this.InitializeComponent();
			this.Back.Visible = false;
			this.Cancel.Text = Lang.CloseButton_Text;
			this.Next.Visible = false;
			try
			{
				// The .exe at the configured base path must exist before the .ico with the same
				// base path is loaded. A missing icon or any other error is swallowed, and the
				// default icon stays.
				if ((!String.IsNullOrEmpty(LicenseManager.GetValue(LicenseManager.AppExecutable)) && File.Exists(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".exe"))))
				{
					this.Icon = new Icon(Path.ChangeExtension(LicenseManager.GetValue(LicenseManager.AppExecutable), ".ico"));
					this.ShowIcon = true;
				}
			}
			catch
			{
			}
			try
			{
				string text1 = LicenseManager.GetValue(LicenseManager.AppName);
				if (!String.IsNullOrEmpty(text1))
				{
					// For example, an app name of App and a title of Info give App - Info.
					this.Text = String.Format("{0} - {1}", text1, this.Text);
				}
			}
			catch
			{
			}
			// Every V2- in the id is removed, so V2-1234 shows as 1234. Unlike the steps above, an
			// exception here leaves the constructor.
			this.labelHardwareId.Text = LicenseManager.GetValue(LicenseManager.HardwareIdV2).Replace("V2-", String.Empty);
			this.labelClientName.Text = LicenseManager.GetValue(LicenseManager.ClientName);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void General_Information_Load(object sender, EventArgs e)
		{
			// InitializeComponent sets TopMost to true; it is turned off once the form loads.
			this.TopMost = false;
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
			ComponentResourceManager manager1 = new ComponentResourceManager(typeof(General_Information));
			this.pictureBox1 = new PictureBox();
			this.label1 = new Label();
			this.labelHardwareId = new Label();
			this.labelClientName = new Label();
			this.pictureBox2 = new PictureBox();
			this.label4 = new Label();
			((ISupportInitialize) this.pictureBoxHeader).BeginInit();
			((ISupportInitialize) this.pictureBox1).BeginInit();
			((ISupportInitialize) this.pictureBox2).BeginInit();
			this.SuspendLayout();
			manager1.ApplyResources(this.panel3, "panel3");
			manager1.ApplyResources(this.pictureBoxHeader, "pictureBoxHeader");
			this.pictureBox1.Image = Properties.Resources.key1;
			manager1.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			manager1.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			manager1.ApplyResources(this.labelHardwareId, "labelHardwareId");
			this.labelHardwareId.AutoEllipsis = true;
			this.labelHardwareId.Name = "labelHardwareId";
			manager1.ApplyResources(this.labelClientName, "labelClientName");
			this.labelClientName.Name = "labelClientName";
			this.pictureBox2.Image = Properties.Resources.workplace2;
			manager1.ApplyResources(this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			manager1.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			manager1.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.labelClientName);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.labelHardwareId);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.label1);
			this.Name = "General_Information";
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.TopMost = true;
			this.Load += new EventHandler(this.General_Information_Load);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.labelHardwareId, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.pictureBox2, 0);
			this.Controls.SetChildIndex(this.labelClientName, 0);
			((ISupportInitialize) this.pictureBoxHeader).EndInit();
			((ISupportInitialize) this.pictureBox1).EndInit();
			((ISupportInitialize) this.pictureBox2).EndInit();
			this.ResumeLayout(false);
		}
		
		// Fields
		private IContainer components;
		private PictureBox pictureBox1;
		private Label label1;
		private Label labelHardwareId;
		private Label labelClientName;
		private PictureBox pictureBox2;
		private Label label4;
	}
}
