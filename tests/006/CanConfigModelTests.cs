/*
 * Tests the CAN configuration model against a parsed DBC file and a device description, both
 * supplied by SelraTorFixture. Models are created per client or for the whole element set and take
 * their interfaces from the device description. They then receive input and output signals tied to
 * function blocks. Message boxes, multiplexers and channel numbers are derived as signals are
 * added, renumbered, removed, migrated from older block properties and moved between models.
 * Removal and consolidation read properties stored on the blocks, so the tests write CANIF,
 * CANDBCSELECTEDID or CANSIGNALKEY themselves first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class CanConfigModelTests
    {
        private const string OutCatalogue = "CAN_Output";
        private const string OutNamespace = "PBX190.CAN.Output";
        private const string InCatalogue = "CAN_Input";
        private const string InNamespace = "PBX190.CAN.Input";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own parse of the DBC
        /// file.
        /// </summary>
        private readonly DBCFile dbc = SelraTorFixture.ParseDbc();

        [Fact]
        public void ModelsAreCreatedFromTheDeviceDescriptionAndKeptOnceStored()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            elements.SetWizardProperty(SaveLoadHelper.DeviceDescription_Name, SelraTorFixture.Device());

            CANConfigModel.CreateAllNotExistingModels(elements, true);
            CANConfigModel model = CANConfigModel.Load(client);
            Assert.Equal(new uint[] { 0, 1 }, model.Can.Select(x => x.idx));
            Assert.Equal("CAN A", model.Can[0].name);
            Assert.Equal(1000000u, model.Can[0].baudrate); // the highest rate offered
            Assert.True(model.Can[0].IsResistorSwitchable);
            Assert.Empty(model.Can[1].PossibleBraudrates);
            // The model of the element set itself is created too and gets the same two interfaces.
            Assert.Equal(2, CANConfigModel.Load(elements).Can.Count);

            model.Can[0].baudrate = 250000;
            model.Can[0].resistor = true;
            model.Can[1].resistor = true;
            model.Can[0].rateLimt = 3;
            model.Save(client);
            CANConfigModel.CreateAllNotExistingModels(elements, true);
            // A model that already exists is not replaced: after Save, a second
            // CreateAllNotExistingModels leaves the same instance.
            Assert.Same(model, CANConfigModel.Load(client));

            // Reading the device again keeps user settings where the device still allows them. The
            // rate 250000 is still offered, the first resistor is switchable and rateLimt stays 3.
            // The second resistor is reset to false because it cannot be switched.
            model.InitializeFromPST(SelraTorFixture.Device());
            Assert.Equal(250000u, model.Can[0].baudrate); // still offered, so kept
            Assert.True(model.Can[0].resistor);
            Assert.False(model.Can[1].resistor); // not switchable
            Assert.Equal(3u, model.Can[0].rateLimt);

            CANConfigModel clone = model.Clone();
            Assert.NotSame(model.Can[0], clone.Can[0]);
            Assert.Equal(250000u, clone.Can[0].baudrate);
            Assert.Null(CANConfigModel.Load(elements.AddClient("PBX 2", ClientTypes.ePXModules)));
        }

        [Fact]
        public void SignalsOfAParsedDbcFileAreAddedAndRemoved()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorFunctionBlock speedIn = elements.AddBlock(InCatalogue, InNamespace, "SpeedIn", null, SelraTorDataType.Int32, false);
            SelraTorFunctionBlock valA = elements.AddBlock(InCatalogue, InNamespace, "ValA", null, SelraTorDataType.Int8, false);
            SelraTorFunctionBlock valB = elements.AddBlock(InCatalogue, InNamespace, "ValB", null, SelraTorDataType.Int8, false);
            SelraTorFunctionBlock speedOut = elements.AddBlock(OutCatalogue, OutNamespace, "SpeedOut", null, SelraTorDataType.Long);
            SelraTorFunctionBlock speedReal = elements.AddBlock(OutCatalogue, OutNamespace, "SpeedReal", null, SelraTorDataType.Real);
            CANConfigModel model = new CANConfigModel();

            // The trailing 0 matches the CANIF "0" later written for input blocks, and 100 becomes
            // the timeout. Speed starts at bit 0 with 16 bits, the Int32 block makes the output
            // type SINT32, and the factor 0.5 and offset 10.0 are taken over.
            CANSignal_In_SIG speed = (CANSignal_In_SIG)model.AddInSignal(dbc.Signal("Speed"), speedIn, 0, 100);
            Assert.Equal(new object[] { 0, 16, "SINT32", 0.5, 10.0, 100u, speedIn.IDSimple },
                new object[] { (int)speed.sBit, (int)speed.len, speed.outType, speed.outFact, speed.outOffs, speed.timeout, speed.FBIDSimple });
            CANSignal a = model.AddInSignal(dbc.Signal("ValA"), valA, 0, 0);
            model.AddInSignal(dbc.Signal("ValB"), valB, 0, 0);
            // ValA and ValB share message 0x200, so they land in one box with an extended id and
            // DLC 6. They sit under a single 4-bit multiplexer, Row, whose values 0 and 1 select
            // them.
            CANMb_In mux = model.CanIn.Single(x => x.canId == 0x200);
            Assert.True(mux.ext);
            Assert.Equal(6, mux.canDlc);
            CANSignal_In_MUX row = (CANSignal_In_MUX)mux.CanSignals.Single();
            Assert.Equal(new object[] { "Row", 4, RCType.MUX, "UINT8" }, new object[] { row.Name, (int)row.len, row.RCType, row.outType });
            Assert.Equal(new[] { 0, 1 }, row.MultiplexedSignals.Select(x => x.RCValue));

            // An output to a Long block needs the inverse scaling. The input maps raw r to 0.5 r +
            // 10, so the output factor is 1 / 0.5 = 2 and the offset is -10 / 0.5 = -20, written
            // into a SINT32 with mask FFFFFFFF. A Real block gets FLOAT and keeps 0.5 and 10.
            CANSignal_Out_SIG inverse = (CANSignal_Out_SIG)model.AddOutSignal(dbc.Signal("Speed"), speedOut, 1);
            CANSignal_Out_SIG real = (CANSignal_Out_SIG)model.AddOutSignal(dbc.Signal("Speed"), speedReal, 1);
            Assert.Equal(new object[] { "SINT32", "FFFFFFFF", 2.0, -20.0 }, new object[] { inverse.type, inverse.mask, inverse.fact, inverse.offs });
            Assert.Equal(new object[] { "FLOAT", 0.5, 10.0 }, new object[] { real.type, real.fact, real.offs });
            // Both outputs went to interface 1 and the Speed message, so they share one box.
            Assert.Equal(1u, model.CanOut.Single().intf);

            // removal finds the message box through the interface and CAN id stored on the block
            foreach (SelraTorFunctionBlock block in new[] { speedOut, speedReal })
            {
                SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANIF, "1", block);
                SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANDBCSELECTEDID, 256u, block);
            }
            model.RemoveOutSignal(inverse, speedOut);
            Assert.Equal(new[] { "Speed" }, model.CanOut.Single().CanSignals.Select(x => x.Name));
            List<CANMb> deleted;
            // Removing the last signal of a box removes the box too, and the overload with out
            // reports that box in deleted.
            model.RemoveOutSignal(real, speedReal, out deleted);
            Assert.Empty(model.CanOut);
            Assert.Single(deleted);

            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANIF, "0", valA);
            // For the input block the id is given as the string "200", whereas the output blocks
            // got the number 256u.
            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANDBCSELECTEDID, "200", valA);
            model.RemoveInSignal(a, valA);
            Assert.Equal(new[] { "ValB" }, row.MultiplexedSignals.Select(x => x.Name));
            model.RemoveInSignal(row.MultiplexedSignals[0], valA);
            Assert.Equal(new uint[] { 256 }, model.CanIn.Select(x => x.canId)); // empty multiplexer and box are gone
        }

        [Fact]
        public void RenumberingCountsChannelsAcrossMessageBoxes()
        {
            SelraTorElements elements = new SelraTorElements();
            CANConfigModel model = new CANConfigModel();
            // In this order, ValA and ValB go into the 0x200 box and Speed and Temp into the 256
            // box, and the 0x200 box stays first in the list.
            foreach (string name in new[] { "ValA", "Speed", "ValB", "Temp" })
            {
                model.AddInSignal(dbc.Signal(name), elements.AddBlock(InCatalogue, InNamespace, name, null, SelraTorDataType.Int32, false), 0, 0);
            }

            List<Tuple<CANSignal, uint, uint>> changed;
            // True reports that numbers changed. Boxes are numbered 0 and 1 in list order, and
            // channels run on across boxes. The multiplexer takes 0 and its two signals 1 and 2,
            // the second box continues at 3 and 4, and each signal carries its box's index as
            // msgIdx.
            Assert.True(model.RenumberCANInIndex(out changed));
            Assert.Equal(new uint[] { 0, 1 }, model.CanIn.Select(x => x.idx));
            CANSignal_In_MUX mux = (CANSignal_In_MUX)model.CanIn[0].CanSignals.Single();
            Assert.Equal(new long[] { 0, 1, 2 }, new[] { mux.chIdx, mux.MultiplexedSignals[0].chIdx, mux.MultiplexedSignals[1].chIdx });
            Assert.Equal(new long[] { 3, 4 }, model.CanIn[1].CanSignals.Select(x => x.chIdx));
            Assert.Equal(new uint[] { 1, 1 }, model.CanIn[1].CanSignals.Select(x => x.msgIdx));
            // the multiplexer itself has no block and is not reported
            Assert.Equal(new[] { "ValA", "ValB", "Speed", "Temp" }, changed.Select(x => x.Item1.Name));
            // Each report holds the signal and two numbers; for ValA these are 0 and 0x200.
            Assert.Equal(Tuple.Create(0u, 0x200u), Tuple.Create(changed[0].Item2, changed[0].Item3));

            Assert.False(model.RenumberCANInIndex(out changed));
            Assert.Empty(changed);
        }

        [Fact]
        public void DuplicateSignalsAreFound()
        {
            SelraTorElements elements = new SelraTorElements();
            CANConfigModel model = new CANConfigModel();
            SelraTorFunctionBlock first = elements.AddBlock(OutCatalogue, OutNamespace, "First", null);
            SelraTorFunctionBlock second = elements.AddBlock(OutCatalogue, OutNamespace, "Second", null);
            model.AddOutSignal(dbc.Signal("ValB"), first, 0);
            // A signal owned only by the checked block is not a duplicate. Once the second block
            // adds the same signal on interface 0 and message 0x200, it counts as one, but not for
            // interface 1.
            Assert.False(model.CheckOutSignalExisting(first.IDSimple, 0, 0x200, dbc.Signal("ValB")));
            model.AddOutSignal(dbc.Signal("ValB"), second, 0);
            Assert.True(model.CheckOutSignalExisting(second.IDSimple, 0, 0x200, dbc.Signal("ValB")));
            Assert.False(model.CheckOutSignalExisting(second.IDSimple, 1, 0x200, dbc.Signal("ValB")));

            List<int> owners;
            CANSignal_Out_MUX mux = (CANSignal_Out_MUX)model.CanOut[0].CanSignals.Single();
            // For a multiplexed signal, the owners are the block ids of every child equal to it;
            // here that is both blocks, in the order they were added.
            Assert.True(CANConfigModel.CheckSignalExisting(mux.MultiplexedSignals[0], mux.ChildSignals, out owners));
            Assert.Equal(new[] { first.IDSimple, second.IDSimple }, owners);
        }

        [Fact]
        public void OutputMigrationCompletesWhenTheBlocksDbcFileIsNoLongerLoaded()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorFunctionBlock block = elements.AddBlock(OutCatalogue, OutNamespace, "SpeedOut", null);
            CANConfigModel model = CANConfigModel.Create(elements);
            model.AddOutSignal(dbc.Signal("Speed"), block, 1);
            // The block names a DBC file that is not loaded, so the migration must finish without
            // a DBC file object.
            SaveLoadHelper.WritePropertyToFB("CanWizard$DBCFileName", "removed.dbc", block);

            CANConfigModel.DoCANOUTBlockMigration(block, model, elements);
            Assert.Equal("Speed", SaveLoadHelper.ReadPropertyFromFB<CANSignal>(CANConfigModel.CANSIGNALKEY, block).Name);
            Assert.Null(SaveLoadHelper.ReadPropertyFromFB<DBCFile>(CANConfigModel.CANDBCFile, block));
            Assert.True(block.WizardProperties.ContainsKey("CanWizard$DBCFilePath")); // the last step of the migration ran
        }

        [Fact]
        public void ConsolidationMovesSignalsToTheModelOfTheBlocksClient()
        {
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            SelraTorFunctionBlock moved = elements.AddBlock(OutCatalogue, OutNamespace, "Moved", client);
            SelraTorFunctionBlock unused = elements.AddBlock(OutCatalogue, OutNamespace, "Unused", null);
            CANConfigModel top = CANConfigModel.Create(elements);
            CANConfigModel clientModel = CANConfigModel.Create(client);
            clientModel.Can.Add(new CanIntf { idx = 0, name = "CAN A" });
            CANSignal signal = top.AddOutSignal(dbc.Signal("Speed"), moved, 1);
            top.AddOutSignal(dbc.Signal("Temp"), unused, 1);
            List<Tuple<CANSignal, uint, uint>> changed;
            top.RenumberCANOutIndex(out changed);
            // Consolidation works from the block: its stored signal, interface 1 and message 256
            // tell it which box to move.
            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANSIGNALKEY, signal, moved);
            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANIF, "1", moved);
            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANDBCSELECTEDID, 256u, moved);

            List<KeyValuePair<SelraTorClient, List<KeyValuePair<CANMb, MoveConflictState>>>> conflicts;
            // The box of the block that belongs to the client moves into the client's model, while
            // Temp's block has no client and stays in the top model. Each moved box whose
            // interface is missing is listed per client with a conflict state.
            CANConfigModel.ConsolidateModels(elements, out conflicts);

            CANMb_Out box = CANConfigModel.Load(client).CanOut.Single();
            Assert.Equal(new[] { "Speed" }, box.CanSignals.Select(x => x.Name));
            Assert.Equal(0u, box.intf); // interface 1 does not exist on the client
            Assert.Equal(new[] { "Temp" }, CANConfigModel.Load(elements).CanOut.Single().CanSignals.Select(x => x.Name));
            Assert.Same(client, conflicts.Single().Key);
            Assert.Equal(MoveConflictState.MessageBoxInterfaceNotExisting, conflicts.Single().Value.Single().Value);

            // DialogCloser closes the message boxes that GUIHelper shows and collects their texts;
            // the CAN id 256 appears in hexadecimal as 100.
            using (DialogCloser closer = new DialogCloser())
            {
                GUIHelper.ShowConflictedMesssageBoxesMessages(conflicts);
                Assert.Contains("- New Client: \"PBX 1\"", closer.Texts.Single());
                Assert.Contains("CAN-Id: 100", closer.Texts.Single());
            }

            // blocks without a stored signal are migrated from the model; signals of no block are dropped
            top.RemoveUnusedSignals(elements);
            Assert.NotNull(SaveLoadHelper.ReadPropertyFromFB<CANSignal>(CANConfigModel.CANSIGNALKEY, unused));
            Assert.Single(top.CanOut);
            elements.ElementFunctionBlocks.Remove(unused);
            top.RemoveUnusedSignals(elements);
            Assert.Empty(top.CanOut);
            SaveLoadHelper.WritePropertyToFB(CANConfigModel.CANIF, "0", moved); // the reviewed interface
            // With CANIF now matching the box's interface on the client, the client's own clean-up
            // keeps the moved box.
            CANConfigModel.Load(client).RemoveUnusedSignals(client);
            Assert.Single(CANConfigModel.Load(client).CanOut);
        }
    }
}
