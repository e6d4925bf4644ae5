using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace NORREFEN.ModeOne.Design.Properties
{
	/// <summary>The images and byte arrays of ModeOne (Properties/Resources.resx).</summary>
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
					resourceMan = new ResourceManager("NORREFEN.ModeOne.Design.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture { get; set; }

		internal static Bitmap application4 => (Bitmap)ResourceManager.GetObject("application4", Culture);

		internal static Bitmap atom => (Bitmap)ResourceManager.GetObject("atom", Culture);

		internal static Bitmap businesspeople2 => (Bitmap)ResourceManager.GetObject("businesspeople2", Culture);

		internal static Bitmap businesspeople21 => (Bitmap)ResourceManager.GetObject("businesspeople21", Culture);

		internal static Bitmap businesspeople2_add => (Bitmap)ResourceManager.GetObject("businesspeople2_add", Culture);

		internal static Bitmap businesspeople2_delete => (Bitmap)ResourceManager.GetObject("businesspeople2_delete", Culture);

		internal static Bitmap businesspeople2_information => (Bitmap)ResourceManager.GetObject("businesspeople2_information", Culture);

		internal static Bitmap businesspeople2_lock => (Bitmap)ResourceManager.GetObject("businesspeople2_lock", Culture);

		internal static Bitmap businesspeople2_mail => (Bitmap)ResourceManager.GetObject("businesspeople2_mail", Culture);

		internal static Bitmap ChangeUser_16x16 => (Bitmap)ResourceManager.GetObject("ChangeUser_16x16", Culture);

		internal static Bitmap ChangeUser_32x32 => (Bitmap)ResourceManager.GetObject("ChangeUser_32x32", Culture);

		internal static Bitmap Close_16x16 => (Bitmap)ResourceManager.GetObject("Close_16x16", Culture);

		internal static Bitmap Close_32x32 => (Bitmap)ResourceManager.GetObject("Close_32x32", Culture);

		internal static Bitmap component_blue => (Bitmap)ResourceManager.GetObject("component_blue", Culture);

		internal static Bitmap data2 => (Bitmap)ResourceManager.GetObject("data2", Culture);

		internal static Bitmap data_floppy_disk => (Bitmap)ResourceManager.GetObject("data_floppy_disk", Culture);

		internal static Bitmap document => (Bitmap)ResourceManager.GetObject("document", Culture);

		internal static Bitmap document_error => (Bitmap)ResourceManager.GetObject("document_error", Culture);

		internal static Bitmap document_view1 => (Bitmap)ResourceManager.GetObject("document_view1", Culture);

		internal static Bitmap document_warning => (Bitmap)ResourceManager.GetObject("document_warning", Culture);

		internal static Bitmap export => (Bitmap)ResourceManager.GetObject("export", Culture);

		internal static Bitmap floppy_disk => (Bitmap)ResourceManager.GetObject("floppy_disk", Culture);

		internal static Bitmap floppy_disk_delete => (Bitmap)ResourceManager.GetObject("floppy_disk_delete", Culture);

		internal static Bitmap flower_blue => (Bitmap)ResourceManager.GetObject("flower_blue", Culture);

		internal static Bitmap gear => (Bitmap)ResourceManager.GetObject("gear", Culture);

		internal static Bitmap gear1 => (Bitmap)ResourceManager.GetObject("gear1", Culture);

		internal static Bitmap help2 => (Bitmap)ResourceManager.GetObject("help2", Culture);

		internal static Bitmap help21 => (Bitmap)ResourceManager.GetObject("help21", Culture);

		internal static Bitmap import => (Bitmap)ResourceManager.GetObject("import", Culture);

		internal static Bitmap Info_16x16 => (Bitmap)ResourceManager.GetObject("Info_16x16", Culture);

		internal static Bitmap information21 => (Bitmap)ResourceManager.GetObject("information21", Culture);

		internal static Bitmap palette2 => (Bitmap)ResourceManager.GetObject("palette2", Culture);

		internal static Bitmap preferences => (Bitmap)ResourceManager.GetObject("preferences", Culture);

		internal static Bitmap preferences1 => (Bitmap)ResourceManager.GetObject("preferences1", Culture);

		internal static byte[] SaltyLong => (byte[])ResourceManager.GetObject("SaltyLong", Culture);

		internal static byte[] SaltyShort => (byte[])ResourceManager.GetObject("SaltyShort", Culture);

		internal static Bitmap security_agent_delete => (Bitmap)ResourceManager.GetObject("security_agent_delete", Culture);

		internal static Bitmap user => (Bitmap)ResourceManager.GetObject("user", Culture);

		internal static Bitmap user3 => (Bitmap)ResourceManager.GetObject("user3", Culture);

		internal static Bitmap user_add => (Bitmap)ResourceManager.GetObject("user_add", Culture);

		internal static Bitmap user_information => (Bitmap)ResourceManager.GetObject("user_information", Culture);

		internal static Bitmap user_lock => (Bitmap)ResourceManager.GetObject("user_lock", Culture);

		internal static Bitmap user_lock1 => (Bitmap)ResourceManager.GetObject("user_lock1", Culture);

		internal static Bitmap user_mobilephone => (Bitmap)ResourceManager.GetObject("user_mobilephone", Culture);

		internal static Bitmap Users => (Bitmap)ResourceManager.GetObject("Users", Culture);

		internal static Bitmap Windows_16x16 => (Bitmap)ResourceManager.GetObject("Windows_16x16", Culture);

		internal static Bitmap Windows_32x32 => (Bitmap)ResourceManager.GetObject("Windows_32x32", Culture);
	}
}
