using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class LoaderStrings
{
	private static ResourceManager resourceMan;

	private static CultureInfo resourceCulture;

	internal LoaderStrings()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManager
	{
		get
		{
			if (resourceMan == null)
			{
				ResourceManager resourceManager = new ResourceManager(Module.o<string>(710562089u), typeof(LoaderStrings).Assembly);
				resourceMan = resourceManager;
			}
			return resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo Culture
	{
		get
		{
			return LoaderStrings.resourceCulture;
		}
		set
		{
			LoaderStrings.resourceCulture = value;
		}
	}

	internal static string ErrorLoadingConfiguration => ResourceManager.GetString(Module.s<string>(1160108260u), LoaderStrings.resourceCulture);
}
