/*
 * A dialog that lets the user pick one function block from the configuration assigned to Elements.
 * On Load the combo is filled from that configuration, so Elements must be set before the form is
 * shown; a null value throws when the Load handler runs. Both combo handlers store the chosen
 * block in _selectedFunctionBlock, and the OK button is enabled only while that field holds a
 * block.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinForm;
using TCore = NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard : Form, SelraTor.Data.IFunctionBlockCatalogueWizard, SelraTor.Data.IStructureEditorWizard
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this value is already set when
        /// InitializeComponent builds the version label text.
        /// </summary>
        private String mRelease = "v.2.5.0.1";
        /// <summary>
        /// Null whenever the combo's value is not a function block, for example when nothing is
        /// selected.
        /// </summary>
        private TCore.SelraTorFunctionBlock _selectedFunctionBlock;

        private enum ErrorFlags
        {
            NoFunctionBlockCatalogueSelected
        }

        private ErrorFlags mErrorFlags;

        private int mCounter;
        private String[] mWaitTextArray;

        private List<long> mFunctionBlockIds;
        private List<long> mCatalogueIds;

        private string _configurationFileName = "";

        private TCore.SelraTorElements _elements;

        private List<TCore.SelraTorFunctionBlock> _selectedFunctionBlocks;

        private bool _dataChanged;

        public string ConfigurationFileName
        {
            get { return _configurationFileName; }
            set { _configurationFileName = value; }
        }

        public string Description
        {
            get { return Properties.Resources.WizardDescription_F; }
        }

        public TCore.SelraTorElements Elements
        {
            get { return _elements; }
            set { _elements = value; }
        }

        public Image Image { get { return null; } }

        /// <summary>
        /// Hides Form.Name; the setter discards its value, so reading always returns the resource
        /// string.
        /// </summary>
        public new string Name
        {
            get { return Properties.Resources.WizardName; }
            set { }
        }

        public List<TCore.SelraTorFunctionBlock> SelectedFunctionBlocks
        {
            get { return _selectedFunctionBlocks; }
            set { _selectedFunctionBlocks = value; }
        }

        public bool DataChanged
        {
            get { return _dataChanged; }
            set { _dataChanged = value; }
        }

        public bool VisibleInToolBar { get { return true; } }

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
            // The combo lists the configuration's function blocks; its handlers read the value as a block.
            Load += delegate { foreach (TCore.SelraTorFunctionBlock block in _elements.ElementFunctionBlocks) _myChoice.Items.Add(block); };
        }


        /// <summary>
        /// Setting DialogResult on a modal form closes it; without a block the dialog stays open.
        /// </summary>
        private void OnDoubleClickFunctionBlock(Object sender, EventArgs e)
        {
            _selectedFunctionBlock = _myChoice.Value as TCore.SelraTorFunctionBlock;
            if (_selectedFunctionBlock != null)
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// OK starts disabled in the designer, and this handler keeps it in step with the current
        /// selection.
        /// </summary>
        private void OnFunctionBlockSelectionChanged(Object sender, EventArgs e)
        {
            _selectedFunctionBlock = _myChoice.Value as TCore.SelraTorFunctionBlock;
            OKButton.Enabled = _selectedFunctionBlock != null;
        }



        /// <summary>
        /// Accepts any input, null included.
        /// </summary>
        public bool ValidateConfig(TCore.SelraTorElements input)
        {
            return true;
        }

        bool OpenConfig()
        {
            return true;
        }
        bool SaveConfig()
        {
            return true;
        }

        /// <summary>
        /// components owns the form manager created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
