/*
 * Exercises the GUIHelper channel checks for I/O function blocks on two powerbox clients. Blocks
 * are made through the fixture with a Channel setting that holds a channel index, where -1 means
 * no channel has been chosen. The name arrays map those indices to display names for the two
 * namespaces. Channels only clash when two blocks of the same catalogue and namespace sit on the
 * same client, while a block without a client sees every client. Failing checks open message
 * boxes, which DialogCloser answers and records in the order they appear.
 */
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class IoChannelTests
    {
        /// <summary>
        /// Index 0 is shown as DI1, 1 as DI2 and so on for PBX90.IO blocks; Pbx190 does the same
        /// for PBX190.IO.
        /// </summary>
        private static readonly string[] Pbx90 = { "DI1", "DI2", "DI3" };
        private static readonly string[] Pbx190 = { "IN1", "IN2" };
        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with its own elements
        /// and its own two clients.
        /// </summary>
        private readonly SelraTorElements elements = new SelraTorElements();
        private readonly SelraTorClient first;
        private readonly SelraTorClient second;

        public IoChannelTests()
        {
            first = elements.AddClient("PBX 1", ClientTypes.ePXModules);
            second = elements.AddClient("PBX 2", ClientTypes.ePXModules);
        }

        private SelraTorFunctionBlock Block(string nameSpace, string name, SelraTorClient client, long channel, string catalogue = "InputBoolean")
        {
            SelraTorFunctionBlock block = elements.AddBlock(catalogue, nameSpace, name, client);
            // Type 3 goes unchanged into the setting table as the row type of Channel.
            block.SetSettings("Channel", 3, channel);
            return block;
        }

        [Fact]
        public void CheckIoConfigReportsUnconfiguredAndDoubleChannelsPerPowerbox()
        {
            Block("PBX90.IO", "b1", first, 0);
            Block("PBX90.IO", "b2", second, 0);
            Block("PBX190.IO", "b3", first, 0);
            Block("PBX90.IO", "unassigned", null, -1);
            // Passes: b1 and b2 share channel 0 but on different clients, b3 is in the other
            // namespace, and the unassigned block with -1 is not reported.
            Assert.True(GUIHelper.CheckIoConfig(elements, "InputBoolean", "Channel", Pbx90, Pbx190));

            // b5 has no channel yet, so the next check fails with the not configured message.
            SelraTorFunctionBlock b5 = Block("PBX90.IO", "b5", first, -1);
            using (DialogCloser closer = new DialogCloser())
            {
                Assert.False(GUIHelper.CheckIoConfig(elements, "InputBoolean", "Channel", Pbx90, Pbx190));
                // Channel 0 on first is b1's DI1, so the failure turns into a duplicate.
                b5.SetSettings("Channel", 3, 0);
                Assert.False(GUIHelper.CheckIoConfig(elements, "InputBoolean", "Channel", Pbx90, Pbx190));
                // The overload that takes a list of catalogues still fails on the InputBoolean
                // clash.
                Assert.False(GUIHelper.CheckIoConfig(elements, new List<string> { "InputBoolean", "OutputBoolean" }, "Channel", Pbx90, Pbx190));

                Assert.Contains("There is one not configured InputBoolean FunctionBlock", closer.Texts[0]);
                Assert.Contains("- b5 (PBX PBX 1)", closer.Texts[0]);
                Assert.Contains("Blocks configured as DI1 (PBX PBX 1):", closer.Texts[1]);
                Assert.Contains("- b1\r\n- b5", closer.Texts[1]);
                Assert.DoesNotContain("b2", closer.Texts[1]);
                Assert.Contains("Some channels of InputBoolean are used multiple times", closer.Texts[2]);
            }
        }

        [Fact]
        public void InitializeIoDataMarksChannelsUsedOnTheSamePowerbox()
        {
            SelraTorFunctionBlock current = Block("PBX90.IO", "current", first, -1);
            Block("PBX90.IO", "same", first, 1);
            Block("PBX90.IO", "other", second, 2);
            UltraComboEditor combo = new UltraComboEditor();
            UltraLabel warning = new UltraLabel();

            // current has no channel; same holds index 1 on the same client, so DI2 is marked,
            // while other's index 2 is on second and leaves DI3 free.
            Assert.True(GUIHelper.InitializeIoData(elements, current, "Channel", Pbx90, ref combo, ref warning));
            Assert.Equal(new[] { "DI1", "DI2 (ALREADY USED)", "DI3" }, combo.Items.Cast<Infragistics.Win.ValueListItem>().Select(x => x.DisplayText));
            Assert.True(warning.Visible);
            Assert.StartsWith("Please be aware", warning.Text);
            Assert.Equal(new[] { first, second }, elements.ElementClients); // the temporary client is gone

            // With more on 0 and last on 2, all three channels of first are now taken.
            Block("PBX90.IO", "more", first, 0);
            Block("PBX90.IO", "last", first, 2);
            // Each call gets a fresh combo, so the items checked are only those this call adds.
            combo = new UltraComboEditor();
            GUIHelper.InitializeIoData(elements, current, "Channel", Pbx90, ref combo, ref warning);
            Assert.StartsWith("All possible channels already used", warning.Text);

            current.Client = null; // an unassigned block sees the channels of every powerbox
            combo = new UltraComboEditor();
            GUIHelper.InitializeIoData(elements, current, "Channel", Pbx90, ref combo, ref warning);
            // more, same and last on first, together with other on second, cover DI1 to DI3.
            Assert.All(combo.Items.Cast<Infragistics.Win.ValueListItem>(), x => Assert.EndsWith("(ALREADY USED)", x.DisplayText));
        }

        [Fact]
        public void NonVolatileBlocksKeepToTheCountOfTheirPowerbox()
        {
            // Only first has a limit, 2, so its NonVolatile_B blocks may use channels 0 and 1.
            Dictionary<SelraTorClient, int> limits = new Dictionary<SelraTorClient, int> { { first, 2 } };
            SelraTorFunctionBlock n1 = Block("Function.NonVolatile", "n1", first, 0, "NonVolatile_B");
            SelraTorFunctionBlock n2 = Block("Function.NonVolatile", "n2", first, 1, "NonVolatile_B");
            Assert.True(GUIHelper.CheckIoFnConfig(elements, "NonVolatile_B", "Channel", 0, limits));
            // Channels 0 and 1 are taken, so with a count of 4 the first free one is 2; with a
            // count of 2 none is free and -1 comes back.
            Assert.Equal(2, GUIHelper.GetChannelId(elements, "NonVolatile_B", "Channel", 4, first));
            Assert.Equal(-1, GUIHelper.GetChannelId(elements, "NonVolatile_B", "Channel", 2, first));
            Assert.False(GUIHelper.IsChannelDuplicate(elements, n1, "NonVolatile_B", "Channel"));

            SelraTorFunctionBlock n3 = Block("Function.NonVolatile", "n3", first, 1, "NonVolatile_B");
            // n3 takes channel 1, which n2 already holds.
            Assert.True(GUIHelper.IsChannelDuplicate(elements, n3, "NonVolatile_B", "Channel"));
            using (DialogCloser closer = new DialogCloser())
            {
                Assert.False(GUIHelper.CheckIoFnConfig(elements, "NonVolatile_B", "Channel", 0, limits));
                n3.SetSettings("Channel", 3, 5);
                // Channel 5 lies past the limit of 2, so the check fails with the maximum count
                // message that names n3.
                Assert.False(GUIHelper.CheckIoFnConfig(elements, "NonVolatile_B", "Channel", 0, limits));
                elements.ElementFunctionBlocks.Remove(n2);
                // With n2 gone only n1 holds a valid channel, yet the check still fails and lists
                // n3 on its own line, because its out-of-range channel has been reset to -1.
                Assert.False(GUIHelper.CheckIoFnConfig(elements, "NonVolatile_B", "Channel", 0, limits));

                Assert.Contains("There are duplicated NonVolatile_B FunctionBlocks", closer.Texts[0]);
                Assert.Contains("Client PBX 1 - Maximum Count : 2", closer.Texts[1]);
                Assert.Contains("n3", closer.Texts[1]);
                Assert.Contains("- n3 (PBX PBX 1)", closer.Texts[2]);
            }
            Assert.Equal(-1L, n3.Setting("Channel")); // the channel outside the count was reset
        }
    }
}
