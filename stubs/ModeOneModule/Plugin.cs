// Stand-in module for the ModeOne plug-in host (Main.LoadPlugins): no module is in the
// repository. It shows that a module is loaded, initialised and unregistered: it opens a window
// in the main window, registers a handler for handed-over ".txt" files, lists the files the main
// window hands it, announces its right when the rights management opens, and removes itself again
// when the main window closes. Each step is also written to the standard output.
using System;
using System.Windows.Forms;
using NORREFEN.ModeOne.Data;

namespace NORREFEN.ModeOne
{
	public class Plugin : IModeOneModule
	{
		private IModeOneMain main;
		private OpenFileObject textFiles;
		private Form window;
		private TextBox log;

		public Plugin()
		{
			Report("loaded");
		}

		public string Name { get { return "Stand-in module"; } }

		public void Initialize(IModeOneMain main)
		{
			this.main = main;
			textFiles = new OpenFileObject(".txt", "Text file", Name, null);
			main.OpenFileObjects.Add(textFiles);
			main.DataExchange += OnData;

			log = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill };
			window = new Form { Text = Name, MdiParent = main as Form };
			window.Controls.Add(log);
			window.Show();
			Report("initialised");
		}

		public void Unregister()
		{
			main.DataExchange -= OnData;
			main.OpenFileObjects.Remove(textFiles);
			Report("unregistered");
		}

		private void OnData(object sender, ModeOneDataEventArgs e)
		{
			if (e.EventData == textFiles)
				Report("opens " + textFiles.FileName);
			// The rights management opens: the module announces its right ("ModeOne|source|right|description").
			if (Id.LifecycleAction_RightsManagementEditor_Open.Equals(e.EventData))
				main.DataExchange(this, new ModeOneDataEventArgs("ModeOne|" + Name + "|OpenTextFiles|Opens handed-over text files"));
		}

		private void Report(string text)
		{
			Console.WriteLine(Name + ": " + text);
			if (log != null && !log.IsDisposed)
				log.AppendText(text + Environment.NewLine);
		}
	}
}
