/*
 * Provides a modal dialog that edits one function block's channel, linked channel and
 * current-limit settings, plus a separate check over every block of the catalogue. The host sets
 * SelectedFunctionBlocks and Elements before the form loads. Form_Load then takes the single
 * selected block, FillComboBoxes lists the channels and marks those held by other blocks, and
 * FillWizard loads the block's stored settings. Each edit runs ValidateInput, which enables Finish
 * only when two different channels are chosen; SaveWizard writes the values back and may rename
 * the block. ValidateConfig checks any SelraTorElements passed in, and m_Status with
 * m_PreviousStatus carries the warning shown by l_NoSupport between calls.
 */
using System;
using System.Windows.Forms;
using NORREFEN.SelraTor.Data;
using Infragistics.Win.Misc;
using NORREFEN.SelraTor.Data.Elements;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System.Data;
using NORREFEN.Helper.GUI;

namespace NORREFEN.SelraTor.Designer
{
    /// <summary>
    /// Implements both wizard interfaces. Only Load, the input editors and the Finish button drive
    /// the work; Cancel closes the dialog through its DialogResult.
    /// </summary>
    public class SelraTorFunctionBlockCatalogueWizard : System.Windows.Forms.Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
    {
        #region Properties

        /// <summary>
        /// Stored for the host; nothing in this class reads it.
        /// </summary>
        public string ConfigurationFileName { get; set; }

        public String Description
        {
            // Fixed text from the resources of this assembly; there is no setter.
            get { return SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.WizardDescription; }
        }

        /// <summary>
        /// Only for reading
        /// </summary>
        public SelraTorElements Elements { get; set; }

        /// <summary>
        /// Always null, so the wizard supplies no image of its own.
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// The setter discards any value, so the name always comes from the resources.
        /// </summary>
        public String Name
        {
            get { return SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.WizardName; }
            set { }
        }

        /// <summary>
        /// Must be set before the form loads, since Form_Load reads its Count. Only a list with
        /// exactly one block opens the editor.
        /// </summary>
        public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

        /// <summary>
        /// Gets a value indicating whether any changes were made in the structure data.
        /// </summary>
        public Boolean DataChanged { get; set; }

        /// <summary>
        /// Always false.
        /// </summary>
        public Boolean VisibleInToolBar { get { return false; } }
        
        /// <summary>
        /// The block type name. It is used as the window caption prefix, as the catalogue name to
        /// match, in messages and as the prefix of renamed blocks.
        /// </summary>
        private String m_FBName = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.FBName;
        /// <summary>
        /// Setting-row names are compared against these fields without regard to case.
        /// </summary>
        private String m_ChannelName = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.ChannelName;
        /// <summary>
        /// The position in this ';'-separated list is the channel index stored in Value and used
        /// as the combo item index. Example: with three entries, the second one is stored as 1.
        /// </summary>
        private String[] m_ChannelValues = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.ChannelValues.Split(';');
        /// <summary>
        /// Its row holds a channel index in the same numbering as m_ChannelValues.
        /// </summary>
        private String m_LinkedChannelName = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.LinkedChannelName;
        private String m_CurrentLimitValueName = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.CurrentLimitValueName;
        private String m_CurrentLimitTimeName = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.CurrentLimitTimeName;

        /// <summary>
        /// Holds only the file name of the module scope, taken in Form_Load.
        /// </summary>
        private String m_ModuleFileName;
        /// <summary>
        /// The single block being edited, taken from SelectedFunctionBlocks in Form_Load.
        /// </summary>
        private SelraTorFunctionBlock m_FunctionBlock;
        /// <summary>
        /// The warning currently shown by l_NoSupport. It changes only through ConfigureScreen.
        /// </summary>
        private Status m_Status;
        /// <summary>
        /// Remembers the state from before a same-channel warning so it can be restored later. None
        /// means nothing has been saved yet.
        /// </summary>
        private Status m_PreviousStatus = Status.None;
        /// <summary>
        /// The channel index loaded by FillWizard. SaveWizard compares it with the current
        /// selection to decide on a rename.
        /// </summary>
        private Int32 m_Index;
        /// <summary>
        /// Stays false until Form_Load has filled the controls. Until then, value-change events
        /// from filling leave Finish disabled.
        /// </summary>
        private Boolean m_Initialized = false;
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnl_Main;
        private UltraFormManager ufm_FormManager;
        private UltraFormDockArea ufda_Left;
        private UltraFormDockArea ufda_Right;
        private UltraFormDockArea ufda_Top;
        private UltraFormDockArea ufda_Bottom;
        private UltraLabel lbl_Description;
        private UltraGroupBox ugb_Header;
        private UltraGroupBox ugb_Settings;
        private UltraButton btn_Finish;
        private UltraButton btn_Cancel;
        private UltraNumericEditor c_ed_CurrentLimitTime;
        private UltraNumericEditor c_ed_CurrentLimitValue;
        private UltraLabel lbl_Channel;
        private UltraLabel lbl_LinkedChannel;
        private UltraComboEditor cmb_LinkedChannel;
        private UltraComboEditor cmb_Name;
        private UltraLabel l_NoSupport;
        private UltraLabel lbl_CurrentLimitValue;
        private UltraLabel lbl_CurrentLimitTime;
        #endregion

