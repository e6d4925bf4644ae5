/*
 * Provides shared fixtures for the SelraTor tests: a DBC text with plain, broken, multiplexed and
 * independent signals, a device description XML and unique temporary folders. Extension methods
 * add function blocks and read or write their settings through the setting table. DialogCloser
 * polls for modal forms with a UI timer, so tests can call code that shows message boxes without
 * blocking, and it collects each dialog's texts in the order they appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.Tests.SelraTor
{
    /// <summary>
    /// Builds the configurations, DBC files and device descriptions the SelraTor tests work on.
    /// </summary>
    internal static class SelraTorFixture
    {
        /// <summary>
        /// Broken has an unreadable start bit and Deep uses the extended multiplexer form m2M, so
        /// the parser skips both; the comment for message 999 names no existing signal.
        /// </summary>
        public const string Dbc = @"VERSION """"

BO_ 256 EngineData: 8 ECU
 SG_ Speed : 0|16@1+ (0.5,10) [0|1000] ""km/h"" Vector__XXX
 SG_ Temp : 16|8@1- (1,-40) [-40|215] ""degC"" Vector__XXX
 SG_ Load : 24|32@0+ (1,0) [0|100] ""%"" Vector__XXX
 SG_ Broken : x|8@1+ (1,0) [0|1] """" Vector__XXX

BO_ 2147484160 ExtMux: 6 ECU
 SG_ ValA m0 : 8|8@1+ (1,0) [0|255] """" Vector__XXX
 SG_ Row M : 0|4@1+ (1,0) [0|15] """" Vector__XXX
 SG_ ValB m1 : 8|8@1+ (2,0) [0|255] """" Vector__XXX
 SG_ Deep m2M : 16|8@1+ (1,0) [0|255] """" Vector__XXX

BO_ 3221225472 VECTOR__INDEPENDENT_SIG_MSG: 0 Vector__XXX
 SG_ Lost : 0|8@1+ (1,0) [0|0] """" Vector__XXX

CM_ SG_ 256 Speed ""Vehicle
speed"";
CM_ SG_ 999 Nope ""unknown"";
SIG_VALTYPE_ 256 Load : 1;
";

        /// <summary>
        /// The baudrates are listed out of order, and CAN A can switch resistor and baudrate while
        /// CAN B cannot.
        /// </summary>
        public const string DeviceXml = @"<DeviceDescription><ECU>
  <CAN_IO>
    <CANInterface Name=""CAN A"" Num=""0"" ResistorSwitch=""true"" BaudrateSwitch=""true"" />
    <CANInterface Name=""CAN B"" Num=""1"" ResistorSwitch=""false"" BaudrateSwitch=""false"" />
    <Baudrates><Baudrate rate=""250000"" /><Baudrate rate=""1000000"" /><Baudrate rate=""500000"" /></Baudrates>
  </CAN_IO>
  <Functionblocks><TwoDLookupTable Count=""1"" /></Functionblocks>
  <Exportfile><EPK Concat=""false"" Length=""64"" /></Exportfile>
</ECU></DeviceDescription>";

        public static string TempDir()
        {
            // GetRandomFileName gives a new name on every call, so no two tests share files.
            string dir = Path.Combine(Path.GetTempPath(), "selra-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static DBCFile ParseDbc()
        {
            string path = Path.Combine(TempDir(), "test.dbc");
            File.WriteAllText(path, Dbc);
            int messages, channels, skipped;
            // The counts are not needed here; DbcFileTests checks them.
            return DBCFile.parse(path, out messages, out channels, out skipped);
        }

        public static DBCFile.DBCSignal Signal(this DBCFile dbc, string name)
        {
            // Single throws when the name is absent or appears twice, so a mistyped name fails the
            // test at once.
            return dbc.Signals.Single(x => x.Name == name);
        }

        public static DeviceDescription Device()
        {
            return (DeviceDescription)new XmlSerializer(typeof(DeviceDescription)).Deserialize(new StringReader(DeviceXml));
        }

        /// <summary>
        /// Shows a form and returns the exception of its Load, which Mono hands to
        /// Application.ThreadException while the form stays open (null if Load ran through).
        /// </summary>
        public static Exception ShowForLoadError(Form form)
        {
            Exception caught = null;
            // Only the last exception raised during Show is kept.
            System.Threading.ThreadExceptionEventHandler handler = (sender, e) => caught = e.Exception;
            Application.ThreadException += handler;
            try { form.Show(); }
            finally { Application.ThreadException -= handler; }
            return caught;
        }

        /// <summary>
        /// A private field of a form, as its own handlers see it.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            // GetField on the runtime type only finds private fields declared by that type, not by
            // its base classes; an unknown name makes GetField return null and the GetValue call
            // throw.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Adds a block whose "Value" connector is an input (CAN out blocks) or an output (CAN in blocks).
        /// </summary>
        public static SelraTorFunctionBlock AddBlock(this SelraTorElements elements, string catalogue, string nameSpace, string name,
            SelraTorClient client, SelraTorDataType type = SelraTorDataType.Long, bool valueIsInput = true)
        {
            // Catalogues are matched by name and namespace together, so all blocks of the same
            // pair share one catalogue.
            SelraTorFunctionBlockCatalogue cat = elements.ElementFunctionBlockCatalogues.FirstOrDefault(x => x.Name == catalogue && x.Namespace == nameSpace);
            if (cat == null)
            {
                cat = new SelraTorFunctionBlockCatalogue(catalogue, nameSpace);
                elements.ElementFunctionBlockCatalogues.Add(cat);
            }
            // Ids follow the block count: the first block gets 1 and its Value connector 10, the
            // fourth gets 4 and 40.
            int id = elements.ElementFunctionBlocks.Count + 1;
            SelraTorFunctionBlock block = new SelraTorFunctionBlock(elements, cat, id, name) { Client = client };
            SelraTorConnector value = new SelraTorConnector(block, new SelraTorConnectorCatalogue("Value", type), id * 10);
            (valueIsInput ? block.ConnectorInputs : block.ConnectorOutputs).Add(value);
            elements.ElementFunctionBlocks.Add(block);
            return block;
        }

        public static void SetSettings(this SelraTorFunctionBlock block, params object[] nameTypeValue)
        {
            // Arguments come in triples of name, type and value; the current table is read first
            // so that other settings are kept.
            DataTable table = SelraTorFunctionBlockConfiguration.GetSettingDataTable(block);
            for (int i = 0; i < nameTypeValue.Length; i += 3)
            {
                DataRow row = table.Rows.Cast<DataRow>().FirstOrDefault(x => (string)x["Name"] == (string)nameTypeValue[i]);
                // A new setting is added with its type, while an existing one only has its value
                // replaced and keeps its type.
                if (row == null) { table.Rows.Add(nameTypeValue[i], nameTypeValue[i + 1], nameTypeValue[i + 2]); }
                else { row["Value"] = nameTypeValue[i + 2]; }
            }
            // Writing the table back is what makes the change visible to GUIHelper and to Setting.
            SelraTorFunctionBlockConfiguration.SetSettingPipeString(block, table, true);
        }

        public static object Setting(this SelraTorFunctionBlock block, string name)
        {
            // Single throws if the setting was never written.
            return SelraTorFunctionBlockConfiguration.GetSettingDataTable(block).Rows.Cast<DataRow>().Single(x => (string)x["Name"] == name)["Value"];
        }
    }

    /// <summary>
    /// Answers the modal windows the code under test opens on this thread, and keeps their texts.
    /// </summary>
    internal sealed class DialogCloser : IDisposable
    {
        /// <summary>
        /// A Windows Forms timer ticks on the thread that pumps messages, so it keeps running
        /// inside the loop of a modal dialog that blocks the test.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 100 };
        public readonly List<string> Texts = new List<string>();
        /// <summary>
        /// Forms already handled are remembered, so a dialog that stays open over several ticks is
        /// recorded and answered only once.
        /// </summary>
        private readonly HashSet<Form> answered = new HashSet<Form>();

        public DialogCloser(Action<Form> answer = null)
        {
            timer.Tick += delegate
            {
                // The list is copied before the loop because closing forms changes
                // Application.OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList())
                {
                    if (!answered.Add(form)) { continue; }
                    Texts.Add(string.Join(" ", AllTexts(form)));
                    // The answer callback runs first and may close the form itself; only a form
                    // that is still visible is then closed with OK.
                    if (answer != null) { answer(form); }
                    if (form.Visible) { form.DialogResult = DialogResult.OK; }
                }
            };
            timer.Start();
        }

        private static IEnumerable<string> AllTexts(Control control)
        {
            // Collects the text of the form and of every nested control depth first, leaving out
            // empty ones.
            return new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(AllTexts)).Where(x => !string.IsNullOrEmpty(x));
        }

        public void Dispose()
        {
            // Disposing the timer stops any further ticks.
            timer.Dispose();
        }
    }
}
