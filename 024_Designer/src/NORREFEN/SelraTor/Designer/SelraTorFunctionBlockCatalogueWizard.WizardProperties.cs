/*
 * Exposes the data the host sets on the wizard, such as the element set, the configuration file
 * name and the change flag, together with fixed descriptive metadata taken from resources.
 */
using NORREFEN.Helper;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using System.Collections.Generic;
using System.Drawing;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard 
    {
        #region IFunctionBlockCatalogueWizard Members

        public string ConfigurationFileName { get; set; }

        public bool DataChanged { get; set; }

        /// <summary>
        /// RefreshData and RefreshInfo both iterate Elements.ElementClients, so this must be set
        /// before Load or Saved run. Saved replaces it with the saved clone.
        /// </summary>
        public SelraTorElements Elements { get; set; }

        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        #endregion

        #region IElementHooks Members

        public string Description
        {
            get { return ResourceStrings.WizardDescription; }
        }

        public Image Image
        {
            get { return ResourceStrings.img_sign_document_16x16; }
        }

        public string Name
        {
            get { return ResourceStrings.WizardName; }
            // The setter ignores its value, so Name always returns the resource string.
            set { }
        }

        public bool VisibleInToolBar
        {
            get { return true; }
        }

        #endregion
    }
}
