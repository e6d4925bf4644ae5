// The project setup wizard's strings and image (src/ResourceStrings.resx).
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

		internal static string PSTTitle { get { return ResourceManager.GetString("PSTTitle", Culture); } }

		internal static string PSTFilter { get { return ResourceManager.GetString("PSTFilter", Culture); } }

		internal static string CaptionWarning { get { return ResourceManager.GetString("CaptionWarning", Culture); } }

		internal static string doubleLine { get { return ResourceManager.GetString("doubleLine", Culture); } }

		internal static string DefaultCommunicationGroup { get { return ResourceManager.GetString("DefaultCommunicationGroup", Culture); } }

		internal static string COMMA { get { return ResourceManager.GetString("COMMA", Culture); } }

		internal static string COLON { get { return ResourceManager.GetString("COLON", Culture); } }

		internal static string COMMA_STRING { get { return ResourceManager.GetString("COMMA_STRING", Culture); } }

		internal static string ErrMsgClientFunctionBlocks { get { return ResourceManager.GetString("ErrMsgClientFunctionBlocks", Culture); } }

		internal static string ErrMsgClientVariablesIntIn { get { return ResourceManager.GetString("ErrMsgClientVariablesIntIn", Culture); } }

		internal static string ErrMsgClientVariablesExtIn { get { return ResourceManager.GetString("ErrMsgClientVariablesExtIn", Culture); } }

		internal static string ErrMsgClientVariablesExtOut { get { return ResourceManager.GetString("ErrMsgClientVariablesExtOut", Culture); } }

		internal static string ErrMsgClientArraySubUnitsExtIn { get { return ResourceManager.GetString("ErrMsgClientArraySubUnitsExtIn", Culture); } }

		internal static string ErrMsgClientArraySubUnitsExtOut { get { return ResourceManager.GetString("ErrMsgClientArraySubUnitsExtOut", Culture); } }

		internal static string ErrMsgClientProvidedLog { get { return ResourceManager.GetString("ErrMsgClientProvidedLog", Culture); } }

		internal static string ErrMsgTableOverflow { get { return ResourceManager.GetString("ErrMsgTableOverflow", Culture); } }

		internal static string ErrMsgTableOverflow1 { get { return ResourceManager.GetString("ErrMsgTableOverflow1", Culture); } }

		internal static string ErrMsgTableOverflow2 { get { return ResourceManager.GetString("ErrMsgTableOverflow2", Culture); } }

		internal static string ErrMsgTableOverflow3 { get { return ResourceManager.GetString("ErrMsgTableOverflow3", Culture); } }

		internal static string ErrMsgWrongClient { get { return ResourceManager.GetString("ErrMsgWrongClient", Culture); } }

		internal static string ErrMsgNoPstFound { get { return ResourceManager.GetString("ErrMsgNoPstFound", Culture); } }

		internal static string ErrMsgIncompatiblePst { get { return ResourceManager.GetString("ErrMsgIncompatiblePst", Culture); } }

		internal static string ErrMsgNoError { get { return ResourceManager.GetString("ErrMsgNoError", Culture); } }

		internal static string ErrMsgAddClient { get { return ResourceManager.GetString("ErrMsgAddClient", Culture); } }

		internal static string ErrMsgClientInUse { get { return ResourceManager.GetString("ErrMsgClientInUse", Culture); } }

		internal static string ErrMsgInconsistentFB { get { return ResourceManager.GetString("ErrMsgInconsistentFB", Culture); } }

		internal static string ErrMsgDeleteFb { get { return ResourceManager.GetString("ErrMsgDeleteFb", Culture); } }

		internal static string POOL_DEVICE { get { return ResourceManager.GetString("POOL_DEVICE", Culture); } }

		internal static string STATISTICS_DEVICE { get { return ResourceManager.GetString("STATISTICS_DEVICE", Culture); } }

		internal static Bitmap img_sign_document_16x16 { get { return (Bitmap)ResourceManager.GetObject("img_sign_document_16x16", Culture); } }
	}
}
