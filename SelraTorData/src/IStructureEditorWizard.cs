using NORREFEN.SelraTor.Data.Elements;
using System.Collections.Generic;
using System.Drawing;

namespace NORREFEN.SelraTor.Data
{
	/// <summary>
	/// What the structure editor hands to every wizard and reads back: the configuration, its file,
	/// whether the wizard changed it, and the check it runs before the configuration is saved or loaded.
	/// </summary>
	public interface IStructureEditorWizard
	{
		SelraTorElements Elements { get; set; }

		string ConfigurationFileName { get; set; }

		bool DataChanged { get; set; }

		bool ValidateConfig(SelraTorElements input);
	}

	/// <summary>
	/// A wizard of a function block catalogue: shown for the selected blocks, listed with its name,
	/// description and image, and optionally offered in the editor's tool bar.
	/// </summary>
	public interface IFunctionBlockCatalogueWizard
	{
		string Name { get; }

		string Description { get; }

		Image Image { get; }

		List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

		bool VisibleInToolBar { get; }
	}

	/// <summary>
	/// Called by the editor when a configuration is created (New; false cancels it) and after it was
	/// written to fileName (Saved, with a clone of what was written).
	/// </summary>
	public interface IElementHooks
	{
		bool New(SelraTorElements orginal);

		void Saved(SelraTorElements clone, string fileName);
	}

	/// <summary>
	/// A wizard that works on the whole configuration and takes part in its creation and saving.
	/// </summary>
	public interface IElementWizard : IStructureEditorWizard, IElementHooks
	{
	}
}
