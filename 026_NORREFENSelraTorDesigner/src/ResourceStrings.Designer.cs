// The output channel wizard's strings and images (src/ResourceStrings.resx).
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace NORREFEN.SelraTor.Designer
{
	internal static class ResourceStrings
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get { return resourceMan ?? (resourceMan = new ResourceManager("NORREFEN.SelraTor.Designer.ResourceStrings", typeof(ResourceStrings).Assembly)); }
		}

		internal static CultureInfo Culture { get; set; }

		internal static string WizardName { get { return ResourceManager.GetString("WizardName", Culture); } }

		internal static string WizardDescription { get { return ResourceManager.GetString("WizardDescription", Culture); } }

		internal static string FBName { get { return ResourceManager.GetString("FBName", Culture); } }

		internal static string ChannelName { get { return ResourceManager.GetString("ChannelName", Culture); } }

		internal static string ChannelValues { get { return ResourceManager.GetString("ChannelValues", Culture); } }

		internal static string ChannelValues_PBX190 { get { return ResourceManager.GetString("ChannelValues_PBX190", Culture); } }

		internal static string ModeName { get { return ResourceManager.GetString("ModeName", Culture); } }

		internal static string Mode { get { return ResourceManager.GetString("Mode", Culture); } }

		internal static string LinkedChannelName { get { return ResourceManager.GetString("LinkedChannelName", Culture); } }

		internal static string CurrentLimitValueName { get { return ResourceManager.GetString("CurrentLimitValueName", Culture); } }

		internal static string CurrentLimitTimeName { get { return ResourceManager.GetString("CurrentLimitTimeName", Culture); } }

		internal static string FrequencyName { get { return ResourceManager.GetString("FrequencyName", Culture); } }

		internal static string Description { get { return ResourceManager.GetString("Description", Culture); } }

		internal static Bitmap img_sign_error_16x16 { get { return (Bitmap)ResourceManager.GetObject("img_sign_error_16x16", Culture); } }

		internal static Bitmap img_sign_information_16x16 { get { return (Bitmap)ResourceManager.GetObject("img_sign_information_16x16", Culture); } }
	}
}
