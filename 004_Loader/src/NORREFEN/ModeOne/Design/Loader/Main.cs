/*
 * Shows a hidden tool window whose Load handler runs RunDesigner through the current app domain's
 * callback. RunDesigner starts LoadConfiguration on a worker thread and polls the shared
 * configurationLoaded flag every 10 ms, then opens the designer's main form as a modal dialog. The
 * flag is set in a finally block, so the designer still opens when loading throws. Closing this
 * form exits the application.
 */
using NORREFEN.ModeOne.Data;
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace NORREFEN.ModeOne.Design.Loader
{
	public class Main : Form
	{
		private bool configurationLoaded;

		private IContainer components;

		public Main()
		{
			InitializeComponent();
		}

		private void Main_Load(object sender, EventArgs e)
		{
			try
			{
				AppDomain.CurrentDomain.DoCallBack(new CrossAppDomainDelegate(this.RunDesigner));
			}
			catch (Exception ex)
			{
			}
		}

		private void Main_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
				Application.Exit();
			}
			catch (Exception ex)
			{
			}
		}

		private void LoadConfiguration()
		{
			try
			{
				ModeOneConfiguration.Load();
			}
			catch (Exception ex)
			{
			}
			finally
			{
				this.configurationLoaded = true;
			}
		}

		private void RunDesigner()
		{
			Thread thread = new Thread(new ThreadStart(this.LoadConfiguration));
			thread.Start();
			try
			{
				// SaveCommandLinePath runs on every pass of the wait, so the path file can be
				// rewritten many times while loading.
				while (!this.configurationLoaded)
				{
					SaveCommandLinePath();
					Thread.Sleep(10);
				}
				// ShowDialog blocks until the designer closes. Close then raises FormClosed, which
				// calls Application.Exit.
				new NORREFEN.ModeOne.Design.Main().ShowDialog();
				this.Close();
			}
			catch (Exception ex)
			{
			}
		}

		public static void SaveCommandLinePath()
		{
			// Index 0 is the program path, so this acts only when exactly one extra argument is
			// given.
			bool flag = Environment.GetCommandLineArgs().Length == 2;
			if (flag)
			{
				bool flag2 = File.Exists(Environment.GetCommandLineArgs()[1]);
				if (flag2)
				{
					// Overwrites the file with the argument's path each time it is called.
					File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Module.o<string>(3580265477u), Environment.GetCommandLineArgs()[1]);
					return;
				}
			}
		}

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Load += new EventHandler(this.Main_Load);
			FormClosed += new FormClosedEventHandler(this.Main_FormClosed);
			this.SuspendLayout();
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			ShowInTaskbar = false;
			base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(126, 0);
			base.Name = Module.o<string>(1943174337u);
			this.Text = Module.o<string>(3060285183u);
			this.ResumeLayout(false);
		}
	}
}