        #region Constructor

        public SelraTorFunctionBlockCatalogueWizard()
        {
            InitializeComponent();

            // The caption is the block name followed directly by the caption text from the
            // resources.
            this.Text = m_FBName + SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.WizardCaption;
            ugb_Header.Text = m_FBName;
            lbl_Description.Text = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.Description;

            // The form starts with no warning shown.
            m_Status = Status.Normal;
        }

        #endregion

        #region Event handlers

        private void Form_Load(object s, EventArgs e)
        {
            // This value is not read again within this class.
            m_ModuleFileName = System.IO.Path.GetFileName(this.GetType().Module.ScopeName);

            // With no block selected, the form closes during Load without showing a message.
            if (SelectedFunctionBlocks.Count == 0)
            {
                Close();
            }
            else if (SelectedFunctionBlocks.Count > 1)
            {
                CustomMessageBox.Show(WindowType.Custom, HeaderImage.Icon_Error, SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.MoreThanOneFunctionBlocksSelected, null, false, false);
                Close();
            }
            else
            {
                // FillComboBoxes must run before FillWizard. FillWizard checks the stored channel
                // against the item count and sets SelectedIndex, which both need the combo items
                // to exist.
                m_FunctionBlock = SelectedFunctionBlocks[0];
                FillComboBoxes();
                // A false result only warns the user. The form stays open so the missing settings
                // can be chosen.
                if (FillWizard() == false)
                {
                    CustomMessageBox.Show(WindowType.Custom, HeaderImage.Icon_Error, "No valid configuration was found for this function block." + Environment.NewLine + "Select the channels and the current limit.", null, false, false);
                }
                // The linked channel stays locked until a channel is picked; ValidateInput enables
                // it again.
                if (cmb_Name.SelectedIndex == -1)
                {
                    cmb_LinkedChannel.Enabled = false;
                }
                // Set last, so that events raised while filling did not run ValidateInput.
                m_Initialized = true;
            }
        }

        /// <summary>
        /// Shared by every input control. Only the two combo boxes affect the result, because
        /// ValidateInput ignores both numeric editors.
        /// </summary>
        private void Input_ValueChanged(object sender, EventArgs e)
        {
            Boolean valid;
            if (m_Initialized)
            {
                valid = ValidateInput();
            }
            else
            {
                valid = false;
            }

            if (valid)
            {
                btn_Finish.Enabled = true;
            }
            else
            {
                btn_Finish.Enabled = false;
            }
        }

        /// <summary>
        /// On success the OK DialogResult closes the modal form. Otherwise the form stays open with
        /// a plain message.
        /// </summary>
        private void Finish_Click(object sender, EventArgs e)
        {
            if (SaveWizard())
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("The configuration could not be saved.");
            }
        }

        /// <summary>
        /// Both combo handlers forward to the common check. Neither passes its sender or arguments
        /// on.
        /// </summary>
        private void Name_ValueChanged(object sender, EventArgs e)
        {
            Input_ValueChanged(null, null);
        }

        private void LinkedChannel_ValueChanged(object sender, EventArgs e)
        {
            Input_ValueChanged(null, null);
        }

