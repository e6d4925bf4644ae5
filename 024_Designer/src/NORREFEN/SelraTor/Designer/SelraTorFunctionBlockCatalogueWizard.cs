/*
 * A dialog that prepares per-client program template data and exports it. On Load, RefreshData
 * reads each client's configuration file path and stored template data into two caches, and
 * creates the template when the file exists but no data is stored. The Refresh button
 * (uiRefresh_Click) runs RefreshInfo, which exports through PstExporter for clients 1 and 2 that
 * log data or have PST access, then reports the outcome in uiFileInfo. After the host saves, it
 * calls Saved, which swaps in the new elements and runs both steps. The caches keep their entries
 * between refreshes, and this code only adds or overwrites entries.
 */
using NORREFEN.Helper;
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Designer
{
    public partial class SelraTorFunctionBlockCatalogueWizard : Form, IElementWizard, IFunctionBlockCatalogueWizard, IStructureEditorWizard, IElementHooks
    {
        /// <summary>
        /// Set to true on Load and to false by Saved. RefreshInfo writes the status label only
        /// while this is true, so an export started by Saved changes no label text.
        /// </summary>
        bool Setup = false;
        /// <summary>
        /// Holds the configuration file path for each client, but only for clients whose stored
        /// value is non-empty.
        /// </summary>
        Dictionary<SelraTorClient, string> ClientFiles = new Dictionary<SelraTorClient, string>();
        /// <summary>
        /// Holds the template data for each client. A client whose data came from the single-array
        /// fallback gets one entry under the key "DataRef". A value may be null after template
        /// creation, and a null value disables Refresh.
        /// </summary>
        Dictionary<SelraTorClient, Dictionary<string, byte[]>> ClientData = new Dictionary<SelraTorClient, Dictionary<string, byte[]>>();

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();
        }

        private void FunctionBlockCatalogueWizard_Load(object sender, EventArgs e)
        {
            Text = ResourceStrings.WizardName;

            ultraGroupBox1.Text = ResourceStrings.WizardName;
            uiInfo.Text = ResourceStrings.WizardDescription;

            Setup = true;

            RefreshData();
        }

        private void uiRefresh_Click(object sender, EventArgs e)
        {
            RefreshInfo();
        }

        /// <summary>
        /// uiCopy is the form's AcceptButton. Setting DialogResult closes the dialog when it is
        /// shown modally and reports OK to the caller.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #region IFunctionBlockCatalogueWizard Members

        public bool ValidateConfig(SelraTorElements input)
        {
            return true;
        }

        public bool New(SelraTorElements orginal)
        {
            return true;
        }

        /// <summary>
        /// The host calls this after saving. Clearing Setup before the refresh means the export
        /// runs against the saved clone and file name without changing the status label.
        /// </summary>
        public void Saved(SelraTorElements clone, string fileName)
        {
            Elements = clone;

            ConfigurationFileName = fileName;

            Setup = false;

            RefreshData();
            RefreshInfo();
        }

        private void RefreshData()
        {
            try
            {
                foreach (SelraTorClient xClient in Elements.ElementClients)
                {
                    string xFile = null;
                    Dictionary<string, byte[]> xData = null;
                    byte[] xByte = null;

                    // The path comes from a client property. An empty value leaves any earlier
                    // cached path in place.
                    xFile = NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.ReadPropertyFromClient<string>(NORREFEN.SelraTor.Data.PBXCommon.SelraTorPBXConstants.SelraTor_PRG_ConfigFile, xClient);

                    if (!string.IsNullOrEmpty(xFile))
                    {
                        ClientFiles[xClient] = xFile;
                    }

                    xData = NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.ReadPropertyFromClient<Dictionary<string, byte[]>>(NORREFEN.SelraTor.Data.PBXCommon.SelraTorPBXConstants.SelraTor_PRG_ConfigFile_Data, xClient);

                    // When no dictionary is stored, the single byte-array property is tried next
                    // and wrapped under the "DataRef" key.
                    if (xData == null)
                    {
                        xByte = NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.ReadPropertyFromClient<byte[]>(NORREFEN.SelraTor.Data.PBXCommon.SelraTorPBXConstants.SelraTor_PRG_ConfigFile_DataRef, xClient);

                        if (xByte != null)
                        {
                            xData = new Dictionary<string, byte[]>() { { "DataRef", xByte } };
                        }
                    }

                    if (xData != null)
                    {
                        ClientData[xClient] = xData;
                    }

                    // A client with no known path gets neither template creation nor a file check.
                    if (!ClientFiles.ContainsKey(xClient))
                    {
                        continue;
                    }

                    bool Exists = File.Exists(ClientFiles[xClient]);

                    if (Exists)
                    {
                        if (!ClientData.ContainsKey(xClient))
                        {
                            try
                            {
                                // The template is created on the client and then read back from
                                // it. DataChanged tells the host the elements were modified. If
                                // the read returns null, the cached value is null and Refresh is
                                // disabled further down.
                                NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.CreatePRGTemplate(xClient);
                                DataChanged = true;
                                ClientData[xClient] = NORREFEN.SelraTor.Data.PBXCommon.Helpers.SaveLoadHelper.ReadPropertyFromClient<Dictionary<string, byte[]>>(NORREFEN.SelraTor.Data.PBXCommon.SelraTorPBXConstants.SelraTor_PRG_ConfigFile_Data, xClient);
                            }
                            catch (Exception ex)
                            {
                                // A failure is shown to the user and the loop goes on with the
                                // next client.
                                CustomMessageBox.Show(WindowType.ErrorWindow, HeaderImage.Error, ResourceStrings.UnhandledException, ex.ToString(), false, true);
                            }
                        }
                    }
                    else if (!ClientData.ContainsKey(xClient))
                    {
                        uiFileInfo.Text = ResourceStrings.PSTFileNotExisting;
                        uiFileInfo.Visible = true;
                    }

                    if (!Exists && ClientData.ContainsKey(xClient) && (ClientData[xClient] == null) && !uiFileInfo.Visible)
                    {
                        uiFileInfo.Text = ResourceStrings.PSTFileNotExisting;
                        uiFileInfo.Visible = true;
                    }
                    else
                    {
                        uiFileInfo.Visible = false;
                    }
                }

                // Without a saved configuration file name Refresh is disabled, since the export
                // needs that file name. Otherwise Refresh is enabled unless any cached data is
                // null; for example, cached data {A: bytes, B: null} disables it.
                if (string.IsNullOrEmpty(ConfigurationFileName))
                {
                    uiRefresh.Enabled = false;
                    uiFileInfo.Text = ResourceStrings.ConfigNotSaved;
                    uiFileInfo.Visible = true;
                }
                else
                {
                    bool NotCreatedExists = false;
                    foreach (var xNotCreatedExists in ClientData)
                    {
                        if (xNotCreatedExists.Value == null)
                        {
                            NotCreatedExists = true;
                        }
                    }

                    uiRefresh.Enabled = !NotCreatedExists;

                    uiFileInfo.Visible = false;
                }
            }
            catch (Exception e)
            {
                // Any other failure, including Elements being null, is shown with its stack trace
                // and leaves the controls as they were.
                CustomMessageBox.Show(WindowType.ErrorWindow, HeaderImage.Error, e.Message, e.StackTrace, true, true);
            }
        }

        /// <summary>
        /// Exports templates client by client and keeps track of three outcomes: errors, missing
        /// data, and whether any export was attempted. It then writes one status message and, if an
        /// export renamed measurements, shows one alert listing the renames.
        /// </summary>
        private void RefreshInfo()
        {
            bool blnError = false;
            bool blnNothingCreated = true;
            string strInfo = null;
            bool blnDataMissing = false;

            foreach (SelraTorClient xClient in Elements.ElementClients)
            {
                // Only clients with Id 1 or 2 are processed.
                if ((xClient.Id < 1) || (xClient.Id > 2))
                {
                    continue;
                }

                // A client with no cached data is flagged, and that flag replaces the success
                // message even when other clients exported.
                if (!ClientData.ContainsKey(xClient))
                {
                    blnDataMissing = true;
                    continue;
                }

                // This call and the logging check run outside the try below, so any exception they
                // raise leaves RefreshInfo without setting a status.
                bool blnPSTExists = CheckPST(xClient);

                // A client counts as logged when any input or output connector of its function
                // blocks is not an FB config connector and has a nonzero DataLogChange or
                // DataLogCycle, or has EventEnabled set. Each block is cast to DesignBlock, and
                // the cast throws for blocks of any other type.
                bool blnLogged = xClient.FunctionBlocks.SelectMany(x => Enumerable.Concat<SelraTorConnector>(((DesignBlock)x).ConnectorInputs, ((DesignBlock)x).ConnectorOutputs).Where(y => (!y.IsFbConfig && ((y.DataLogChange != 0) || (y.DataLogCycle != 0) || y.EventEnabled)))).Count() > 0;

                // A client that neither logs nor has PST access is skipped and does not count as
                // created.
                if (!blnLogged && !blnPSTExists)
                {
                    continue;
                }

                blnNothingCreated = false;

                try
                {
                    IEnumerable<RenameRecord> listRenamed = null;

                    PstExporter.ExportTemplates(ClientData[xClient], Elements, xClient, ConfigurationFileName, blnPSTExists, blnLogged, out listRenamed);

                    // Rename text builds up across clients. For example, one rename gives "Client:
                    // A", a newline, "x -- to -- y", a newline, and then two more newlines.
                    if ((listRenamed != null) && (listRenamed.Count() > 0))
                    {
                        if (strInfo == null)
                        {
                            strInfo = String.Empty;
                        }

                        strInfo = strInfo + "Client: " + xClient.Name + Environment.NewLine;

                        foreach (RenameRecord xRecord in listRenamed)
                        {
                            strInfo = strInfo + xRecord.OldName + " -- to -- " + xRecord.NewName + Environment.NewLine;
                        }

                        strInfo = strInfo + Environment.NewLine + Environment.NewLine;
                    }
                }
                catch (Exception p)
                {
                    // An error is reported for each failing client, and the loop still exports the
                    // remaining clients.
                    CustomMessageBox.Show(WindowType.ErrorWindow, HeaderImage.Error, ResourceStrings.UnhandledException, p.ToString(), false, true);
                    blnError = true;
                }
            }

            if (!Setup)
            {
                return;
            }

            // The message shown follows this priority: an export error first, then missing data,
            // then nothing needing export, and finally success with the configuration file's
            // directory.
            if (blnError)
            {
                uiFileInfo.Text = ResourceStrings.PRGCreationError;
                uiFileInfo.Appearance.Image = ResourceStrings.img_sign_error_16x16;
            }
            else
            {
                uiFileInfo.Appearance.Image = ResourceStrings.img_sign_information_16x16;

                if (blnDataMissing)
                {
                    uiFileInfo.Text = ResourceStrings.PRGNoTemplateData;
                }
                else if (blnNothingCreated)
                {
                    uiFileInfo.Text = ResourceStrings.PRGCreationNotNeeded;
                }
                else
                {
                    string strDirectory = Path.GetDirectoryName(ConfigurationFileName);

                    uiFileInfo.Text = ResourceStrings.PRGCreationSuccess + ": " + strDirectory;

                    if (strInfo != null)
                    {
                        // The rename alert appears only on success. Trim drops the trailing blank
                        // lines that each client's block adds.
                        CustomMessageBox.Show(WindowType.AlertWindow, HeaderImage.Alert, ResourceStrings.MeasuremenNamesChanged, strInfo.Trim(), true, true);
                    }
                }
            }

            uiFileInfo.Visible = true;
        }
        #endregion
    }
}
