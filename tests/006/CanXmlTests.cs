/*
 * Builds a CAN configuration on one client from the fixture DBC and device description, saves it,
 * reloads it and checks the XML the reloaded model emits. One in signal and two out signals are
 * added through function blocks. The first out box is made event-triggered, so its runtime address
 * comes from an event block that is found through a client property. The assertions then walk the
 * four top-level sections of the XML in order: interfaces, in boxes, out boxes and the channel
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.MessageKit.Config;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class CanXmlTests
    {
        [Fact]
        public void XmlRepresentationListsInterfacesBoxesSignalsAndChannels()
        {
            DBCFile dbc = SelraTorFixture.ParseDbc();
            SelraTorElements elements = new SelraTorElements();
            SelraTorClient client = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            CANConfigModel model = CANConfigModel.Create(client);
            model.InitializeFromPST(SelraTorFixture.Device());
            // The last argument, 50, comes back below as the timeout attribute of the Speed
            // signal.
            model.AddInSignal(dbc.Signal("Speed"), elements.AddBlock("CAN_Input", "PBX190.CAN.Input", "In", client, SelraTorDataType.Long, false), 0, 50);
            model.AddOutSignal(dbc.Signal("ValB"), elements.AddBlock("CAN_Output", "PBX190.CAN.Output", "Out", client), 0);
            model.AddOutSignal(dbc.Signal("Temp"), elements.AddBlock("CAN_Output", "PBX190.CAN.Output", "Cyclic", client), 1);
            CANMb_Out triggered = model.CanOut[0];
            // Only this box gets an event, and only it is later written with adr and quant_f; the
            // other out box comes out with event R100ms and no adr.
            triggered.@event = "Event1";

            // the event block of the box is found by "<interface name>_<CAN id>"; PID 1 of client 1 and connector 33
            SelraTorFunctionBlock eventBlock = elements.AddBlock("CAN_TxEvent", "PBX190.CAN", "Tx", client);
            eventBlock.ConnectorInputs.Add(new SelraTorConnector(eventBlock, new SelraTorConnectorCatalogue("Trigger", SelraTorDataType.Boolean), 33));
            // The property name uses ValB's CAN id in decimal, 512, while the XML writes the same
            // id in hex as 200.
            SaveLoadHelper.WritePropertyToClient("CAN A_512", eventBlock, client);
            Assert.True(triggered.ComputeRunTimeAddress(client, model));
            Assert.Equal("17D0021", triggered.adr);
            SaveLoadHelper.WritePropertyToClient(SaveLoadHelper.Meas_Name, new MeasByName { MbnChannels = new List<string> { "<Channel name=\"Oil\" />" } }, client);
            // Saving before the reload means every assertion below reads the persisted state, not
            // the model built above.
            model.Save(client);

            string xml = CANConfigModel.Load(client).GetXmlRepresentation();
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>", xml);
            // The representation has several elements after the declaration and no single root, so
            // the text after the closing ?> is wrapped in <r> to be parsed.
            XElement[] sections = XElement.Parse("<r>" + xml.Substring(xml.IndexOf("?>") + 2) + "</r>").Elements().ToArray();
            Assert.Equal(new[] { "Can", "CanIn", "CanOut", "ChannelList" }, sections.Select(x => x.Name.LocalName));
            Assert.Equal(new[] { "idx", "rateLimt", "startDelay", "baudrate", "resistor" }, sections[0].Elements().First().Attributes().Select(x => x.Name.LocalName));
            // canId is written in hexadecimal: Speed's message id 256 appears as 100.
            Assert.Equal("100", sections[1].Element("CanMb").Attribute("canId").Value);
            Assert.Equal(new[] { "CanMb", "CanSignal" }, sections[1].Elements().Select(x => x.Name.LocalName));
            XElement speed = sections[1].Element("CanSignal");
            Assert.Equal(new[] { "chIdx", "msgIdx", "sBit", "len" }, speed.Attributes().Take(4).Select(x => x.Name.LocalName));
            // Factor and offset come straight from the DBC pair (0.5,10), and the offset is
            // formatted with one decimal.
            Assert.Equal(new[] { "0.5", "10.0", "50" }, new[] { speed.Attribute("outFact").Value, speed.Attribute("outOffs").Value, speed.Attribute("timeout").Value });

            XElement[] boxes = sections[2].Elements("CanMb").ToArray();
            Assert.Equal("200", boxes[0].Attribute("canId").Value);
            Assert.Equal("17D0021", boxes[0].Attribute("adr").Value);
            Assert.NotNull(boxes[0].Attribute("quant_f"));
            Assert.Null(boxes[1].Attribute("adr")); // a cyclic box has no trigger attributes
            Assert.Equal("R100ms", boxes[1].Attribute("event").Value);
            // box elements come first, then the signals with the multiplexed ones after their multiplexer
            Assert.Equal(new[] { "0", "8", "16" }, sections[2].Elements("CanSignal").Select(x => x.Attribute("sBit").Value)); // Row, ValB, Temp
            // The raw channel string stored in MeasByName is emitted as an XML element under
            // PBXChannels.
            Assert.Equal("Oil", sections[3].Element("PBXChannels").Element("Channel").Attribute("name").Value);
        }
    }
}