        /// <summary>
        /// Returns true only when both combos have a selection and the indices differ. It also
        /// enables the linked combo once a channel is chosen. If the user picks the same index
        /// twice, the current status is saved and the same-channel warning is shown. Picking
        /// different indices again restores the saved status. For example, ChannelsUsed, then the
        /// same pair, then a different pair brings ChannelsUsed back.
        /// </summary>
        private Boolean ValidateInput()
        {
            Boolean valid = false;

            if (cmb_Name.SelectedIndex != -1)
            {
                cmb_LinkedChannel.Enabled = true;

                if (cmb_LinkedChannel.SelectedIndex != -1)
                {
                    if (cmb_Name.SelectedIndex == cmb_LinkedChannel.SelectedIndex)
                    {
                        // Without this guard, a second same-channel pick would overwrite the saved
                        // status with SameChannelSelected itself, and the warning could never be
                        // cleared.
                        if (m_Status != Status.SameChannelSelected)
                        {
                            m_PreviousStatus = m_Status;
                        }
                        ConfigureScreen(Status.SameChannelSelected);
                    }
                    else
                    {
                        if (m_PreviousStatus != Status.None)
                        {
                            ConfigureScreen(m_PreviousStatus);
                        }
                        valid = true;
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// Checks every block of the first catalogue that matches the v2.0 namespace. Only blocks
        /// assigned to a client are considered. It returns true when there is no such catalogue or
        /// no blocks to check. Otherwise it shows a warning and returns false for the first problem
        /// it finds: first any block without a channel, then any channel used more than once at one
        /// client.
        /// </summary>
        public Boolean ValidateConfig(SelraTorElements input)
        {
            SelraTorFunctionBlockCatalogue cat = null;
            cat = input.ElementFunctionBlockCatalogues.FirstOrDefault(new Func<SelraTorFunctionBlockCatalogue, Boolean>(CatalogueHasCorrectNamespaceV20));
            if (cat == null)
            {
                return true;
            }

            IEnumerable<SelraTorFunctionBlock> catalogueFunctionBlocks =
                input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cat });
            if (catalogueFunctionBlocks == null)
            {
                return true;
            }

            // This query is deferred and enumerated again by each loop below. Every pass also
            // calls GetSettingDataTable afresh for each block.
            IEnumerable<SelraTorFunctionBlock> functionBlocks = catalogueFunctionBlocks.Where(fb => fb.Client != null);
            UInt32 unconfiguredCount = 0;
            String unconfiguredList = String.Empty;

            foreach (SelraTorFunctionBlock fb in functionBlocks)
            {
                // Each settings table is disposed after reading. Only the Name and Value columns
                // are used.
                using (DataTable settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                {
                    foreach (DataRow settingRow in settingTable.Rows)
                    {
                        if (String.Compare((string)settingRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // Value holds a boxed Int64, so it must be unboxed as Int64 before
                            // narrowing to Int32. A direct (Int32) cast of the object would throw
                            // InvalidCastException. The same double cast is used wherever a
                            // channel is read.
                            Int32 channel = (Int32)(Int64)settingRow["Value"];
                            // A negative channel means none was chosen. Each such block adds one
                            // line, with its name and client, to the list in the message.
                            if (channel < 0)
                            {
                                unconfiguredList += String.Format("\t- {0} ({1})", ((DesignBlock)fb).Name, fb.Client) + Environment.NewLine;
                                unconfiguredCount++;
                            }
                        }
                    }
                }
            }

            if (unconfiguredCount != 0)
            {
                // The singular or plural wording depends on the count. For example, 1 gives "One
                // function block ... has" and 3 gives "3 function blocks ... have".
                String str = "The channel configuration is incomplete." + Environment.NewLine +
                    (unconfiguredCount == 1 ? "One function block" : String.Format("{0} function blocks", unconfiguredCount)) +
                    " of type " + m_FBName +
                    (unconfiguredCount == 1 ? " has" : " have") + " no channel selected:" + Environment.NewLine +
                    unconfiguredList + Environment.NewLine +
                    "Use the " + m_FBName + " wizard to select a channel.";

                CustomMessageBox.Show(WindowType.Custom, HeaderImage.Icon_Warning, str, null, false, false);
                return false;
            }

            Boolean validationError = false;
            String errorMessage = String.Empty;

            // Each client is counted separately, so the same channel may appear at two different
            // clients.
            foreach (SelraTorClient client in input.ElementClients)
            {
                // One counter per entry of m_ChannelValues, indexed by channel number.
                List<Int32> scenarios = new List<Int32>();
                for (Int32 i = 0; i < m_ChannelValues.Length; i++)
                {
                    scenarios.Add(0);
                }

                foreach (SelraTorFunctionBlock fb in functionBlocks)
                {
                    if (fb.Client != client)
                    {
                        continue;
                    }

                    using (DataTable settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                    {
                        foreach (DataRow settingRow in settingTable.Rows)
                        {
                            // Both the channel row and the linked-channel row count toward the
                            // same counters.
                            if (String.Compare((string)settingRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) == 0 ||
                                String.Compare((string)settingRow["Name"], m_LinkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                Int32 usedChannel = (Int32)(Int64)settingRow["Value"];
                                if (usedChannel > -1)
                                {
                                    // Example: block X has channel 0 and linked 1, and block Y has
                                    // channel 1 and linked 2 at the same client. The counts become
                                    // [1,2,1], so only index 1 is reported.
                                    scenarios[usedChannel]++;
                                }
                            }
                        }
                    }
                }

                for (Int32 j = 0; j < scenarios.Count; j++)
                {
                    // A count of 0 or 1 is allowed; only counts above 1 are reported.
                    if (scenarios[j] <= 1)
                    {
                        continue;
                    }

                    errorMessage = errorMessage + String.Format("{0} is used more than once at client {1}:", m_ChannelValues[j].ToString(), client) + Environment.NewLine;

                    foreach (SelraTorFunctionBlock fb in functionBlocks)
                    {
                        if (fb.Client != client)
                        {
                            continue;
                        }

                        // Created again for each block, so it only stops one block from being
                        // listed twice. That happens when both its channel and its linked channel
                        // equal j.
                        List<String> names = new List<String>();
                        using (DataTable settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                        {
                            foreach (DataRow settingRow in settingTable.Rows)
                            {
                                if (String.Compare((string)settingRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) == 0 ||
                                    String.Compare((string)settingRow["Name"], m_LinkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                                {
                                    Int32 channelSetValue = (Int32)(Int64)settingRow["Value"];
                                    if (channelSetValue == j && !names.Contains(((DesignBlock)fb).Name))
                                    {
                                        validationError = true;
                                        errorMessage = errorMessage + "\t- " + ((DesignBlock)fb).Name + Environment.NewLine;
                                        names.Add(((DesignBlock)fb).Name);
                                    }
                                }
                            }
                        }
                    }
                    errorMessage = errorMessage + Environment.NewLine;
                }
            }

            // validationError is set only while listing blocks for an over-used channel, and it
            // guards the warning below.
            Boolean result;
            if (validationError)
            {
                String str = "Channels of " + m_FBName + " are used more than once:" + Environment.NewLine +
                    errorMessage +
                    "Use the " + m_FBName + " wizard to select other channels.";

                CustomMessageBox.Show(WindowType.Custom, HeaderImage.Icon_Warning, str, null, false, false);
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Fills both combos with the channel names from m_ChannelValues, in the same order, so the
        /// item index is the channel number. It then marks, in both combos, each channel or linked
        /// channel held by another block. That block must be of the v1.0 catalogue and, when the
        /// edited block has a client, of the same client.
        /// </summary>
        private void FillComboBoxes()
        {
            List<Int32> usedChannels = null;
            cmb_Name.Items.Clear();

            SelraTorFunctionBlockCatalogue cat = null;
            // This lookup uses the v1.0 namespace, while ValidateConfig uses the v2.0 namespace.
            cat = Elements.ElementFunctionBlockCatalogues.FirstOrDefault(new Func<SelraTorFunctionBlockCatalogue, Boolean>(CatalogueHasCorrectNamespaceV10));

            if (null != cat)
            {
                IEnumerable<SelraTorFunctionBlock> functionBlocks =
                    Elements.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cat });

                usedChannels = new List<Int32>();
                cmb_LinkedChannel.Items.Clear();
                foreach (String name in m_ChannelValues)
                {
                    cmb_LinkedChannel.Items.Add(name);
                    cmb_Name.Items.Add(name);
                }

                if (functionBlocks != null)
                {
                    foreach (SelraTorFunctionBlock fb in functionBlocks)
                    {
                        if (fb == m_FunctionBlock)
                        {
                            continue;
                        }
                        // When the edited block has no client, blocks of every client are checked.
                        if (m_FunctionBlock.Client != null && m_FunctionBlock.Client != fb.Client)
                        {
                            continue;
                        }

                        using (DataTable settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(fb))
                        {
                            foreach (DataRow settingRow in settingTable.Rows)
                            {
                                if (String.Compare((string)settingRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    continue;
                                }

                                Int32 channel = (Int32)(Int64)settingRow["Value"];
                                if (channel >= 0)
                                {
                                    // The EndsWith check keeps the marker from being added twice
                                    // when several blocks use the same channel.
                                    if (!cmb_Name.Items[channel].ToString().EndsWith("   (in use)"))
                                    {
                                        cmb_Name.Items[channel].DisplayText += "   (in use)";
                                    }
                                    if (!cmb_LinkedChannel.Items[channel].ToString().EndsWith("   (in use)"))
                                    {
                                        cmb_LinkedChannel.Items[channel].DisplayText += "   (in use)";
                                    }
                                    // Only main channels go into usedChannels. Linked channels
                                    // below are marked in the combos but not counted.
                                    usedChannels.Add(channel);
                                }
                            }

                            foreach (DataRow settingRow in settingTable.Rows)
                            {
                                if (String.Compare((string)settingRow["Name"], m_LinkedChannelName, StringComparison.OrdinalIgnoreCase) != 0)
                                {
                                    continue;
                                }

                                Int32 linkedChannel = (Int32)(Int64)settingRow["Value"];
                                if (linkedChannel >= 0)
                                {
                                    if (!cmb_Name.Items[linkedChannel].ToString().EndsWith("   (in use)"))
                                    {
                                        cmb_Name.Items[linkedChannel].DisplayText += "   (in use)";
                                    }
                                    if (!cmb_LinkedChannel.Items[linkedChannel].ToString().EndsWith("   (in use)"))
                                    {
                                        cmb_LinkedChannel.Items[linkedChannel].DisplayText += "   (in use)";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // All channels count as used only when every combo index appears in usedChannels.
            // Example: with three entries and used {0,2}, index 1 is missing, so this gives
            // ChannelsUsed. If no catalogue matched, the combos are empty and the loop never runs,
            // so the flag stays true.
            Boolean allChannelsUsed = true;
            for (Int32 i = 0; i < cmb_Name.Items.Count; i++)
            {
                if (!usedChannels.Contains(i))
                {
                    allChannelsUsed = false;
                    break;
                }
            }

            if (allChannelsUsed)
            {
                ConfigureScreen(Status.AllChannelsUsed);
            }
            else if (usedChannels.Count != 0)
            {
                ConfigureScreen(Status.ChannelsUsed);
            }
        }

        /// <summary>
        /// Reads the block's four settings. It returns false if any one is missing, or if the
        /// channel index is not below the number of combo items. Only when all are present does it
        /// set the controls. Example: channel 1 and linked 0 select the second and first entries.
        /// </summary>
        private Boolean FillWizard()
        {
            Boolean flag;
            Int64? ch = null;
            Double? maxv = null;
            Double? time = null;
            Int64? linked = null;

            using (DataTable dataTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(m_FunctionBlock))
            {
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    if (String.Compare((string)dataRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Channel values are boxed Int64 and current-limit values are boxed
                        // Double, so each needs a cast of its own type.
                        ch = (Int64)dataRow["Value"];
                    }
                    else if (String.Compare((string)dataRow["Name"], m_CurrentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        maxv = (Double)dataRow["Value"];
                    }
                    else if (String.Compare((string)dataRow["Name"], m_CurrentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        time = (Double)dataRow["Value"];
                    }
                    else if (String.Compare((string)dataRow["Name"], m_LinkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        linked = (Int64)dataRow["Value"];
                    }
                }
            }

            if (!ch.HasValue || ch.Value >= cmb_Name.Items.Count || !maxv.HasValue || !time.HasValue || !linked.HasValue)
            {
                flag = false;
            }
            else
            {
                // m_Index keeps the loaded channel for the rename check in SaveWizard.
                m_Index = cmb_Name.SelectedIndex = (Int32)ch.Value;
                cmb_LinkedChannel.SelectedIndex = (Int32)linked.Value;
                c_ed_CurrentLimitValue.Value = maxv;
                c_ed_CurrentLimitTime.Value = time;
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Writes the combo indices and editor values into the matching setting rows. It pushes the
        /// table back only when a row was written. It renames the block to m_FBName, an underscore
        /// and the channel text when the channel changed or the name no longer contains that text.
        /// It returns true in every case.
        /// </summary>
        private Boolean SaveWizard()
        {
            DataTable settingTable = SelraTorFunctionBlockConfiguration.GetSettingDataTable(m_FunctionBlock);

            string value2;
            string name;
            foreach (DataRow dataRow in settingTable.Rows)
            {
                if (String.Compare((string)dataRow["Name"], m_ChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Indices are written back as Int64, the same type the reading code unboxes.
                    dataRow["Value"] = (Int64)cmb_Name.SelectedIndex;
                    DataChanged = true;
                }
                else if (String.Compare((string)dataRow["Name"], m_CurrentLimitValueName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The current value is unboxed as Int32 and then stored as a double. This cast
                    // only works if the editor holds a boxed Int32.
                    dataRow["Value"] = (double)(Int32)c_ed_CurrentLimitValue.Value;
                    DataChanged = true;
                }
                else if (String.Compare((string)dataRow["Name"], m_CurrentLimitTimeName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dataRow["Value"] = (double)c_ed_CurrentLimitTime.Value;
                    DataChanged = true;
                }
                else if (String.Compare((string)dataRow["Name"], m_LinkedChannelName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    dataRow["Value"] = (Int64)cmb_LinkedChannel.SelectedIndex;
                    DataChanged = true;
                }
            }

            // The "   (in use)" marker is display text only and must not end up in the block
            // name.
            name = cmb_Name.Text.Replace("   (in use)", string.Empty);
            // Example: with m_FBName "Out" and entry "Ch2", value2 is "Out_Ch2". It is passed
            // through CreateDesignBlockName before RenameDesignBlock.
            if (m_Index != cmb_Name.SelectedIndex || !((DesignBlock)m_FunctionBlock).Name.Contains(name))
            {
                value2 = m_FBName + "_" + name;

                if (!String.Equals(((DesignBlock)m_FunctionBlock).Name, value2))
                {
                    Elements.RenameDesignBlock((DesignBlock)m_FunctionBlock, Elements.CreateDesignBlockName(value2));
                }
            }

            // SetSettingPipeString receives the same table whose rows were edited above.
            if (DataChanged)
            {
                SelraTorFunctionBlockConfiguration.SetSettingPipeString(m_FunctionBlock, settingTable);
            }
            return true;
        }

        /// <summary>
        /// Filters for FirstOrDefault: the catalogue name must equal m_FBName and its namespace
        /// must start with the version prefix from the resources.
        /// </summary>
        private Boolean CatalogueHasCorrectNamespaceV10(SelraTorFunctionBlockCatalogue cat)
        {
            return cat.Name == m_FBName && cat.Namespace.StartsWith(SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.Namespace_v1_0);
        }

        private Boolean CatalogueHasCorrectNamespaceV20(SelraTorFunctionBlockCatalogue cat)
        {
            return cat.Name == m_FBName && cat.Namespace.StartsWith(SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.Namespace_v2_0);
        }

        #endregion

        #region Screen configuration
        /// <summary>
        /// The only place m_Status is assigned after construction. Each warning state sets the
        /// label text, icon and visibility together. Normal and None both hide the label and set
        /// m_Status to Normal.
        /// </summary>
        private void ConfigureScreen(Status status)
        {
            if (status == Status.ChannelsUsed)
            {
                l_NoSupport.Text = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.SelectedOutDatedCatalogue;
                l_NoSupport.Appearance.Image = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.img_sign_information_16x16;
                l_NoSupport.Visible = true;
                m_Status = Status.ChannelsUsed;
            }
            else if (status == Status.AllChannelsUsed)
            {
                l_NoSupport.Text = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.SelectedIncorrectCatalogue;
                l_NoSupport.Appearance.Image = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.img_sign_error_16x16;
                l_NoSupport.Visible = true;
                m_Status = Status.AllChannelsUsed;
            }
            else if (status == Status.SameChannelSelected)
            {
                l_NoSupport.Text = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.SelectedOtherChannel;
                l_NoSupport.Appearance.Image = SelraTor.HiPwrHS_PBX190.Designer.Wizard.Properties.Resources.img_sign_error_16x16;
                l_NoSupport.Visible = true;
                m_Status = Status.SameChannelSelected;
            }
            else
            {
                l_NoSupport.Visible = false;
                m_Status = Status.Normal;
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container, which holds the form manager, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The time editor takes doubles from 0 to 100 with mask nnn.nn. The current editor takes 0
        /// to 40 with mask nn. Both editors raise Input_ValueChanged, each combo raises its own
        /// handler, Finish is the accept button and Load runs Form_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
            this.pnl_Main = new System.Windows.Forms.Panel();
            this.btn_Cancel = new Infragistics.Win.Misc.UltraButton();
            this.btn_Finish = new Infragistics.Win.Misc.UltraButton();
            this.ugb_Settings = new Infragistics.Win.Misc.UltraGroupBox();
            this.c_ed_CurrentLimitTime = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.c_ed_CurrentLimitValue = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.lbl_Channel = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_LinkedChannel = new Infragistics.Win.Misc.UltraLabel();
            this.cmb_LinkedChannel = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.cmb_Name = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.l_NoSupport = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_CurrentLimitValue = new Infragistics.Win.Misc.UltraLabel();
            this.lbl_CurrentLimitTime = new Infragistics.Win.Misc.UltraLabel();
            this.ugb_Header = new Infragistics.Win.Misc.UltraGroupBox();
            this.lbl_Description = new Infragistics.Win.Misc.UltraLabel();
            this.ufm_FormManager = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
            this.ufda_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ufda_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ufda_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.ufda_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
            this.pnl_Main.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ugb_Settings)).BeginInit();
            this.ugb_Settings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_ed_CurrentLimitTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_ed_CurrentLimitValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_LinkedChannel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_Name)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugb_Header)).BeginInit();
            this.ugb_Header.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ufm_FormManager)).BeginInit();
            this.SuspendLayout();
            // 
            // pnl_Main
            // 
            this.pnl_Main.Controls.Add(this.ugb_Settings);
            this.pnl_Main.Controls.Add(this.btn_Finish);
            this.pnl_Main.Controls.Add(this.btn_Cancel);
            this.pnl_Main.Controls.Add(this.ugb_Header);
            this.pnl_Main.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.pnl_Main, "pnl_Main");
            this.pnl_Main.Name = "pnl_Main";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            this.btn_Cancel.Name = "btn_Cancel";
            // 
            // btn_Finish
            // 
            resources.ApplyResources(this.btn_Finish, "btn_Finish");
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Click += new System.EventHandler(this.Finish_Click);
            // 
            // ugb_Settings
            // 
            resources.ApplyResources(this.ugb_Settings, "ugb_Settings");
            this.ugb_Settings.Controls.Add(this.c_ed_CurrentLimitTime);
            this.ugb_Settings.Controls.Add(this.c_ed_CurrentLimitValue);
            this.ugb_Settings.Controls.Add(this.lbl_Channel);
            this.ugb_Settings.Controls.Add(this.lbl_LinkedChannel);
            this.ugb_Settings.Controls.Add(this.cmb_LinkedChannel);
            this.ugb_Settings.Controls.Add(this.cmb_Name);
            this.ugb_Settings.Controls.Add(this.l_NoSupport);
            this.ugb_Settings.Controls.Add(this.lbl_CurrentLimitValue);
            this.ugb_Settings.Controls.Add(this.lbl_CurrentLimitTime);
            this.ugb_Settings.Name = "ugb_Settings";
            // 
            // c_ed_CurrentLimitTime
            // 
            appearance3.BackColor = System.Drawing.Color.White;
            this.c_ed_CurrentLimitTime.Appearance = appearance3;
            this.c_ed_CurrentLimitTime.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.c_ed_CurrentLimitTime, "c_ed_CurrentLimitTime");
            this.c_ed_CurrentLimitTime.MaskInput = "nnn.nn";
            this.c_ed_CurrentLimitTime.MaxValue = 100D;
            this.c_ed_CurrentLimitTime.MinValue = 0D;
            this.c_ed_CurrentLimitTime.Name = "c_ed_CurrentLimitTime";
            this.c_ed_CurrentLimitTime.NumericType = Infragistics.Win.UltraWinEditors.NumericType.Double;
            this.c_ed_CurrentLimitTime.PromptChar = ' ';
            this.c_ed_CurrentLimitTime.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.c_ed_CurrentLimitTime.SpinIncrement = 1D;
            this.c_ed_CurrentLimitTime.ValueChanged += new System.EventHandler(this.Input_ValueChanged);
            // 
            // c_ed_CurrentLimitValue
            // 
            appearance4.BackColor = System.Drawing.Color.White;
            this.c_ed_CurrentLimitValue.Appearance = appearance4;
            this.c_ed_CurrentLimitValue.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.c_ed_CurrentLimitValue, "c_ed_CurrentLimitValue");
            this.c_ed_CurrentLimitValue.MaskInput = "nn";
            this.c_ed_CurrentLimitValue.MaxValue = 40;
            this.c_ed_CurrentLimitValue.MinValue = 0D;
            this.c_ed_CurrentLimitValue.Name = "c_ed_CurrentLimitValue";
            this.c_ed_CurrentLimitValue.PromptChar = ' ';
            this.c_ed_CurrentLimitValue.SpinButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
            this.c_ed_CurrentLimitValue.SpinIncrement = 1D;
            this.c_ed_CurrentLimitValue.ValueChanged += new System.EventHandler(this.Input_ValueChanged);
            // 
            // lbl_Channel
            // 
            resources.ApplyResources(this.lbl_Channel, "lbl_Channel");
            this.lbl_Channel.Name = "lbl_Channel";
            // 
            // lbl_LinkedChannel
            // 
            resources.ApplyResources(this.lbl_LinkedChannel, "lbl_LinkedChannel");
            this.lbl_LinkedChannel.Name = "lbl_LinkedChannel";
            // 
            // cmb_LinkedChannel
            // 
            this.cmb_LinkedChannel.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.cmb_LinkedChannel, "cmb_LinkedChannel");
            this.cmb_LinkedChannel.Name = "cmb_LinkedChannel";
            this.cmb_LinkedChannel.ValueChanged += new System.EventHandler(this.LinkedChannel_ValueChanged);
            // 
            // cmb_Name
            // 
            this.cmb_Name.DropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
            resources.ApplyResources(this.cmb_Name, "cmb_Name");
            this.cmb_Name.Name = "cmb_Name";
            this.cmb_Name.ValueChanged += new System.EventHandler(this.Name_ValueChanged);
            // 
            // l_NoSupport
            // 
            appearance2.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.l_NoSupport.Appearance = appearance2;
            resources.ApplyResources(this.l_NoSupport, "l_NoSupport");
            this.l_NoSupport.Name = "l_NoSupport";
            // 
            // lbl_CurrentLimitValue
            // 
            resources.ApplyResources(this.lbl_CurrentLimitValue, "lbl_CurrentLimitValue");
            this.lbl_CurrentLimitValue.Name = "lbl_CurrentLimitValue";
            // 
            // lbl_CurrentLimitTime
            // 
            resources.ApplyResources(this.lbl_CurrentLimitTime, "lbl_CurrentLimitTime");
            this.lbl_CurrentLimitTime.Name = "lbl_CurrentLimitTime";
            // 
            // ugb_Header
            // 
            resources.ApplyResources(this.ugb_Header, "ugb_Header");
            this.ugb_Header.Controls.Add(this.lbl_Description);
            this.ugb_Header.Name = "ugb_Header";
            // 
            // lbl_Description
            // 
            appearance1.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            this.lbl_Description.Appearance = appearance1;
            resources.ApplyResources(this.lbl_Description, "lbl_Description");
            this.lbl_Description.Name = "lbl_Description";
            // 
            // ufm_FormManager
            // 
            this.ufm_FormManager.Form = this;
            // 
            // ufda_Left
            // 
            this.ufda_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ufda_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ufda_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
            this.ufda_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ufda_Left.FormManager = this.ufm_FormManager;
            this.ufda_Left.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ufda_Left, "ufda_Left");
            this.ufda_Left.Name = "ufda_Left";
            // 
            // ufda_Right
            // 
            this.ufda_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ufda_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ufda_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
            this.ufda_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ufda_Right.FormManager = this.ufm_FormManager;
            this.ufda_Right.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ufda_Right, "ufda_Right");
            this.ufda_Right.Name = "ufda_Right";
            // 
            // ufda_Top
            // 
            this.ufda_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ufda_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ufda_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
            this.ufda_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ufda_Top.FormManager = this.ufm_FormManager;
            resources.ApplyResources(this.ufda_Top, "ufda_Top");
            this.ufda_Top.Name = "ufda_Top";
            // 
            // ufda_Bottom
            // 
            this.ufda_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ufda_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this.ufda_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
            this.ufda_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ufda_Bottom.FormManager = this.ufm_FormManager;
            this.ufda_Bottom.InitialResizeAreaExtent = 8;
            resources.ApplyResources(this.ufda_Bottom, "ufda_Bottom");
            this.ufda_Bottom.Name = "ufda_Bottom";
            // 
            // SelraTorFunctionBlockCatalogueWizard
            // 
            this.AcceptButton = this.btn_Finish;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.Controls.Add(this.pnl_Main);
            this.Controls.Add(this.ufda_Left);
            this.Controls.Add(this.ufda_Right);
            this.Controls.Add(this.ufda_Top);
            this.Controls.Add(this.ufda_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelraTorFunctionBlockCatalogueWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.Form_Load);
            this.pnl_Main.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ugb_Settings)).EndInit();
            this.ugb_Settings.ResumeLayout(false);
            this.ugb_Settings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c_ed_CurrentLimitTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c_ed_CurrentLimitValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_LinkedChannel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmb_Name)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ugb_Header)).EndInit();
            this.ugb_Header.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ufm_FormManager)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// None is only the starting value of m_PreviousStatus, meaning no status has been saved.
        /// </summary>
        private enum Status
        {
            Normal = 0,
            AllChannelsUsed = 1,
            ChannelsUsed = 2,
            SameChannelSelected = 3,
            None = 4
        }
    }
}
