/*
 * Static helpers for a PBX configuration editor. They classify clients and function blocks as
 * PBX90 or PBX190, report CAN message-box move conflicts, and validate channel assignments before
 * a configuration is saved. The validation methods find catalogues by name and namespace prefix
 * and fetch their blocks through GetFunctionBlocksByCatalogues. For each block they read its
 * settings table and look for a row whose Name matches the channel name case-insensitively. The
 * Check methods stop at the first failing stage, show an error box and return false, and return
 * true otherwise. Smaller helpers pick a free channel, test one block for a shared channel, and
 * fill a combo box with used-channel markers.
 */
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace NORREFEN.SelraTor.Data.PBXCommon.Helpers
{
    public static class GUIHelper
    {

        /// <summary>
        /// The three names are compared with StartsWith against client names or catalogue
        /// namespaces. PBX_Name serves only as a dictionary key in CheckIoFnConfig.
        /// </summary>
        public const string PBX90_Name = "PBX90";
        public const string PBX190_Name = "PBX190";
        public const string PBX_Name = "PBX";

        /// <summary>
        /// Core and Review1 are never produced by the getPBXType overloads below, which only yield
        /// PBX90 or PBX190.
        /// </summary>
        public enum PBXType
        {
            PBX90=0,
            PBX190=1,
            Core=2,
            Review1=3
        }

        public static PBXType getPBXType(SelraTorClient client)
        {
            // Any name not starting with "PBX90" falls through to PBX190. Names beginning with
            // "PBX190" do not match "PBX90", because they differ at the fourth character.
            if (client.Name.StartsWith(PBX90_Name))
                return PBXType.PBX90;
            return PBXType.PBX190;
        }

        public static PBXType getPBXType(SelraTorFunctionBlock block)
        {
            // Same rule as the client overload, applied to the namespace-qualified catalogue name,
            // so a block's family does not depend on its client.
            if (block.Catalogue.ToStringWithNamespace().StartsWith(PBX90_Name))
                return PBXType.PBX90;
            return PBXType.PBX190;
        }

        /// <summary>
        /// Each entry pairs a target client (null means unassigned) with the message boxes moved to
        /// it and a conflict state per box. Boxes are regrouped by two specific states into two
        /// client-to-box lists. Each non-empty list produces one warning dialog, so zero, one or
        /// two dialogs appear, and boxes in any other state are not reported.
        /// </summary>
        public static void ShowConflictedMesssageBoxesMessages(List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> conflictedMessageBoxes)
        {
            // The first list collects boxes whose CAN interface is missing on the target client;
            // the second collects boxes whose send rate differs from the target box.
            List<KeyValuePair<SelraTorClient, List<CANMb>>> newClientConflictsQuery = new List<KeyValuePair<SelraTorClient, List<CANMb>>>();
            List<KeyValuePair<SelraTorClient, List<CANMb>>> sendRateConflictsQuery = new List<KeyValuePair<SelraTorClient, List<CANMb>>>();

            List<CANMb> msgBoxes;
            foreach (KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>> clientResult in conflictedMessageBoxes)
            {
                // A client with an empty conflict list contributes to neither dialog.
                if (clientResult.Value.Count == 0)
                    continue;

                msgBoxes = clientResult.Value.Where(x => x.Value == MoveConflictState.MessageBoxInterfaceNotExisting).Select(x => x.Key).ToList();
                if (msgBoxes.Count > 0)
                {
                    // The stored list is separate from msgBoxes, so reassigning msgBoxes for the
                    // send-rate query below leaves this entry unchanged.
                    newClientConflictsQuery.Add(new KeyValuePair<SelraTorClient, List<CANMb>>(clientResult.Key, msgBoxes.ToList()));
                }

                msgBoxes = clientResult.Value.Where(x => x.Value == MoveConflictState.MessageBoxOutSendRateDiffers).Select(x => x.Key).ToList();
                if (msgBoxes.Count > 0)
                {
                    sendRateConflictsQuery.Add(new KeyValuePair<SelraTorClient, List<CANMb>>(clientResult.Key, msgBoxes.ToList()));
                }
            }

            if (newClientConflictsQuery.Count > 0)
            {
                string mainLabelStr = "The Client of some FunctionBlocks has changed. While moving the CAN-MessageBoxes to the new Client " +
                        "the configured CAN-Interface was not existing in the target Client. Please review the CAN-MessageBox <-> CAN-Interface assignment for " +
                        "following CAN-MessageBoxes:" + Environment.NewLine + Environment.NewLine;
                string subLabelStr = string.Empty;

                foreach (KeyValuePair<SelraTorClient, List<CANMb>> kvp in newClientConflictsQuery)
                {
                    // A null client key is shown as "unassigned" instead of being dereferenced.
                    string newClientStr = kvp.Key == null ? "unassigned" : kvp.Key.Name;
                    subLabelStr += "- New Client: \"" + newClientStr + "\"" + Environment.NewLine;
                    foreach (CANMb mb in kvp.Value)
                    {
                        // CAN ids are printed as uppercase hexadecimal without a prefix; for
                        // example, 291 becomes "123".
                        subLabelStr += "  - CAN-Id: " + mb.canId.ToString("X") + Environment.NewLine;
                    }
                }
                // The main text explains the conflict and the sub label carries the per-client
                // list. The two trailing arguments are true here, unlike the error dialogs further
                // down, which pass false for both.
                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.WARNING,
                    mainLabelStr,
                    subLabelStr,
                    true,
                    true
                );
            }

            // Built exactly like the interface dialog above, but shown as a second, independent
            // warning.
            if (sendRateConflictsQuery.Count > 0)
            {
                string mainLabelStr = "The Client of some FunctionBlocks has changed. While moving the CAN-Signals to the new Client " +
                        "the configured send rate of the source CAN-MessageBox differs from the send rate of the target CAN-MessageBox. Please review " +
                        "the CAN-MessageBox send rate configuration for following CAN-MessageBoxes:" + Environment.NewLine + Environment.NewLine;
                string subLabelStr = string.Empty;

                foreach (KeyValuePair<SelraTorClient, List<CANMb>> kvp in sendRateConflictsQuery)
                {
                    string newClientStr = kvp.Key == null ? "unassigned" : kvp.Key.Name;
                    subLabelStr += "- New Client: \"" + newClientStr + "\"" + Environment.NewLine;
                    foreach (CANMb mb in kvp.Value)
                    {
                        subLabelStr += "  - CAN-Id: " + mb.canId.ToString("X") + Environment.NewLine;
                    }
                }
                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.WARNING,
                    mainLabelStr,
                    subLabelStr,
                    true,
                    true                    
                );
            }
        }

        /// <summary>
        /// Convenience overload for blocks whose stored channel values are already zero-based; it
        /// passes a channelOffset of 0.
        /// </summary>
        public static bool CheckIoConfig(SelraTorElements input, string fBName, string channelName, string[] channelValues_PBX90, string[] channelValues_PBX190)
            => CheckIoConfig(input, fBName, channelName, channelValues_PBX90, channelValues_PBX190, 0);

        /// <summary>
        /// Checks IO configuration and shows message box with warnings eventually.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><c>true</c> if all inputs are configured; otherwise, <c>false</c>.</returns>
        public static bool CheckIoConfig(SelraTorElements input, string fBName, string channelName, string[] channelValues_PBX90, string[] channelValues_PBX190, ushort channelOffset)
        {
            // Validates one catalogue name in three stages. First it finds the PBX90 and PBX190
            // catalogues. It fails if any client-assigned block has a channel value below
            // channelOffset, and then fails if two blocks on one client share a channel index. For
            // example, with an offset of 1, a stored Value of 0 becomes index -1 and counts as not
            // configured, while a Value of 3 becomes index 2 and maps to channelValues[2].
            SelraTorFunctionBlockCatalogue cataloguePBX90 = null;
            SelraTorFunctionBlockCatalogue cataloguePBX190 = null;

            cataloguePBX90 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(PBX90_Name));
            // An empty PBX190 value list leaves cataloguePBX190 null, so PBX190 blocks of this
            // name are never examined.
            if (channelValues_PBX190.Length > 0)
                cataloguePBX190 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith(PBX190_Name));


            // Check if there are any catalogues like InputBoolean/InputInteger/OutputBoolean/OutputInteger
            if (cataloguePBX90 == null && cataloguePBX190 == null)
            {
                // Neither catalogue exists in this configuration, so there is nothing to check and
                // the save may proceed.
                return true;
            }

            // Get all InputBooleans/InputIntegers (= Inputs of to the ECU)
            var blocksPBX90AndPBX190 = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cataloguePBX90 });
            // The first query used the PBX90 catalogue and this one uses the PBX190 catalogue.
            // Either array may hold a null entry when that catalogue was not found.
            var outputBlocksPBX90AndPBX190 = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cataloguePBX190 });

            // Maps "PBX90" or "PBX190" to that family's client-assigned blocks, so the duplicate
            // stage can pick the matching channelValues array by key.
            Dictionary<string, IEnumerable<SelraTorFunctionBlock>> CatalogueClientDict = new Dictionary<string, IEnumerable<SelraTorFunctionBlock>>();



            IEnumerable<SelraTorFunctionBlock> allBlocks = null;

            // The non-null results decide which families enter allBlocks and the dictionary; when
            // both are null there is nothing to check.
            if (blocksPBX90AndPBX190 != null && outputBlocksPBX90AndPBX190 != null)
            {
                allBlocks = blocksPBX90AndPBX190.Concat(outputBlocksPBX90AndPBX190);
                CatalogueClientDict.Add(PBX90_Name, blocksPBX90AndPBX190.Where(x => x.Client != null));
                CatalogueClientDict.Add(PBX190_Name, outputBlocksPBX90AndPBX190.Where(x => x.Client != null));
            }
            else if (blocksPBX90AndPBX190 != null)
            {
                allBlocks = blocksPBX90AndPBX190;
                CatalogueClientDict.Add(PBX90_Name, blocksPBX90AndPBX190.Where(x => x.Client != null));
            }
            else if (outputBlocksPBX90AndPBX190 != null)
            {
                allBlocks = outputBlocksPBX90AndPBX190;
                CatalogueClientDict.Add(PBX190_Name, outputBlocksPBX90AndPBX190.Where(x => x.Client != null));
            }else
            { 
                return true;
            }

            // Blocks without a client are excluded from every later stage. Where is deferred, so
            // this filter is re-evaluated by each foreach.
            allBlocks = allBlocks.Where(x => x.Client != null);


            // Counts every matching row, so a block with two rows named channelName could be
            // counted twice.
            uint notYetConfiguredCount = 0;
            string notYetConfiguredList = string.Empty;
            foreach (SelraTorFunctionBlock item in allBlocks)
            {
                // The settings table is disposed after each block. The Value cell must unbox as a
                // long before it is narrowed to int, and the Name cell must be a string.
                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                {
                    foreach (DataRow row in settings.Rows)
                    {
                        // A row is not configured when its value minus the offset is negative.
                        // Each such row appends a line "- name (PBX client)", with the client
                        // formatted through its ToString.
                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0 && ((int)((long)row["Value"])) - channelOffset < 0)
                        {
                            notYetConfiguredCount++;
                            notYetConfiguredList += string.Format("- {0} (PBX {1})\r\n", item.Name, item.Client);
                        }
                    }
                }
            }

            if (notYetConfiguredCount > 0)
            {
                // Singular and plural wording follows the count. A count of 3 reads "There are 3
                // not configured … FunctionBlocks", while a count of 1 reads "There is one …".
                string messageBoxText = "There " +
                    (notYetConfiguredCount == 1 ? "is one" : string.Format("are {0}", notYetConfiguredCount)) + " not configured " + fBName + " " + (notYetConfiguredCount == 1 ? "FunctionBlock" : "FunctionBlocks") + "." +
                    "\r\nPlease review " + (notYetConfiguredCount == 1 ? "the " + fBName + " FunctionBlock" : "the following " + fBName + " FunctionBlocks") + " that the PBX Suite Configuration can be saved." +
                    "\r\n\r\n" + (notYetConfiguredCount == 1 ? "Block" : "Blocks") + " not configured:" +
                    "\r\n" + notYetConfiguredList +
                    "\r\nHint: Use \"Filter\"-Function to search all " + fBName + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                // Returns before the duplicate stage, so duplicates are only reported once every
                // block has a channel.
                return false;
            }

            // Collects the duplicates of all families and clients into one text so that a single
            // dialog reports them.
            bool errorDetected = false;
            string duplicateBlocksList = string.Empty;


            // For each family and each client, counts how many blocks use each channel index. The
            // counter list has one slot per entry of that family's channelValues.
            foreach (string key in CatalogueClientDict.Keys)
            {
                allBlocks = CatalogueClientDict[key];
                string[] channelValues;
                if (key == PBX90_Name)
                    channelValues = channelValues_PBX90;
                else
                    channelValues = channelValues_PBX190;

                // Every client in the configuration is scanned. Clients without blocks of this
                // catalogue keep all counters at zero and add nothing.
                foreach (SelraTorClient client in input.ElementClients)
                {
                    List<int> inputCounter = new List<int>();

                    for (int i = 0; i < channelValues.Length; i++)
                    {
                        inputCounter.Add(0);
                    }

                    foreach (var item in allBlocks)
                    {
                        if (item.Client == client)
                        {
                            using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                            {
                                foreach (DataRow row in settings.Rows)
                                {
                                    if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        // This index goes straight into inputCounter, so after the
                                        // offset is removed it must lie between 0 and
                                        // channelValues.Length - 1. Negative values were already
                                        // rejected by the stage above.
                                        int channelId = ((int)((long)row["Value"])) - channelOffset;
                                        inputCounter[channelId]++;
                                    }

                                }
                            }
                        }
                    }

                    // For each slot counted more than once, the client's blocks are scanned again
                    // to list every block on that index. For example, two blocks on client A, both
                    // at index 1 with channelValues {"IN1","IN2"}, add "Blocks configured as IN2
                    // (PBX A):" followed by both block names.
                    for (int i = 0; i < inputCounter.Count; i++)
                    {
                        if (inputCounter[i] > 1)
                        {
                            duplicateBlocksList += string.Format("Blocks configured as {0} (PBX {1}):", channelValues[i].ToString(), client) + Environment.NewLine;
                            foreach (var item in allBlocks)
                            {
                                if (item.Client == client)
                                {
                                    using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                                    {
                                        foreach (DataRow row in settings.Rows)
                                        {
                                            if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0 && ((int)((long)row["Value"])) - channelOffset == i)
                                            {
                                                errorDetected = true;
                                                duplicateBlocksList += "- " + item.Name + "\r\n";
                                            }
                                        }
                                    }
                                }
                            }
                            // A blank line separates each channel group in the dialog text.
                            duplicateBlocksList += Environment.NewLine;
                        }
                    }
                }
            }


            // One shared index on any client fails the whole check, after all groups have been
            // gathered.
            if (errorDetected)
            {
                string messageBoxText = "Some channels of " + fBName + " are used multiple times, but allowed only once per Powerbox." +
                    "\r\nPlease delete its surplus instances or assign to other Powerbox that the PBX Suite Configuration can be saved." +
                    "\r\n\r\n" + duplicateBlocksList +
                    "Hint: Use \"Filter\"-Function to search all " + fBName + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Offset-0 overload of the variant that takes several catalogue names.
        /// </summary>
        public static bool CheckIoConfig(SelraTorElements input, List<string> fBName, string channelName, string[] channelValues_PBX90, string[] channelValues_PBX190)
            => CheckIoConfig(input, fBName, channelName, channelValues_PBX90, channelValues_PBX190, 0);

        /// <summary>
        /// Checks IO configuration and shows message box with warnings eventually.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <returns><c>true</c> if all inputs are configured; otherwise, <c>false</c>.</returns>
        public static bool CheckIoConfig(SelraTorElements input, List<string> fBName, string channelName, string[] channelValues_PBX90, string[] channelValues_PBX190, ushort channelOffset)
        {
            // Multi-name variant. The same three stages run over every catalogue whose name is in
            // fBName, with all PBX90 catalogues queried together and all PBX190 catalogues queried
            // together.
            SelraTorFunctionBlockCatalogue[] catalogueQuerysPBX90 = null;
            SelraTorFunctionBlockCatalogue[] catalogueQuerysPBX190 = null;

            // ToArray yields an empty array rather than null when nothing matches. A null array
            // only arises for PBX190, when its value list is empty.
            catalogueQuerysPBX90 = input.ElementFunctionBlockCatalogues.Where(x => fBName.Contains(x.Name) && x.Namespace.StartsWith(PBX90_Name)).ToArray();
            if (channelValues_PBX190.Length > 0)
                catalogueQuerysPBX190 = input.ElementFunctionBlockCatalogues.Where(x => fBName.Contains(x.Name) && x.Namespace.StartsWith(PBX190_Name)).ToArray();


            // Check if there are any catalogues like InputBoolean/InputInteger/OutputBoolean/OutputInteger
            if (catalogueQuerysPBX90 != null && !catalogueQuerysPBX90.Any() && catalogueQuerysPBX190 != null && !catalogueQuerysPBX190.Any())
            {
                // Exits early only when both searches ran and found nothing. If the PBX190 search
                // was skipped, the method continues with the PBX90 result alone.
                return true;
            }

            // HashSet.Add returns false for a name already present. catFBNames therefore receives
            // each requested name that matches an existing catalogue name, or repeats within
            // fBName. These joined names are what the dialogs below display.
            HashSet<string> existingFBNames = new HashSet<string>(input.ElementFunctionBlockCatalogues.Select(x=>x.Name).Distinct());
            List<string> catFBNames = new List<string>();

            foreach (string fb in fBName)
                if (!existingFBNames.Add(fb))
                    catFBNames.Add(fb);

            // Get all InputBooleans/InputIntegers (= Inputs of to the ECU)
            var blocksPBX90 = input.GetFunctionBlocksByCatalogues(catalogueQuerysPBX90);
            // PBX190 blocks are fetched only when PBX190 catalogues were searched; otherwise the
            // value stays null.
            var blocksPBX190 = catalogueQuerysPBX190 != null ? input.GetFunctionBlocksByCatalogues(catalogueQuerysPBX190) : null;

            Dictionary<string, IEnumerable<SelraTorFunctionBlock>> CatalogueClientDict = new Dictionary<string, IEnumerable<SelraTorFunctionBlock>>();

            // Both fetches returned null, so there are no blocks to check.
            if (blocksPBX90 == null && blocksPBX190 == null)
            {
                return true;
            }

            IEnumerable<SelraTorFunctionBlock> allBlocks = null;

            // Unlike the single-name variant, a family is also dropped when its result is empty,
            // not only when it is null.
            if (blocksPBX90 != null && blocksPBX190 != null && blocksPBX90.Any() && blocksPBX190.Any())
            {
                allBlocks = blocksPBX90.Concat(blocksPBX190);
                CatalogueClientDict.Add(PBX90_Name, blocksPBX90.Where(x => x.Client != null));
                CatalogueClientDict.Add(PBX190_Name, blocksPBX190.Where(x => x.Client != null));
            }
            else if (blocksPBX90 != null && blocksPBX90.Any())
            {
                allBlocks = blocksPBX90;
                CatalogueClientDict.Add(PBX90_Name, blocksPBX90.Where(x => x.Client != null));
            }
            else if (blocksPBX190 != null && blocksPBX190.Any())
            {
                allBlocks = blocksPBX190;
                CatalogueClientDict.Add(PBX190_Name, blocksPBX190.Where(x => x.Client != null));
            }else
            { 
                return true;
            }

            allBlocks = allBlocks.Where(x => x.Client != null);


            uint notYetConfiguredCount = 0;
            string notYetConfiguredList = string.Empty;
            foreach (SelraTorFunctionBlock item in allBlocks)
            {
                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                {
                    foreach (DataRow row in settings.Rows)
                    {
                        // Same not-configured rule as the single-name variant: the stored value
                        // minus the offset is below zero.
                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0 && ((int)((long)row["Value"])) - channelOffset < 0)
                        {
                            notYetConfiguredCount++;
                            notYetConfiguredList += string.Format("- {0} (PBX {1})\r\n", item.Name, item.Client);
                        }
                    }
                }
            }

            if (notYetConfiguredCount > 0)
            {
                // Catalogue names are joined with ", ", so two names appear as "A, B" in each
                // sentence of the message.
                string messageBoxText = "There " +
                    (notYetConfiguredCount == 1 ? "is one" : string.Format("are {0}", notYetConfiguredCount)) + " not configured " + string.Join(", ",catFBNames) + " " + (notYetConfiguredCount == 1 ? "FunctionBlock" : "FunctionBlocks") + "." +
                    "\r\nPlease review " + (notYetConfiguredCount == 1 ? "the " + string.Join(", ", catFBNames) + " FunctionBlock" : "the following " + string.Join(", ", catFBNames) + " FunctionBlocks") + " that the PBX Suite Configuration can be saved." +
                    "\r\n\r\n" + (notYetConfiguredCount == 1 ? "Block" : "Blocks") + " not configured:" +
                    "\r\n" + notYetConfiguredList +
                    "\r\nHint: Use \"Filter\"-Function to search all " + string.Join(", ", catFBNames) + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                return false;
            }

            bool errorDetected = false;
            string duplicateBlocksList = string.Empty;


            foreach (string key in CatalogueClientDict.Keys)
            {
                allBlocks = CatalogueClientDict[key];
                string[] channelValues;
                if (key == PBX90_Name)
                    channelValues = channelValues_PBX90;
                else
                    channelValues = channelValues_PBX190;
                // A family with no channel values is skipped entirely, so no zero-length counter
                // list is built or indexed for it.
                if (channelValues.Length >= 1)
                {

                    foreach (SelraTorClient client in input.ElementClients)
                    {
                        List<int> inputCounter = new List<int>();

                        for (int i = 0; i < channelValues.Length; i++)
                        {
                            inputCounter.Add(0);
                        }

                        foreach (var item in allBlocks)
                        {
                            if (item.Client == client)
                            {
                                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                                {
                                    foreach (DataRow row in settings.Rows)
                                    {
                                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                        {
                                            int channelId = ((int)((long)row["Value"])) - channelOffset;
                                            // Same range requirement as in the single-name
                                            // variant: the index minus the offset must fit the
                                            // channelValues slots.
                                            inputCounter[channelId]++;
                                        }

                                    }
                                }
                            }
                        }

                        for (int i = 0; i < inputCounter.Count; i++)
                        {
                            if (inputCounter[i] > 1)
                            {
                                duplicateBlocksList += string.Format("Blocks configured as {0} (PBX {1}):", channelValues[i].ToString(), client) + Environment.NewLine;
                                foreach (var item in allBlocks)
                                {
                                    if (item.Client == client)
                                    {
                                        using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                                        {
                                            foreach (DataRow row in settings.Rows)
                                            {
                                                if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0 && ((int)((long)row["Value"])) - channelOffset == i)
                                                {
                                                    errorDetected = true;
                                                    duplicateBlocksList += "- " + item.Name + "\r\n";
                                                }
                                            }
                                        }
                                    }
                                }
                                duplicateBlocksList += Environment.NewLine;
                            }
                        }
                    }
                }
            }


            if (errorDetected)
            {
                string messageBoxText = "Some channels of " + string.Join(", ", catFBNames) + " are used multiple times, but allowed only once per Powerbox." +
                    "\r\nPlease delete its surplus instances or assign to other Powerbox that the PBX Suite Configuration can be saved." +
                    "\r\n\r\n" + duplicateBlocksList +
                    "Hint: Use \"Filter\"-Function to search all " + string.Join(", ", catFBNames) + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks blocks of one "Function" catalogue against a per-client limit in countList, then
        /// repairs and reports out-of-range channels, then reports duplicates. countList must
        /// contain every client that owns such a block, because it is read through the indexer.
        /// Unlike the IO checks, this method writes -1 back into out-of-range channel settings
        /// before it fails.
        /// </summary>
        public static bool CheckIoFnConfig(SelraTorElements input, string fBName, string channelName, ushort channelOffset, Dictionary<SelraTorClient, int> countList)
        {
            SelraTorFunctionBlockCatalogue cataloguePBX90AndPBX190 = null;

            // Only the namespace prefix "Function" is matched, so one catalogue serves both PBX
            // families.
            cataloguePBX90AndPBX190 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith("Function"));

            // Check if there are any catalogues like InputBoolean/InputInteger/OutputBoolean/OutputInteger
            if (cataloguePBX90AndPBX190 == null)
            {
                return true;
            }

            // Get all InputBooleans/InputIntegers (= Inputs of to the ECU)
            var blocksPBX90AndPBX190 = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cataloguePBX90AndPBX190 });

            Dictionary<string, IEnumerable<SelraTorFunctionBlock>> CatalogueClientDict = new Dictionary<string, IEnumerable<SelraTorFunctionBlock>>();
            // Groups client-assigned blocks by client, so each client's block count can be
            // compared with its limit.
            Dictionary<SelraTorClient, List<SelraTorFunctionBlock>> ClientblockDict = new Dictionary<SelraTorClient, List<SelraTorFunctionBlock>>();

            if (blocksPBX90AndPBX190 == null)
            {
                return true;
            }
            IEnumerable<SelraTorFunctionBlock> allBlocks = null;

            if (blocksPBX90AndPBX190 != null)
            {
                allBlocks = blocksPBX90AndPBX190;
                // A single key is used, so the duplicate stage below runs once over all of these
                // blocks.
                CatalogueClientDict.Add(PBX_Name, blocksPBX90AndPBX190.Where(x => x.Client != null));
            }
            else
            {
                return true;
            }


            allBlocks = allBlocks.Where(x => x.Client != null);

            foreach (SelraTorFunctionBlock item in allBlocks)
            {
                if (!ClientblockDict.ContainsKey(item.Client))
                {
                    ClientblockDict.Add(item.Client, new List<SelraTorFunctionBlock> { item });
                }
                else
                {
                    ClientblockDict[item.Client].Add(item);
                }
            }

            string clientMsg = Environment.NewLine + Environment.NewLine;
            bool exceededLimit = false;
            int exceededCont = 0;
            List<SelraTorClient> keys = ClientblockDict.Keys.ToList();
            // For each client over its limit, only blocks whose raw channel value is -1 or above
            // limit - 1 are listed. For example, a limit of 4 with five blocks on channels 0, 1,
            // 2, 3 and 5 lists just the block on 5 and sets exceededCont to 1.
            keys.ForEach((client) =>
            {
                if (ClientblockDict[client].Count > countList[client])
                {
                    exceededLimit = true;
                    clientMsg += "Client " + client.Name + " - Maximum Count : " + countList[client].ToString() + Environment.NewLine + Environment.NewLine;
                    ClientblockDict[client].ForEach((block) =>
                    {
                        // GetChannelId reads the raw stored value without subtracting
                        // channelOffset.
                        if ((GetChannelId(block, channelName) > countList[client] - 1) || (GetChannelId(block, channelName) == -1))
                        {
                            clientMsg += "\t" + block.Name + Environment.NewLine;
                            exceededCont++;
                        }
                    });
                }
            });
            // A client over its limit whose blocks all sit on in-range channels produces no dialog
            // here; those blocks are left to the later stages.
            if (exceededLimit && exceededCont > 0) 
            {
                string messageBoxText = "The maximum number for " + fBName + " FunctionBlocks for the following " + (ClientblockDict.Count == 1 ? "client" : "clients") + " has been reached. Please delete the following " + (exceededCont == 1 ? fBName + " FunctionBlock" : "the following " + fBName + " FunctionBlocks") + " so that the PBX Suite Configuration can be saved." +
                    clientMsg +
                    "\r\nHint: Use \"Filter\"-Function to search all " + fBName + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                return false;


            }

            // Second pass over the same blocks. This time channelOffset is subtracted before the
            // value is compared with the client's limit.
            uint notConfigured = 0;
            string notConfiguredList = string.Empty;
            foreach (SelraTorFunctionBlock item in allBlocks)
            {
                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                {
                    bool workRequired = false;
                    foreach (DataRow row in settings.Rows)
                    {
                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            int channelId = ((int)((long)row["Value"])) - channelOffset;
                            // For example, with an offset of 0 and a limit of 8, stored values of
                            // 9 and -1 both fail and are rewritten to -1.
                            if ((channelId < 0) || (channelId > countList[item.Client] - 1))
                            {
                                // The -1 only reaches the block through SetSettingPipeString
                                // below, which is called once per block after all its rows are
                                // checked.
                                row["Value"] = -1;
                                workRequired = true;
                                notConfigured++;
                                notConfiguredList += string.Format("- {0} (PBX {1})\r\n", item.Name, item.Client);
                            }
                        }
                    }

                    // Saving happens inside the using block, before the table is disposed, and
                    // only for blocks that had at least one row reset.
                    if (workRequired == true)
                        SelraTorFunctionBlockConfiguration.SetSettingPipeString(item, settings, true);
                }
            }

            if (notConfigured > 0)
            {
                string messageBoxText = "There " +
                    (notConfigured == 1 ? "is one" : string.Format("are {0}", notConfigured)) + " not configured " + fBName + " " + (notConfigured == 1 ? "FunctionBlock" : "FunctionBlocks") + "." +
                    "\r\nPlease review " + (notConfigured == 1 ? "the " + fBName + " FunctionBlock" : "the following " + fBName + " FunctionBlocks") + " that the PBX Suite Configuration can be saved." +
                    "\r\n\r\n" + (notConfigured == 1 ? "Block" : "Blocks") + " not configured:" +
                    "\r\n" + notConfiguredList +
                    "\r\nHint: Use \"Filter\"-Function to search all " + fBName + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                // The reset values are already saved when this returns false. A later call
                // therefore finds these blocks at -1 and reports them again until a channel is
                // chosen.
                return false;
            }

            // Duplicate stage: counts per client how many blocks share each channel index.
            bool errorDetected = false;
            string duplicateBlocksList = string.Empty;

            foreach (string key in CatalogueClientDict.Keys)
            {
                allBlocks = CatalogueClientDict[key];


                foreach (SelraTorClient client in input.ElementClients)
                {

                    // Counts are keyed by channel index in a dictionary, so no fixed range is
                    // needed here, unlike the list counters in CheckIoConfig.
                    Dictionary<int, int> inputCounter = new Dictionary<int, int>();

                    foreach (var item in allBlocks)
                    {
                        if (item.Client == client)
                        {
                            using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                            {
                                foreach (DataRow row in settings.Rows)
                                {

                                    if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        int channelId = ((int)((long)row["Value"])) - channelOffset;
                                        if (!inputCounter.ContainsKey(channelId))
                                        {
                                            inputCounter.Add(channelId, 1);
                                        }
                                        else
                                        {
                                            inputCounter[channelId]++;
                                        }

                                    }

                                }
                            }
                        }
                    }

                    foreach (int idx in inputCounter.Keys)
                    {
                        if (inputCounter[idx] > 1)
                        {
                            // The header shows the numeric index, meaning the stored value minus
                            // the offset, because this method has no channel names.
                            duplicateBlocksList += string.Format("Blocks configured as {0} (PBX {1}):", idx, client) + Environment.NewLine;
                            foreach (var item in allBlocks)
                            {
                                if (item.Client == client)
                                {
                                    using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                                    {
                                        foreach (DataRow row in settings.Rows)
                                        {
                                            if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0 && ((int)((long)row["Value"])) - channelOffset == idx)
                                            {
                                                errorDetected = true;
                                                duplicateBlocksList += "- " + item.Name + "\r\n";
                                            }
                                        }
                                    }
                                }
                            }
                            duplicateBlocksList += Environment.NewLine;
                        }
                    }
                }
            }


            if (errorDetected)
            {
                // Unlike the other duplicate messages, this one explains that each block of this
                // kind needs a unique memory location.
                string messageBoxText = "There are duplicated " + fBName + " FunctionBlocks." +
                    "\r\nNonVolatile FunctionBlocks must be assigned an unique memory location." +
                    "\r\nTherefore please review the following FunctionBlocks and confirm by clicking OK." +
                    "\r\n\r\n" + duplicateBlocksList +
                    "\r\nHint: Use \"Filter\"-Function to search all " + fBName + " FunctionBlocks.";

                Helper.GUI.CustomMessageBox.Show(
                    Helper.GUI.WindowType.Standard,
                    Helper.GUI.HeaderImage.ERROR,
                    messageBoxText,
                    null,
                    false,
                    false
                    );

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the stored value of the last settings row named channelName, with no offset
        /// applied, or -1 when no row matches. The catch only rethrows.
        /// </summary>
        private static int GetChannelId(SelraTorFunctionBlock block, string channelName)
        {
            try
            {
                int retVal = -1;

                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block))
                {
                    foreach (DataRow row in settings.Rows)
                    {
                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            retVal = (int)((long)row["Value"]);
                        }
                    }
                }

                return retVal;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the lowest channel number from 0 to MaxChannel - 1 that no block of the named
        /// "Function" catalogue on fbClient uses. It returns -1 if the catalogue or its blocks are
        /// missing, or if every number is taken. For example, used values {0, 1, 3} with MaxChannel
        /// 4 give 2, and {0, 1, 2, 3} give -1. Stored values are compared raw, with no offset.
        /// </summary>
        public static int GetChannelId(SelraTorElements input, string fBName, string channelName, int MaxChannel, SelraTorClient fbClient)
        {
            try
            {
                SelraTorFunctionBlockCatalogue cataloguePBX90AndPBX190 = null;

                cataloguePBX90AndPBX190 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith("Function"));

                if (cataloguePBX90AndPBX190 == null)
                {
                    return -1;
                }

                var blocksPBX90AndPBX190 = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cataloguePBX90AndPBX190 });

                if (blocksPBX90AndPBX190 == null)
                {
                    return -1;
                }
                var blocksForPBX = blocksPBX90AndPBX190.Where(x => x.Client == fbClient);
                HashSet<int> uniqueIds = new HashSet<int>();
                // Every matching row of every block on that client adds its value to the set, so
                // duplicates collapse to one entry.
                foreach (SelraTorFunctionBlock item in blocksForPBX)
                {
                    using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                    {
                        foreach (DataRow row in settings.Rows)
                        {
                            if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                int channelId = ((int)((long)row["Value"]));
                                uniqueIds.Add(channelId);
                            }
                        }
                    }

                }
                int Id = -1;
                for (int i = 0; i < MaxChannel; i++)
                {
                    // HashSet.Add returns true only for a number not already present, which is the
                    // free one. Adding it does not matter because the loop stops here.
                    if (uniqueIds.Add(i))
                    {
                        Id = i;
                        break;
                    }
                }
                return Id;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reports whether currentBlock's channel value is shared with another block of the named
        /// catalogue on the same client. Values are gathered in a list rather than a set, so
        /// repeated values can be counted.
        /// </summary>
        public static bool IsChannelDuplicate(SelraTorElements input, SelraTorFunctionBlock currentBlock, string fBName, string channelName)
        {
            try
            {
                SelraTorFunctionBlockCatalogue cataloguePBX90AndPBX190 = null;
                cataloguePBX90AndPBX190 = input.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == fBName && x.Namespace.StartsWith("Function"));

                if (cataloguePBX90AndPBX190 == null)
                {
                    return false;
                }

                var blocksPBX90AndPBX190 = input.GetFunctionBlocksByCatalogues(new SelraTorFunctionBlockCatalogue[] { cataloguePBX90AndPBX190 });
                
                if (blocksPBX90AndPBX190 == null)
                {
                    return false;
                }

                
                var blocksForPBX = blocksPBX90AndPBX190.Where(x => x.Client == currentBlock.Client);

                List<int> ChannelIds = new List<int>();
                foreach (SelraTorFunctionBlock item in blocksForPBX)
                {
                    using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                    {
                        foreach (DataRow row in settings.Rows)
                        {
                            if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                ChannelIds.Add(((int)((long)row["Value"])));
                            }
                        }
                    }
                }

                int selectedChannel = -1;
                // currentBlock's channel is taken from its first matching row. It stays -1 when
                // the block has no such row, in which case the test counts other -1 values.
                using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(currentBlock))
                {
                    foreach (DataRow row in settings.Rows)
                    {
                        if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            selectedChannel = (int)((long)row["Value"]);
                            break;
                        }
                    }
                }
                // More than one match is needed, because the collected list contains
                // currentBlock's own value when it belongs to that catalogue and client.
                return ChannelIds.FindAll(x => x == selectedChannel).Count > 1;

            }catch(Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Overload with an offset of 0 and no related catalogues, so only currentBlock's own
        /// catalogue is scanned.
        /// </summary>
        public static bool InitializeIoData(SelraTorElements elements, SelraTorFunctionBlock currentBlock, string channelName, string[] channelValues, ref UltraComboEditor cbSelectedChannel, ref UltraLabel ultraLabelWarning)
        {
            List<string> RelatedCatalogues = null;
            return InitializeIoData(elements, currentBlock, channelName, channelValues, 0, ref cbSelectedChannel, ref ultraLabelWarning, ref RelatedCatalogues);
        }

        /// <summary>
        /// Offset-0 overload that passes the related catalogue names through unchanged.
        /// </summary>
        public static bool InitializeIoData(SelraTorElements elements, SelraTorFunctionBlock currentBlock, string channelName, string[] channelValues, ref UltraComboEditor cbSelectedChannel, ref UltraLabel ultraLabelWarning, ref List<string> RelatedCatalogues)
            => InitializeIoData(elements, currentBlock, channelName, channelValues, 0, ref cbSelectedChannel, ref ultraLabelWarning, ref RelatedCatalogues);

        /// <summary>
        /// Initializes the io data, especially used/not used PBX90/PBX190 channels per Powerbox.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="currentBlock">The current block.</param>
        /// <param name="cbSelectedChannel">The cb selected channel.</param>
        /// <param name="ultraLabelWarning">The ultra label warning.</param>
        /// <returns><c>true</c> if data was sucessfully initialized; otherwise, <c>false</c>.</returns>
        public static bool InitializeIoData(SelraTorElements elements, SelraTorFunctionBlock currentBlock, string channelName, string[] channelValues, ushort channelOffset, ref UltraComboEditor cbSelectedChannel, ref UltraLabel ultraLabelWarning, ref List<string> RelatedCatalogues)
        {
            // Fills cbSelectedChannel with channelValues and marks entries already taken by other
            // blocks with " (ALREADY USED)". It then sets ultraLabelWarning to an error, an
            // information note, or hidden. Returns false only when the block query yields null;
            // the label is then left as it was.
            string cat = currentBlock.Catalogue.ToStringWithNamespace();

            // Fill combobox with the channel values
            // Mark all channels as unused as default

            IEnumerable<SelraTorClient> clients = elements.ElementClients;
            // Holds one list of used indices per client. The indices are positions in
            // channelValues after channelOffset is subtracted.
            Dictionary<SelraTorClient, List<int>> clientChannelDict = new Dictionary<SelraTorClient, List<int>>();
            foreach (SelraTorClient item in clients)
            {
                clientChannelDict.Add(item, new List<int>());
            }
            // A temporary client is added so that unassigned blocks have a dictionary key. The
            // finally block removes it again, even when the scan throws or returns false early.
            SelraTorClient NoClient = elements.AddClient("$Wizard$NoClient", ClientTypes.None);
            clientChannelDict.Add(NoClient, new List<int>());

            foreach (string channelValue in channelValues)
            {
                // Items are appended, so combo indices match channelValues positions only when the
                // combo starts empty. channelId below indexes these items directly.
                cbSelectedChannel.Items.Add(channelValue);
            }


            // Get all InputBooleans/InputIntegers (= Inputs of to the ECU)
            try
            {
                SelraTorFunctionBlockCatalogue[] cataloguePBX90AndPBX190 = null;

                // The default scope is currentBlock's own catalogue, looked up by its
                // namespace-qualified name.
                cataloguePBX90AndPBX190 = new SelraTorFunctionBlockCatalogue[] { elements.GetCatalogueByName(cat) };
                // When related names are given, every catalogue with one of those names in
                // currentBlock's family is scanned instead. The family is PBX190 when the
                // catalogue name starts with "PBX190", and PBX90 otherwise.
                if (RelatedCatalogues != null)
                {
                    List<string> relatedCats = RelatedCatalogues;
                    string PBXType = PBX90_Name;
                    if (currentBlock.Catalogue.ToStringWithNamespace().StartsWith(PBX190_Name))
                        PBXType = PBX190_Name;
                    cataloguePBX90AndPBX190 = elements.ElementFunctionBlockCatalogues.Where(x => relatedCats.Contains(x.Name) && x.Namespace.StartsWith(PBXType)).ToArray();
                }

                // When no related catalogue matches, nothing is marked and the label logic below
                // sees no used channels.
                if (cataloguePBX90AndPBX190.Any())
                {
                    var blocksPBX90AndPBX190 = elements.GetFunctionBlocksByCatalogues(cataloguePBX90AndPBX190);

                    if (blocksPBX90AndPBX190 == null)
                        return false;

                    // Filter all inputs of the current PBX
                    foreach (SelraTorFunctionBlock item in blocksPBX90AndPBX190)
                    {
                        // currentBlock itself is skipped. When currentBlock has no client, every
                        // other block counts; otherwise only blocks on the same client do.
                        if (item != currentBlock && (currentBlock.Client == null || ((currentBlock.Client != null) && (currentBlock.Client == item.Client))))
                        {
                            // If in a duplicate channel
                            using (DataTable settings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(item))
                            {
                                foreach (DataRow row in settings.Rows)
                                {
                                    if (string.Compare((string)row["Name"], channelName, StringComparison.OrdinalIgnoreCase) == 0)
                                    {
                                        // Use "already used" information
                                        int channelId = ((int)((long)row["Value"])) - channelOffset;
                                        // Negative indices come from unconfigured blocks and mark
                                        // nothing. For example, an offset of 1 and a stored value
                                        // of 3 mark item 2. The text check keeps the suffix from
                                        // being added twice when several blocks share a channel.
                                        if (channelId >= 0)
                                        {
                                            //only assign "already used"
                                            //if it wasn't assigned yet
                                            if (!cbSelectedChannel.Items[channelId].DisplayText.Contains(" (ALREADY USED)"))
                                                cbSelectedChannel.Items[channelId].DisplayText = cbSelectedChannel.Items[channelId].DisplayText + " (ALREADY USED)";

                                            // And also remember for internal usage the duplicate to walidate ex with DialogBox
                                            if (currentBlock.Client == null && !clientChannelDict[NoClient].Contains(channelId))
                                                clientChannelDict[NoClient].Add(channelId);
                                            else if (currentBlock.Client != null && !clientChannelDict[currentBlock.Client].Contains(channelId))
                                                clientChannelDict[currentBlock.Client].Add(channelId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                elements.DeleteClient(NoClient);
            }


            // allPossibleChannelsUsed selects the error text and set selects the information note;
            // neither being true hides the label.
            bool allPossibleChannelsUsed = false;
            bool set = false;

            // Compare the used channels of the current Powerbox with the number of available channels
            if (currentBlock.Client != null)
            {
                // All channels count as used when the number of distinct used indices equals the
                // number of channel values, for example 4 of 4. A smaller non-zero count shows the
                // information note instead.
                if (clientChannelDict[currentBlock.Client].Count == channelValues.Count())
                {
                    // All possible channels are used for this PBX, not a valid choice
                    allPossibleChannelsUsed = true;
                }
                else if (clientChannelDict[currentBlock.Client].Count > 0)
                {
                    set = true;
                }

            }
            else
            {
                // For an unassigned block, the NoClient list, gathered across all clients, only
                // decides whether the note appears. The all-used error is never raised on this
                // path.
                if (clientChannelDict[NoClient].Count > 0)
                {
                    set = true;
                }
            }

            if (allPossibleChannelsUsed)
            {
                ultraLabelWarning.Text = "All possible channels already used for this Powerbox. Please delete this FunctionBlock or assign to other Powerbox.";
                // Both warning cases make the label visible and swap its icon between the error
                // and information images from the project resources.
                ultraLabelWarning.Appearance.Image = Resources.img_sign_error_16x16;
                ultraLabelWarning.Visible = true;
            }
            else if (set)
            {
                ultraLabelWarning.Text = "Please be aware that each channel can be used only once per Powerbox. Already used channels are marked as \"ALREADY USED.\"";
                ultraLabelWarning.Appearance.Image = Resources.img_sign_information_16x16;
                ultraLabelWarning.Visible = true;
            }
            else
            {
                // No channel of this client is taken by another block, so no warning is needed.
                ultraLabelWarning.Visible = false;
            }

            return true;
        }

        /// <summary>
        /// Sorts the caller's list in place, then joins it with CRLF and appends a trailing CRLF.
        /// For example, {"b","a"} gives "a\r\nb\r\n", and an empty list gives "\r\n".
        /// </summary>
        public static string SortAndJoinList(List<string> par)
        {
            par.Sort();
            return String.Join("\r\n", par.ToArray())+ "\r\n";
        }

    }
}
