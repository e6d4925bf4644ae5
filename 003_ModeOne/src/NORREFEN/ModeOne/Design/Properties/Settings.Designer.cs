using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace NORREFEN.ModeOne.Design.Properties
{
	/// <summary>The user settings of the main window: the explorer bar's pinned state and widths.</summary>
	[CompilerGenerated]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
	internal sealed partial class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		public bool ExplorerBarPinned
		{
			get { return (bool)this["ExplorerBarPinned"]; }
			set { this["ExplorerBarPinned"] = value; }
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("248")]
		public int ExplorerBarWidthPinned
		{
			get { return (int)this["ExplorerBarWidthPinned"]; }
			set { this["ExplorerBarWidthPinned"] = value; }
		}

		[UserScopedSetting]
		[DebuggerNonUserCode]
		[DefaultSettingValue("248")]
		public int ExplorerBarWidthUnpinned
		{
			get { return (int)this["ExplorerBarWidthUnpinned"]; }
			set { this["ExplorerBarWidthUnpinned"] = value; }
		}
	}
}
