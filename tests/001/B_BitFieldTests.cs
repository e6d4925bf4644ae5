/*
 * Checks the BitField control: how many pixels its lit bits turn lime, its import of .bld files
 * written by BinaryFormatter under a legacy type name, and its modal bit wizard. The pixel tests
 * compare the counts that B_DisplayTests.Count gives for the same field before and after Value
 * changes. The import test calls the private static ReadFile and then ImportData on an instance,
 * both through reflection. The wizard test arms a timer before ShowWizard, because that call
 * returns only after the wizard closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using NORREFEN.Ixdalin.Controls;
using Xunit;

namespace NORREFEN.Tests.Controls
{
    // BitField: lit bits, the bit wizard and the import of .bld files.
    [Collection("WinForms")]
    public class B_BitFieldTests
    {
        // Writes BitLedData under a legacy type name, as old .bld files carry it.
        private sealed class LegacyNames : SerializationBinder
        {
            public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
            {
                // Only BitLedData is renamed, to a type in the NSCBitLed assembly; every other
                // type keeps its real assembly and full name.
                assemblyName = "NSCBitLed";
                typeName = serializedType == typeof(BitLedData) ? "NSC.BitLed.BitLedData" : serializedType.FullName;
                if (serializedType != typeof(BitLedData))
                    assemblyName = serializedType.Assembly.FullName;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Serves only for writing here; reading maps nothing.
                return null;
            }
        }

        [Fact]
        public void ValueBitsLightInTheOnColour()
        {
            var field = new BitField { Size = new Size(300, 80), Bit = 8, BitPerRow = 8, ColorOn = Color.Lime };
            using (B_DisplayTests.Host(field))
            {
                Func<Color, bool> lime = c => c.G > 200 && c.R < 60 && c.B < 60;
                int none = B_DisplayTests.Count(field, lime);
                // 5 lights bits 0 and 2, and 7 lights bits 0, 1 and 2, so the count rises each
                // time.
                field.Value = 5;
                int two = B_DisplayTests.Count(field, lime);
                field.Value = 7;
                Assert.True(two > none);
                Assert.True(B_DisplayTests.Count(field, lime) > two);
            }
        }

        [Fact]
        public void BitsAboveTheBitCountAreNotShown()
        {
            var field = new BitField { Size = new Size(300, 80), Bit = 4, BitPerRow = 4, ColorOn = Color.Lime };
            using (B_DisplayTests.Host(field))
            {
                Func<Color, bool> lime = c => c.G > 200 && c.R < 60 && c.B < 60;
                int none = B_DisplayTests.Count(field, lime);
                // 16 has only bit 4 set, which lies beyond the four bits shown.
                field.Value = 16;
                Assert.Equal(none, B_DisplayTests.Count(field, lime));
            }
        }

        [Fact]
        public void BldFilesWithLegacyTypeNamesImportTheBitDescriptions()
        {
            var data = new BitLedData();
            for (int i = 0; i < 4; i++)
                data.BitLedDataTable.Rows.Add(i, i != 1, "Bit " + i);
            string file = Path.GetTempFileName();
            try
            {
                using (var stream = File.Create(file))
                    new BinaryFormatter { Binder = new LegacyNames() }.Serialize(stream, data);
                var field = new BitField { Bit = 4 };
                var read = typeof(BitField).GetMethod("ReadFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { file });
                typeof(BitField).GetMethod("ImportData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(field, new[] { read });
                Assert.Equal(new[] { "Bit 0", "Bit 1", "Bit 2", "Bit 3" }, field.BitDescriptions.Select(b => b.Description));
                Assert.Equal(new[] { true, false, true, true }, field.BitDescriptions.Select(b => b.Visible));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void WizardEditsACopyAndHandsItBackOnOk()
        {
            var field = new BitField { Bit = 3 };
            var before = field.BitDescriptions;
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                var wizard = Application.OpenForms.OfType<BitFieldWizard>().FirstOrDefault();
                if (wizard == null)
                    return;
                // Stopping the timer in the tick answers the wizard once; the timer is disposed
                // after ShowWizard returns.
                timer.Stop();
                var grid = wizard.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                Assert.Equal("1", grid.Rows[0].Cells[0].Value.ToString());
                grid.Rows[1].Cells["Description"].Value = "Overheat";
                grid.Rows[2].Cells["Visible"].Value = false;
                ((IButtonControl)wizard.AcceptButton).PerformClick();
            };
            timer.Start();
            field.ShowWizard();
            timer.Dispose();
            // On OK the field takes a new list. The old list keeps its null description, so the
            // wizard edited a copy.
            Assert.NotSame(before, field.BitDescriptions);
            Assert.Equal("Overheat", field.BitDescriptions[1].Description);
            Assert.False(field.BitDescriptions[2].Visible);
            Assert.Null(before[1].Description);
        }
    }
}
