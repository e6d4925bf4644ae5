/*
 * Binds one selected function block to an outgoing CAN signal picked from a DBC file, and
 * separately validates the CAN output setup of a whole element set. On load it consolidates the
 * CAN models and loads the CAN configuration: the block's client model when the block has a
 * client, otherwise the element-level model plus one model per client. It then reads the device
 * description, fills the interface and DBC message-ID lists, and preselects any signal already
 * assigned to the block. The interface, message-ID and signal combo boxes cascade, and
 * UpdateControls enables OK only when all three have a selection and DBC data is loaded. OK runs
 * ApplySignal, which renames the block, formats its value connector, adds the out signal,
 * renumbers the outputs and saves the model.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinForm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Designer
{
	using Convert = System.Convert;
	/// <summary>
	/// Callers must set Elements and SelectedFunctionBlocks before the form loads, because
	/// Wizard_Load reads both as soon as the Load event fires.
	/// </summary>
	public class SelraTorFunctionBlockCatalogueWizard : Form, IFunctionBlockCatalogueWizard, IStructureEditorWizard
	{
		/// <summary>
		/// Caches two localized strings once per process; valueName is the input connector name
		/// that ApplySignal looks up on the block.
		/// </summary>
		static SelraTorFunctionBlockCatalogueWizard()
		{
			SelraTorFunctionBlockCatalogueWizard.fbName = LocalizedStrings.FBName;
			SelraTorFunctionBlockCatalogueWizard.valueName = LocalizedStrings.ValueName;
		}

		/// <summary>
		/// DeviceDescription.Initialize runs here, before Wizard_Load reads a device description
		/// from the client, and the load button gets initial focus.
		/// </summary>
		public SelraTorFunctionBlockCatalogueWizard()
		{
			this.InitializeComponent();
			DeviceDescription.Initialize();
			this.loadDbcButton.Select();
			base.Text = SelraTorFunctionBlockCatalogueWizard.fbName + Module.s<string>(1696176850U);
			this.functionBlockGroupBox.Text = SelraTorFunctionBlockCatalogueWizard.fbName;
			this.descriptionLabel.Text = LocalizedStrings.Description;
			this.signalTwiceLabel.Text = LocalizedStrings.SignalTwiceMsg;
		}

		public string ConfigurationFileName { get; set; }

		public string Description
		{
			get
			{
				return LocalizedStrings.WizardDescription;
			}
		}

		public SelraTorElements Elements { get; set; }

		public System.Drawing.Image Image
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// The setter is empty, so the assignment to this.Name in InitializeComponent goes through
		/// this hiding property and changes nothing.
		/// </summary>
		public new string Name
		{
			get
			{
				return LocalizedStrings.WizardName;
			}
			set
			{
			}
		}

		/// <summary>
		/// Wizard_Load accepts exactly one entry. With none it closes silently, and with more than
		/// one it shows an error and closes.
		/// </summary>
		public List<SelraTorFunctionBlock> SelectedFunctionBlocks { get; set; }

		/// <summary>
		/// Set to true only by ApplySignal.
		/// </summary>
		public bool DataChanged { get; set; }

		public bool VisibleInToolBar
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// The models are created and consolidated before the block count is checked, so conflict
		/// messages can appear even when the form then closes at once.
		/// </summary>
		private void Wizard_Load(object sender, EventArgs e)
		{
			List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> y = null;
			CANConfigModel.CreateAllNotExistingModels(this.Elements, true);
			CANConfigModel.ConsolidateModels(this.Elements, out y);
			GUIHelper.ShowConflictedMesssageBoxesMessages(y);
			if (this.SelectedFunctionBlocks.Count == 0)
			{
				this.Close();
				return;
			}
			if (this.SelectedFunctionBlocks.Count > 1)
			{
				CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Error, Module.s<string>(3238365054U), null, false, false);
				this.Close();
				return;
			}
			this.functionBlock = this.SelectedFunctionBlocks[0];
			// Legacy data is loaded before any CANConfigModel.Load, so the models read below
			// include it.
			SaveLoadHelper.LoadLegacyData(this.Elements);
			this.clientConfigs = new List<CANConfigModel>();
			// With a client, only that client's model is edited. Without one, the element-level
			// model is edited and every client model goes into clientConfigs, so
			// CheckSignalUsedTwice can also search them.
			if (this.functionBlock.Client != null)
			{
				this.canConfig = CANConfigModel.Load(this.functionBlock.Client);
			}
			else
			{
				this.canConfig = CANConfigModel.Load(this.Elements);
				foreach (SelraTorClient selraTorClient in this.Elements.ElementClients)
				{
					this.clientConfigs.Add(CANConfigModel.Load(selraTorClient));
				}
			}
			this.deviceDescription = SaveLoadHelper.ReadPropertyFromClient<DeviceDescription>(Module.s<string>(751385184U), this.functionBlock.Client);
			// Without a device description there are no interfaces to offer. A warning that
			// depends on whether the block has a client is shown, and the form closes.
			if (this.deviceDescription == null)
			{
				if (this.functionBlock.Client == null)
				{
					CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, Module.v<string>(278444790U), null, false, false);
				}
				else
				{
					CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, Module.v<string>(1443161746U), null, false, false);
				}
				this.Close();
				return;
			}
			if (this.functionBlock.Client == null)
			{
				this.canConfig.RemoveUnusedSignals(this.Elements);
			}
			else
			{
				this.canConfig.RemoveUnusedSignals(this.functionBlock.Client);
			}
			List<Tuple<CANSignal, uint, uint>> renumbered = null;
			// The renumbered list is not used here; only the index renumbering of the model
			// matters.
			this.canConfig.RenumberCANOutIndex(out renumbered);
			this.dbcFileName = SaveLoadHelper.ReadPropertyFromFB<string>(Module.s<string>(2127774730U), this.functionBlock);
			this.canConfig.InitializeFromPST(this.deviceDescription);
			// Interfaces must be filled before FillDbcData, because SelectExistingSignal selects
			// an interface by number from that combo.
			this.FillInterfaces();
			this.dbcDirectory = SaveLoadHelper.ReadPropertyFromConfig<string>(Module.z<string>(576336478U), this.Elements);
			this.dbcFiles = SaveLoadHelper.LoadDBCData(this.Elements, true);
			this.FillDbcData();
			// Set only after FillDbcData, so UpdateControls calls made while filling keep OK
			// disabled. The final call then applies the full state.
			this.dbcDataLoaded = true;
			this.UpdateControls(null, null);
		}

		/// <summary>
		/// The dialog starts in the last DBC directory when it still exists, otherwise in the
		/// user's Personal folder. The three counts from LoadDBCFile are handed to FillDbcData for
		/// the info label.
		/// </summary>
		private void loadDbcButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			try
			{
				openFileDialog.Title = LocalizedStrings.DBCTitle;
				openFileDialog.Filter = LocalizedStrings.DBCFilter;
				openFileDialog.CheckFileExists = true;
				bool flag;
				if (this.dbcDirectory != null)
				{
					flag = Directory.Exists(this.dbcDirectory);
				}
				else
				{
					flag = false;
				}
				if (flag)
				{
					openFileDialog.InitialDirectory = this.dbcDirectory;
				}
				else
				{
					openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					string safeFileName = openFileDialog.SafeFileName;
					string directoryName = Path.GetDirectoryName(openFileDialog.FileName);
					int count1 = 0;
					int count2 = 0;
					int count3 = 0;
					DBCFile dbcFile = SaveLoadHelper.LoadDBCFile(openFileDialog.FileName, safeFileName, directoryName, this.functionBlock, this.Elements, out count1, out count2, out count3);
					// The name and directory are stored before the null check, so they hold the
					// chosen file even when loading returned null and a warning is shown.
					this.dbcFileName = safeFileName;
					this.dbcDirectory = directoryName;
					if (dbcFile != null)
					{
						this.FillDbcData(count1, count2, count3);
					}
					else
					{
						string text = Module.v<string>(1457529554U);
						CustomMessageBox.Show(WindowType.OK, HeaderImage.Warning, text, null, false, false);
					}
				}
			}
			finally
			{
				if (openFileDialog != null)
				{
					((IDisposable)openFileDialog).Dispose();
				}
			}
		}

		/// <summary>
		/// Cancel stays enabled unless the CAN dialog ended with OK and reported unsaved changes.
		/// For example, OK with changes disables Cancel, and a later dialog closed without OK
		/// enables it again. UpdateControls runs only when Cancel was disabled before the click.
		/// </summary>
		private void canConfigButton_Click(object sender, EventArgs e)
		{
			bool isOK;
			bool unsavedChanges;
			CANConfiguration canconfiguration = new CANConfiguration(this.canConfig);
			try
			{
				isOK = canconfiguration.ShowDialog(this) == DialogResult.OK;
				unsavedChanges = canconfiguration.UnsavedChanges;
			}
			finally
			{
				if (canconfiguration != null)
				{
					((IDisposable)canconfiguration).Dispose();
				}
			}
			bool flag = this.cancelButton.Enabled;
			this.cancelButton.Enabled = (!isOK || !unsavedChanges);
			if (!flag)
			{
				this.UpdateControls(null, null);
			}
		}

		/// <summary>
		/// When all three combos have a selection, the current choice is applied and saved first,
		/// so the message dialog works on a model that already holds it. The dialog's result and
		/// its unsaved-changes flag do not change what happens afterwards.
		/// </summary>
		private void messageConfigButton_Click(object sender, EventArgs e)
		{
			if (this.interfaceComboEditor.SelectedIndex != -1 && this.messageIdComboEditor.SelectedIndex != -1 && this.signalComboEditor.SelectedIndex != -1)
			{
				this.ApplySignal();
			}
			MSGConfiguration msgconfiguration = new MSGConfiguration(this.canConfig);
			bool unsavedChanges;
			try
			{
				msgconfiguration.ShowDialog();
				unsavedChanges = msgconfiguration.UnsavedChanges;
			}
			finally
			{
				if (msgconfiguration != null)
				{
					((IDisposable)msgconfiguration).Dispose();
				}
			}
			this.UpdateControls(null, null);
		}

		/// <summary>
		/// Has the event-handler signature so it can be wired to events; every caller in this class
		/// passes nulls. The signal combo only needs a message ID, but OK and message configuration
		/// need all three selections plus loaded DBC data.
		/// </summary>
		private void UpdateControls(object sender, EventArgs e)
		{
			if (this.messageIdComboEditor.SelectedIndex != -1)
			{
				this.signalComboEditor.Enabled = true;
			}
			else
			{
				this.signalComboEditor.Enabled = false;
			}
			if (this.dbcDataLoaded && this.interfaceComboEditor.SelectedIndex != -1 && this.messageIdComboEditor.SelectedIndex != -1 && this.signalComboEditor.SelectedIndex != -1)
			{
				this.messageConfigButton.Enabled = true;
				this.okButton.Enabled = true;
				return;
			}
			this.messageConfigButton.Enabled = false;
			this.okButton.Enabled = false;
		}

		/// <summary>
		/// okButton has no DialogResult of its own, so the form closes with OK only through this
		/// assignment after ApplySignal returns true.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			bool flag = this.ApplySignal();
			if (!flag)
			{
				MessageBox.Show(Module.z<string>(2498916598U));
				return;
			}
			base.DialogResult = DialogResult.OK;
		}

		private void interfaceComboEditor_ValueChanged(object sender, EventArgs e)
		{
			this.CheckSignalUsedTwice();
			this.UpdateControls(null, null);
		}

		/// <summary>
		/// Message IDs are shown as text and parsed back as hexadecimal, for example "1A0" gives
		/// 416. The signal list is rebuilt from the current DBC file's signals with that ID, so a
		/// new message always starts with an unselected signal.
		/// </summary>
		private void messageIdComboEditor_ValueChanged(object sender, EventArgs e)
		{
			if (this.messageIdComboEditor.SelectedItem == null)
			{
				return;
			}
			this.signalComboEditor.Enabled = true;
			uint num = uint.Parse(this.messageIdComboEditor.SelectedItem.ToString(), NumberStyles.AllowHexSpecifier);
			List<DBCFile.DBCSignal> list = this.dbcFiles[this.dbcFileName].Signals.FindAll((DBCFile.DBCSignal signal) => signal.Id == num);
			this.signalComboEditor.Items.Clear();
			DBCFile.DBCSignal[] array = list.ToArray();
			for (int i = 0; i < array.Length; i++)
			{
				DBCFile.DBCSignal dbcsignal = array[i];
				this.signalComboEditor.Items.Add(dbcsignal);
			}
			this.UpdateControls(null, null);
			this.CheckSignalUsedTwice();
		}

		private void signalComboEditor_ValueChanged(object sender, EventArgs e)
		{
			this.CheckSignalUsedTwice();
			this.UpdateControls(null, null);
		}

		/// <summary>
		/// Shows the warning label when an out signal with the same block ID, interface, message ID
		/// and DBC signal already exists in canConfig or in any client model. The client loop stops
		/// at the first hit. When the block has a client, clientConfigs is empty, so only canConfig
		/// is searched.
		/// </summary>
		private void CheckSignalUsedTwice()
		{
			if (this.interfaceComboEditor.SelectedItem == null || this.messageIdComboEditor.SelectedItem == null || this.signalComboEditor.SelectedItem == null)
			{
				this.signalTwiceLabel.Visible = false;
				return;
			}
			// Interface items carry their number as a uint DataValue, set up through ValueMember
			// in FillInterfaces.
			uint num = (uint)this.interfaceComboEditor.SelectedItem.DataValue;
			uint num2 = uint.Parse(this.messageIdComboEditor.SelectedItem.ToString(), NumberStyles.AllowHexSpecifier);
			DBCFile.DBCSignal dbcsignal = (DBCFile.DBCSignal)this.signalComboEditor.SelectedItem.DataValue;
			if (dbcsignal == null)
			{
				this.signalTwiceLabel.Visible = false;
				return;
			}
			bool flag = this.canConfig.CheckOutSignalExisting(this.functionBlock.IDSimple, num, num2, dbcsignal);
			if (!flag)
			{
				foreach (CANConfigModel canconfigModel in this.clientConfigs)
				{
					if (flag)
					{
						break;
					}
					flag = canconfigModel.CheckOutSignalExisting(this.functionBlock.IDSimple, num, num2, dbcsignal);
				}
			}
			if (!flag)
			{
				this.signalTwiceLabel.Visible = false;
			}
			else
			{
				this.signalTwiceLabel.Visible = true;
			}
		}

		/// <summary>
		/// Checks each client in turn and returns false at the first failure after showing a
		/// warning. Failures are: CAN-out blocks with no CAN entries, a block with no matching
		/// signal, duplicate signals within a message, or indexes that needed renumbering. Clients
		/// with no model are skipped.
		/// </summary>
		public bool ValidateConfig(SelraTorElements input)
		{
			List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> list = null;
			SaveLoadHelper.LoadLegacyData(input);
			CANConfigModel.CreateAllNotExistingModels(input, true);
			CANConfigModel.ConsolidateModels(input, out list);
			GUIHelper.ShowConflictedMesssageBoxesMessages(list);
			foreach (SelraTorClient selraTorClient in input.ElementClients)
			{
				CANConfigModel canconfigModel = CANConfigModel.Load(selraTorClient);
				if (canconfigModel == null)
				{
					continue;
				}
				string text = Module.s<string>(1952773743U) + selraTorClient.Name + Module.v<string>(2622246510U);
				List<SelraTorFunctionBlock> listOfCANOutBlocks = SaveLoadHelper.GetListOfCANOutBlocks(selraTorClient);
				// A client with CAN-out blocks but an empty Can list has nothing the blocks'
				// signals could be sent on.
				if (listOfCANOutBlocks.Count != 0 && canconfigModel.Can.Count == 0)
				{
					CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, text, null, false, false);
					return false;
				}
				List<Tuple<CANSignal, uint, uint>> list2 = canconfigModel.GetSignalsWithFbs().ToList();
				List<KeyValuePair<SelraTorFunctionBlock, CANSignal>> list3 = SaveLoadHelper.GetSignalsForFunctionBlocks(list2, listOfCANOutBlocks).ToList<KeyValuePair<SelraTorFunctionBlock, CANSignal>>();
				foreach (KeyValuePair<SelraTorFunctionBlock, CANSignal> keyValuePair in list3)
				{
					if (keyValuePair.Value == null)
					{
						string text2 = Module.s<string>(1289579111U) + selraTorClient.Name + Module.v<string>(1231887700U) + keyValuePair.Key.Name;
						CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, text2, null, false, false);
						return false;
					}
				}
				// Unused signals are removed only after every block has been checked for a signal.
				canconfigModel.RemoveUnusedSignals(selraTorClient);
				bool flag2 = false;
				string text3 = Module.s<string>(1671176709U);
				foreach (CANMb_Out canmb_Out in canconfigModel.CanOut)
				{
					// Signals are grouped by name and only the first of each group is checked, so
					// two out signals both named "Speed" in one message are tested once.
					IEnumerable<CANSignal_Out> signals = canmb_Out.CanSignals.GroupBy((CANSignal_Out signal) => ((CANSignal)signal).Name).Select((IGrouping<string, CANSignal_Out> group) => group.First<CANSignal_Out>());
					foreach (CANSignal_Out canSignal_Out in signals)
					{
						if (canSignal_Out.GetType() == typeof(CANSignal_Out_MUX))
						{
							CANSignal_Out_MUX canSignal_Out_MUX = (CANSignal_Out_MUX)canSignal_Out;
							IEnumerable<CANSignal_Out_MSIG> multiplexedSignals = canSignal_Out_MUX.MultiplexedSignals.GroupBy((CANSignal_Out_MSIG signal) => ((CANSignal)signal).Name).Select((IGrouping<string, CANSignal_Out_MSIG> group) => group.First<CANSignal_Out_MSIG>());
							foreach (CANSignal_Out_MSIG canSignal_Out_MSIG in multiplexedSignals)
							{
								List<int> list5 = new List<int>();
								// On a hit, the out list holds the IDs of the blocks involved, and
								// their names are appended to the warning sorted and joined. The
								// break leaves only the multiplexed-signal loop, so the message's
								// other signals are still checked.
								if (CANConfigModel.CheckSignalExisting(canSignal_Out_MSIG, canSignal_Out_MUX.ChildSignals, out list5))
								{
									text3 = text3 + Module.v<string>(3070820515U) + ((CANSignal)canSignal_Out_MSIG).Name + Module.u<string>(3522669438U) + selraTorClient.Name + Module.u<string>(243179104U);
									List<string> list6 = new List<string>();
									foreach (SelraTorFunctionBlock selraTorFunctionBlock in listOfCANOutBlocks)
									{
										if (list5.Contains(selraTorFunctionBlock.IDSimple))
										{
											list6.Add(Module.w<string>(1571922691U) + selraTorFunctionBlock.Name);
										}
									}
									text3 += GUIHelper.SortAndJoinList(list6);
									flag2 = true;
									break;
								}
							}
						}
						else
						{
							List<int> list7 = new List<int>();
							// This break ends the scan of this message's signals, so at most one
							// plain duplicate is reported per message. Scanning then moves on to
							// the next message and keeps adding text.
							if (CANConfigModel.CheckSignalExisting(canSignal_Out, canmb_Out.ChildSignals, out list7))
							{
								text3 = text3 + Module.s<string>(4229168365U) + ((CANSignal)canSignal_Out).Name + Module.v<string>(3540358066U) + selraTorClient.Name + Module.u<string>(243179104U);
								List<string> list8 = new List<string>();
								foreach (SelraTorFunctionBlock selraTorFunctionBlock2 in listOfCANOutBlocks)
								{
									if (list7.Contains(selraTorFunctionBlock2.IDSimple))
									{
										list8.Add(Module.w<string>(1571922691U) + selraTorFunctionBlock2.Name);
									}
								}
								text3 += GUIHelper.SortAndJoinList(list8);
								flag2 = true;
								break;
							}
						}
					}
				}
				if (flag2)
				{
					text3 += Module.s<string>(953993158U);
					CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, text3, null, false, false);
					return false;
				}
				// If renumbering changed any index, the renumbered model is saved and validation
				// still fails with a warning.
				List<Tuple<CANSignal, uint, uint>> list4 = null;
				canconfigModel.RenumberCANOutIndex(out list4);
				if (list4.Count > 0)
				{
					text = Module.s<string>(1952773743U) + selraTorClient.Name + Module.w<string>(3926388031U);
					canconfigModel.Save(selraTorClient);
					CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, text, null, false, false);
					return false;
				}
			}
			// The result is true only when an element-level model exists. DBC cleanup runs either
			// way.
			bool flag = false;
			CANConfigModel canconfigModel2 = CANConfigModel.Load(input);
			if (canconfigModel2 != null)
			{
				flag = true;
				canconfigModel2.RemoveUnusedSignals(input);
			}
			SaveLoadHelper.CleanupDBCData(input);
			return flag;
		}

		/// <summary>
		/// Only the first ECU's first CAN_IO entry is used. When its first interface has an empty
		/// name, the value member is also used for display. The previously selected interface
		/// number is kept (-1 when none) and selected again after rebinding.
		/// </summary>
		private void FillInterfaces()
		{
			if (this.deviceDescription.ECU.Length == 0)
			{
				this.interfaceComboEditor.Items.Clear();
				return;
			}
			int num;
			if (this.interfaceComboEditor.SelectedItem != null)
			{
				num = (int)(uint)this.interfaceComboEditor.SelectedItem.DataValue;
			}
			else
			{
				num = -1;
			}
			if (!string.IsNullOrEmpty(this.deviceDescription.ECU[0].CAN_IO[0].CANInterface[0].Name))
			{
				this.interfaceComboEditor.DataSource = this.deviceDescription.ECU[0].CAN_IO[0].CANInterface;
				this.interfaceComboEditor.ValueMember = Module.v<string>(3715124426U);
				this.interfaceComboEditor.DisplayMember = Module.s<string>(175000150U);
			}
			else
			{
				this.interfaceComboEditor.DataSource = this.deviceDescription.ECU[0].CAN_IO[0].CANInterface;
				this.interfaceComboEditor.ValueMember = Module.v<string>(3715124426U);
				this.interfaceComboEditor.DisplayMember = Module.v<string>(3715124426U);
			}
			this.canConfigButton.Enabled = true;
			this.dbcGroupBox.Enabled = true;
			this.SelectInterface(num);
		}

		private void FillDbcData()
		{
			this.FillDbcData(0, 0, 0);
		}

		/// <summary>
		/// Returns without touching any control when no DBC file is chosen, the file is not in
		/// dbcFiles, or it has no signals. Message IDs are de-duplicated with a linear Contains and
		/// sorted ascending before display.
		/// </summary>
		private void FillDbcData(int count1, int count2, int count3)
		{
			if (this.dbcFileName == null || !this.dbcFiles.Keys.Contains(this.dbcFileName) || this.dbcFiles[this.dbcFileName].Signals.Count == 0)
			{
				return;
			}
			this.messageIdComboEditor.Items.Clear();
			this.signalComboEditor.Items.Clear();
			List<uint> list = new List<uint>();
			foreach (DBCFile.DBCSignal dbcsignal in this.dbcFiles[this.dbcFileName].Signals)
			{
				bool flag = !list.Contains(dbcsignal.Id);
				if (flag)
				{
					list.Add(dbcsignal.Id);
				}
			}
			list.Sort();
			foreach (uint num in list)
			{
				this.messageIdComboEditor.Items.Add(num.ToString(Module.u<string>(2168717202U)));
			}
			// Only count1 decides whether the info label is filled. Counts (3, 10, 2) format all
			// three numbers, while (0, 5, 5) and the no-argument overload clear the label.
			bool flag2 = count1 != 0;
			if (flag2)
			{
				this.dbcInfoLabel.Text = string.Format(Module.v<string>(359232232U), count1, count2, count3);
			}
			else
			{
				this.dbcInfoLabel.Text = string.Empty;
			}
			this.dbcFileLabel.Text = this.dbcFileName + Module.s<string>(2736980443U);
			// The signal group is enabled only when an existing assignment was found; otherwise a
			// warning is shown and the group keeps its current state.
			if (this.SelectExistingSignal())
			{
				this.signalGroupBox.Enabled = true;
				return;
			}
			CustomMessageBox.Show(WindowType.CloseWindow, HeaderImage.Warning, Module.s<string>(3590973874U) + Environment.NewLine + Module.v<string>(1556570839U), null, false, false);
		}

		/// <summary>
		/// Scans CanOut messages in order for the first out signal whose FBIDSimple matches the
		/// block, looking inside multiplexed signals for MUX entries. It then selects that
		/// message's interface, message ID and signal name. It returns false when the block has no
		/// signal yet.
		/// </summary>
		private bool SelectExistingSignal()
		{
			List<CANMb_Out> canOut = this.canConfig.CanOut;
			CANSignal_Out canSignal_Out = null;
			CANMb_Out canMb_Out = null;
			foreach (CANMb_Out canMb_Out2 in canOut)
			{
				foreach (CANSignal_Out canSignal_Out2 in canMb_Out2.CanSignals)
				{
					bool flag = canSignal_Out2.GetType() == typeof(CANSignal_Out_MUX);
					if (flag)
					{
						// For a MUX entry the result may be null, and the scan continues, because
						// the loop breaks only on a non-null match.
						canSignal_Out = ((CANSignal_Out_MUX)canSignal_Out2).MultiplexedSignals.Where((CANSignal_Out_MSIG signal) => ((CANSignal)signal).FBIDSimple == this.functionBlock.IDSimple).FirstOrDefault<CANSignal_Out_MSIG>();
					}
					else if (((CANSignal)canSignal_Out2).FBIDSimple == this.functionBlock.IDSimple)
					{
						canSignal_Out = canSignal_Out2;
					}
					if (canSignal_Out != null)
					{
						canMb_Out = canMb_Out2;
						break;
					}
				}
				if (canMb_Out != null)
				{
					break;
				}
			}
			bool result = false;
			if (canSignal_Out != null && canMb_Out != null)
			{
				this.SelectInterface((int)canMb_Out.intf);
				// Setting SelectedIndex raises the message combo's ValueChanged handler, which
				// refills the signal list before the name lookup below.
				int index = this.messageIdComboEditor.FindStringExact(canMb_Out.canId.ToString(Module.z<string>(2093504081U)));
				if (index >= 0)
				{
					this.messageIdComboEditor.SelectedIndex = index;
					this.UpdateControls(null, null);
				}
				index = this.signalComboEditor.FindStringExact(((CANSignal)canSignal_Out).Name);
				if (index >= 0)
				{
					this.signalComboEditor.SelectedIndex = index;
				}
				// Records the preselected index, or -1 when the name was not found, so ApplySignal
				// can tell whether the user picked a different signal.
				this.selectedSignalIndex = index;
				result = true;
			}
			this.CheckSignalUsedTwice();
			return result;
		}

		/// <summary>
		/// Assumes the signal and interface combos have selections; both callers check this first.
		/// Every path that completes returns true. Saving happens here, so
		/// messageConfigButton_Click also writes the model before opening its dialog.
		/// </summary>
		private bool ApplySignal()
		{
			DBCFile.DBCSignal dbcsignal = (DBCFile.DBCSignal)this.signalComboEditor.SelectedItem.DataValue;
			uint num = (uint)this.interfaceComboEditor.SelectedItem.DataValue;
			string signalName = this.signalComboEditor.Text;
			string blockName = signalName ?? "";
			if (!string.Equals(this.functionBlock.Name, blockName))
			{
				// Renaming happens only when the block name differs from the signal text, and
				// either a different signal was picked or the name no longer starts with the
				// signal text. A block named "Speed_2" with "Speed" still preselected keeps its
				// name, while picking "Torque" renames it to a unique name made from "Torque".
				if (this.selectedSignalIndex != this.signalComboEditor.SelectedIndex || !this.functionBlock.Name.StartsWith(signalName))
				{
					this.Elements.RenameDesignBlock(this.functionBlock, this.Elements.CreateDesignBlockName(blockName));
				}
			}
			SelraTorConnector connector = this.functionBlock.GetConnectorInputByName(SelraTorFunctionBlockCatalogueWizard.valueName);
			int integerPlaces = 0;
			int decimalPlaces = 0;
			// Integer places are the position of the marker in Max's invariant text, or the whole
			// text length when the marker is absent. Decimal places are counted after the marker
			// in Factor. When Max is not positive, localized defaults are used.
			if (dbcsignal.Max > 0.0)
			{
				int pointIndex;
				if ((pointIndex = dbcsignal.Max.ToString(CultureInfo.InvariantCulture).IndexOf(Module.u<string>(2124312750U))) != -1)
				{
					integerPlaces = pointIndex;
				}
				else
				{
					integerPlaces = dbcsignal.Max.ToString(CultureInfo.InvariantCulture).Length;
				}
				if (dbcsignal.Factor.ToString(CultureInfo.InvariantCulture).IndexOf(Module.u<string>(2124312750U)) != -1)
				{
					decimalPlaces = dbcsignal.Factor.ToString().Substring(dbcsignal.Factor.ToString(CultureInfo.InvariantCulture).IndexOf(Module.z<string>(595205909U))).Length - 1;
				}
			}
			else
			{
				integerPlaces = Convert.ToInt16(LocalizedStrings.IntegerPlacesDefault);
				decimalPlaces = Convert.ToInt16(LocalizedStrings.DecimalPlacesDefault);
			}
			// Float connectors get total width and decimal places, Integer connectors get the
			// integer width, and connectors of any other data type keep their format.
			if (connector.Catalogue.DataType == SelraTorDataType.Float)
			{
				connector.Format = string.Format(Module.v<string>(548366400U), integerPlaces + decimalPlaces, decimalPlaces);
			}
			else if (connector.Catalogue.DataType == SelraTorDataType.Integer)
			{
				connector.Format = string.Format(Module.v<string>(3886004751U), integerPlaces);
			}
			// The unit and description parts are each added only when non-empty, so a signal with
			// neither gives an empty description.
			connector.Description = ((dbcsignal.Unit != null && dbcsignal.Unit.Length > 0) ? (Module.z<string>(2517786029U) + dbcsignal.Unit) : "") + ((dbcsignal.Description != null && dbcsignal.Description.Length > 0) ? (Module.z<string>(2870560308U) + dbcsignal.Description) : "");
			this.canConfig.AddOutSignal(dbcsignal, this.functionBlock, num);
			this.DataChanged = true;
			List<Tuple<CANSignal, uint, uint>> renumbered = null;
			// Renumbering runs after the signal is added, so the saved model has consistent output
			// indexes.
			this.canConfig.RenumberCANOutIndex(out renumbered);
			if (this.functionBlock.Client != null)
			{
				this.canConfig.Save(this.functionBlock.Client);
			}
			else
			{
				this.canConfig.Save(this.Elements);
			}
			return true;
		}

		/// <summary>
		/// Selects the first item whose Num equals the given number. With no match the current
		/// selection is left unchanged.
		/// </summary>
		private void SelectInterface(int interfaceNum)
		{
			int num = -1;
			int num2 = 0;
			while (num2 < this.interfaceComboEditor.Items.Count && num == -1)
			{
				if ((long)((DeviceDescriptionECUCAN_IOCANInterface)this.interfaceComboEditor.Items[num2].ListObject).Num == interfaceNum)
				{
					num = num2;
					this.interfaceComboEditor.SelectedIndex = num;
					this.UpdateControls(null, null);
				}
				num2++;
			}
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			bool flag;
			if (disposing)
			{
				IContainer container = this.components;
				flag = (container != null);
			}
			else
			{
				flag = false;
			}
			bool flag2 = flag;
			if (flag2)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout from resources and wires the combo, button and Load handlers.
		/// cancelButton closes the form with Cancel through its DialogResult, while OK goes through
		/// okButton_Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(SelraTorFunctionBlockCatalogueWizard));
			Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.mainPanel = new Panel();
			this.messageConfigButton = new UltraButton();
			this.canConfigButton = new UltraButton();
			this.cancelButton = new UltraButton();
			this.okButton = new UltraButton();
			this.dbcFileLabel = new UltraLabel();
			this.functionBlockGroupBox = new UltraGroupBox();
			this.descriptionLabel = new UltraLabel();
			this.formManager = new UltraFormManager(this.components);
			this.dbcGroupBox = new UltraGroupBox();
			this.dbcInfoLabel = new UltraLabel();
			this.loadDbcButton = new UltraButton();
			this.signalGroupBox = new UltraGroupBox();
			this.signalComboEditor = new UltraComboEditor();
			this.messageIdComboEditor = new UltraComboEditor();
			this.interfaceComboEditor = new UltraComboEditor();
			this.captionLabel1 = new UltraLabel();
			this.captionLabel2 = new UltraLabel();
			this.captionLabel3 = new UltraLabel();
			this.signalTwiceLabel = new UltraLabel();
			this.dockAreaLeft = new UltraFormDockArea();
			this.dockAreaRight = new UltraFormDockArea();
			this.dockAreaTop = new UltraFormDockArea();
			this.dockAreaBottom = new UltraFormDockArea();
			this.mainPanel.SuspendLayout();
			((ISupportInitialize)this.signalGroupBox).BeginInit();
			this.signalGroupBox.SuspendLayout();
			((ISupportInitialize)this.functionBlockGroupBox).BeginInit();
			this.functionBlockGroupBox.SuspendLayout();
			((ISupportInitialize)this.dbcGroupBox).BeginInit();
			this.dbcGroupBox.SuspendLayout();
			((ISupportInitialize)this.signalComboEditor).BeginInit();
			((ISupportInitialize)this.messageIdComboEditor).BeginInit();
			((ISupportInitialize)this.interfaceComboEditor).BeginInit();
			((ISupportInitialize)this.formManager).BeginInit();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.mainPanel, Module.z<string>(3867207197U));
			this.mainPanel.Controls.Add(this.messageConfigButton);
			this.mainPanel.Controls.Add(this.canConfigButton);
			this.mainPanel.Controls.Add(this.cancelButton);
			this.mainPanel.Controls.Add(this.okButton);
			this.mainPanel.Controls.Add(this.dbcGroupBox);
			this.mainPanel.Controls.Add(this.functionBlockGroupBox);
			this.mainPanel.Controls.Add(this.signalGroupBox);
			this.mainPanel.Cursor = Cursors.Default;
			this.mainPanel.Name = Module.s<string>(2561979456U);
			componentResourceManager.ApplyResources(this.messageConfigButton, Module.s<string>(2371180657U));
			this.messageConfigButton.Name = Module.w<string>(1414876790U);
			this.messageConfigButton.Click += this.messageConfigButton_Click;
			componentResourceManager.ApplyResources(this.canConfigButton, Module.z<string>(1142045742U));
			this.canConfigButton.Name = Module.s<string>(3913368861U);
			this.canConfigButton.Click += this.canConfigButton_Click;
			componentResourceManager.ApplyResources(this.cancelButton, Module.z<string>(1494026010U));
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Name = Module.v<string>(1410540095U);
			componentResourceManager.ApplyResources(this.okButton, Module.v<string>(1046639567U));
			this.okButton.Name = Module.w<string>(3869702982U);
			this.okButton.Click += this.okButton_Click;
			componentResourceManager.ApplyResources(this.functionBlockGroupBox, Module.u<string>(454061896U));
			this.functionBlockGroupBox.Controls.Add(this.descriptionLabel);
			this.functionBlockGroupBox.Name = Module.w<string>(2913684425U);
			componentResourceManager.ApplyResources(this.descriptionLabel, Module.u<string>(2354612901U));
			appearance3.TextTrimming = TextTrimming.EllipsisWord;
			this.descriptionLabel.Appearance = appearance3;
			this.descriptionLabel.Name = Module.w<string>(2057537450U);
			componentResourceManager.ApplyResources(this.dbcGroupBox, Module.v<string>(410107726U));
			this.dbcGroupBox.Controls.Add(this.dbcInfoLabel);
			this.dbcGroupBox.Controls.Add(this.dbcFileLabel);
			this.dbcGroupBox.Controls.Add(this.loadDbcButton);
			this.dbcGroupBox.Name = Module.w<string>(2242558923U);
			componentResourceManager.ApplyResources(this.dbcInfoLabel, Module.u<string>(2049402611U));
			this.dbcInfoLabel.Name = Module.s<string>(3084375571U);
			componentResourceManager.ApplyResources(this.dbcFileLabel, Module.w<string>(2927427576U));
			appearance2.TextTrimming = TextTrimming.EllipsisWord;
			this.dbcFileLabel.Appearance = appearance2;
			this.dbcFileLabel.Name = Module.u<string>(2282462059U);
			componentResourceManager.ApplyResources(this.loadDbcButton, Module.v<string>(1505695345U));
			this.loadDbcButton.Name = Module.z<string>(2747208412U);
			this.loadDbcButton.Click += this.loadDbcButton_Click;
			componentResourceManager.ApplyResources(this.signalGroupBox, Module.u<string>(456821193U));
			this.signalGroupBox.Controls.Add(this.signalComboEditor);
			this.signalGroupBox.Controls.Add(this.messageIdComboEditor);
			this.signalGroupBox.Controls.Add(this.interfaceComboEditor);
			this.signalGroupBox.Controls.Add(this.captionLabel1);
			this.signalGroupBox.Controls.Add(this.captionLabel2);
			this.signalGroupBox.Controls.Add(this.captionLabel3);
			this.signalGroupBox.Controls.Add(this.signalTwiceLabel);
			this.signalGroupBox.Name = Module.w<string>(2085513022U);
			componentResourceManager.ApplyResources(this.signalComboEditor, Module.w<string>(3897678554U));
			this.signalComboEditor.DropDownStyle = DropDownStyle.DropDown;
			this.signalComboEditor.Name = Module.w<string>(3897678554U);
			this.signalComboEditor.ValueChanged += this.signalComboEditor_ValueChanged;
			componentResourceManager.ApplyResources(this.messageIdComboEditor, Module.z<string>(1785918352U));
			this.messageIdComboEditor.DropDownStyle = DropDownStyle.DropDown;
			this.messageIdComboEditor.Name = Module.w<string>(244882648U);
			this.messageIdComboEditor.ValueChanged += this.messageIdComboEditor_ValueChanged;
			componentResourceManager.ApplyResources(this.interfaceComboEditor, Module.s<string>(356596620U));
			this.interfaceComboEditor.DropDownStyle = DropDownStyle.DropDown;
			this.interfaceComboEditor.Name = Module.w<string>(3583831387U);
			this.interfaceComboEditor.ValueChanged += this.interfaceComboEditor_ValueChanged;
			componentResourceManager.ApplyResources(this.captionLabel1, Module.u<string>(931269120U));
			this.captionLabel1.Name = Module.u<string>(931269120U);
			componentResourceManager.ApplyResources(this.captionLabel2, Module.s<string>(1886975649U));
			this.captionLabel2.Name = Module.z<string>(2234137386U);
			componentResourceManager.ApplyResources(this.captionLabel3, Module.v<string>(2487873871U));
			this.captionLabel3.Name = Module.u<string>(1943986785U);
			componentResourceManager.ApplyResources(this.signalTwiceLabel, Module.w<string>(3483959805U));
			appearance.Image = LocalizedStrings.img_sign_information_16x16;
			appearance.TextTrimming = TextTrimming.EllipsisWord;
			this.signalTwiceLabel.Appearance = appearance;
			this.signalTwiceLabel.Name = Module.v<string>(97082692U);
			this.formManager.Form = this;
			componentResourceManager.ApplyResources(this.dockAreaLeft, Module.w<string>(444625812U));
			this.dockAreaLeft.AccessibleRole = AccessibleRole.Grouping;
			this.dockAreaLeft.BackColor = Color.FromArgb(191, 219, 255);
			this.dockAreaLeft.DockedPosition = DockedPosition.Left;
			this.dockAreaLeft.FormManager = this.formManager;
			this.dockAreaLeft.ForeColor = SystemColors.ControlText;
			this.dockAreaLeft.InitialResizeAreaExtent = 8;
			this.dockAreaLeft.Name = Module.s<string>(215798103U);
			componentResourceManager.ApplyResources(this.dockAreaRight, Module.u<string>(1266985097U));
			this.dockAreaRight.AccessibleRole = AccessibleRole.Grouping;
			this.dockAreaRight.BackColor = Color.FromArgb(191, 219, 255);
			this.dockAreaRight.DockedPosition = DockedPosition.Right;
			this.dockAreaRight.FormManager = this.formManager;
			this.dockAreaRight.ForeColor = SystemColors.ControlText;
			this.dockAreaRight.InitialResizeAreaExtent = 8;
			this.dockAreaRight.Name = Module.z<string>(1979983906U);
			componentResourceManager.ApplyResources(this.dockAreaTop, Module.s<string>(2909374584U));
			this.dockAreaTop.AccessibleRole = AccessibleRole.Grouping;
			this.dockAreaTop.BackColor = Color.FromArgb(191, 219, 255);
			this.dockAreaTop.DockedPosition = DockedPosition.Top;
			this.dockAreaTop.FormManager = this.formManager;
			this.dockAreaTop.ForeColor = SystemColors.ControlText;
			this.dockAreaTop.Name = Module.u<string>(2834579422U);
			componentResourceManager.ApplyResources(this.dockAreaBottom, Module.v<string>(1989600704U));
			this.dockAreaBottom.AccessibleRole = AccessibleRole.Grouping;
			this.dockAreaBottom.BackColor = Color.FromArgb(191, 219, 255);
			this.dockAreaBottom.DockedPosition = DockedPosition.Bottom;
			this.dockAreaBottom.FormManager = this.formManager;
			this.dockAreaBottom.ForeColor = SystemColors.ControlText;
			this.dockAreaBottom.InitialResizeAreaExtent = 8;
			this.dockAreaBottom.Name = Module.w<string>(587194657U);
			componentResourceManager.ApplyResources(this, Module.v<string>(3536472031U));
			this.AcceptButton = this.okButton;
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			base.Controls.Add(this.mainPanel);
			base.Controls.Add(this.dockAreaLeft);
			base.Controls.Add(this.dockAreaRight);
			base.Controls.Add(this.dockAreaTop);
			base.Controls.Add(this.dockAreaBottom);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = Module.u<string>(515073270U);
			this.ShowIcon = false;
			base.Load += this.Wizard_Load;
			this.mainPanel.ResumeLayout(false);
			((ISupportInitialize)this.signalGroupBox).EndInit();
			this.signalGroupBox.ResumeLayout(false);
			this.signalGroupBox.PerformLayout();
			((ISupportInitialize)this.functionBlockGroupBox).EndInit();
			this.functionBlockGroupBox.ResumeLayout(false);
			((ISupportInitialize)this.dbcGroupBox).EndInit();
			this.dbcGroupBox.ResumeLayout(false);
			((ISupportInitialize)this.signalComboEditor).EndInit();
			((ISupportInitialize)this.messageIdComboEditor).EndInit();
			((ISupportInitialize)this.interfaceComboEditor).EndInit();
			((ISupportInitialize)this.formManager).EndInit();
			this.ResumeLayout(false);
		}

		private static string fbName;

		private static string valueName;

		/// <summary>
		/// The single block this dialog edits, taken from SelectedFunctionBlocks in Wizard_Load.
		/// </summary>
		private SelraTorFunctionBlock functionBlock;

		/// <summary>
		/// The model that ApplySignal edits and saves, belonging either to the block's client or to
		/// the element set.
		/// </summary>
		private CANConfigModel canConfig;

		/// <summary>
		/// Used only for duplicate checks; it stays empty when the block has a client.
		/// </summary>
		private List<CANConfigModel> clientConfigs;

		private DeviceDescription deviceDescription;

		/// <summary>
		/// Key into dbcFiles. Also set by loadDbcButton_Click even when loading fails.
		/// </summary>
		private string dbcFileName;

		private string dbcDirectory;

		private Dictionary<string, DBCFile> dbcFiles;

		/// <summary>
		/// Stays 0 when SelectExistingSignal finds no assignment.
		/// </summary>
		private int selectedSignalIndex;

		/// <summary>
		/// Gates OK and message configuration in UpdateControls until Wizard_Load has finished
		/// filling the DBC data.
		/// </summary>
		private bool dbcDataLoaded = false;

		private IContainer components = null;

		private Panel mainPanel;

		private UltraLabel dbcFileLabel;

		private UltraLabel signalTwiceLabel;

		private UltraFormManager formManager;

		private UltraFormDockArea dockAreaLeft;

		private UltraFormDockArea dockAreaRight;

		private UltraFormDockArea dockAreaTop;

		private UltraFormDockArea dockAreaBottom;

		private UltraLabel descriptionLabel;

		private UltraGroupBox functionBlockGroupBox;

		private UltraGroupBox dbcGroupBox;

		private UltraButton loadDbcButton;

		private UltraGroupBox signalGroupBox;

		private UltraComboEditor signalComboEditor;

		private UltraComboEditor messageIdComboEditor;

		private UltraComboEditor interfaceComboEditor;

		private UltraLabel captionLabel1;

		private UltraLabel captionLabel2;

		private UltraLabel captionLabel3;

		private UltraButton okButton;

		private UltraButton cancelButton;

		private UltraButton messageConfigButton;

		private UltraButton canConfigButton;

		private UltraLabel dbcInfoLabel;
	}
}
