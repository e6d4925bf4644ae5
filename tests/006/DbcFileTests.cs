/*
 * Checks DBCFile.parse against the fixture DBC text and a minimal file, covering the counts it
 * reports through out parameters, the fields of each signal and the multiplexer links. Each test
 * first writes the text into a fresh temporary directory, because the parser takes a path.
 */
using System.IO;
using System.Linq;
using NORREFEN.SelraTor.Data.PBXCommon.DBC;
using Xunit;

namespace NORREFEN.Tests.SelraTor
{
    public class DbcFileTests
    {
        [Fact]
        public void ParseReadsMessagesSignalsCommentsAndValueTypes()
        {
            string path = Path.Combine(SelraTorFixture.TempDir(), "test.dbc");
            File.WriteAllText(path, SelraTorFixture.Dbc);
            int messages, channels, skipped;
            DBCFile dbc = DBCFile.parse(path, out messages, out channels, out skipped);

            // Only the two real messages count; the VECTOR__INDEPENDENT_SIG_MSG block and its Lost
            // signal are left out.
            Assert.Equal(2, messages);
            Assert.Equal(new[] { "Speed", "Temp", "Load", "ValA", "Row", "ValB" }, dbc.Signals.Select(x => x.Name));
            Assert.Equal(6, channels);
            Assert.Equal(2, skipped); // the unreadable start bit and the extended multiplexer "m2M"

            DBCFile.DBCSignal speed = dbc.Signal("Speed");
            // In 0|16@1+ the start bit is 0, the length 16, @1 marks little-endian and + unsigned;
            // the DLC 8 comes from the message line.
            Assert.Equal(256u, speed.Id);
            Assert.False(speed.ExtendedId);
            Assert.Equal(8, speed.canDlc);
            Assert.Equal(16u, speed.DataLength);
            Assert.Equal(0.5, speed.Factor);
            Assert.Equal(10, speed.Offset);
            Assert.Equal(1000, speed.Max);
            Assert.Equal("km/h", speed.Unit);
            // The comment spans two lines in the file, and \r is stripped so the check holds
            // whatever line endings the source text has.
            Assert.Equal("Vehicle\nspeed", speed.Description.Replace("\r", ""));
            Assert.True(dbc.Signal("Temp").Signed);
            // @0 in Load's definition marks big-endian, and SIG_VALTYPE_ 256 Load : 1 sets IsFloat
            // to 1.
            Assert.True(dbc.Signal("Load").BigEndian);
            Assert.Equal(1, dbc.Signal("Load").IsFloat);
            Assert.Equal(0, speed.IsFloat);

            DBCFile.DBCSignal valB = dbc.Signal("ValB");
            // Message id 2147484160 has the top bit set, the DBC flag for an extended id, and the
            // remaining bits give 0x200.
            Assert.Equal(0x200u, valB.Id);
            Assert.True(valB.ExtendedId);
            Assert.Equal(6, valB.canDlc);
            Assert.Same(dbc.Signal("Row"), valB.RowCtrSignal);
            Assert.Equal(1u, valB.RowCtrVal);
            Assert.Same(dbc.Signal("Row"), dbc.Signal("ValA").RowCtrSignal); // multiplexer listed after its signal
            Assert.Null(dbc.Signal("Row").RowCtrSignal);
        }

        [Fact]
        public void MultiplexedSignalWithoutMultiplexerIsSkipped()
        {
            string path = Path.Combine(SelraTorFixture.TempDir(), "m.dbc");
            // A is marked m1, but the message has no M signal to link it to, so A is dropped and B
            // is kept.
            File.WriteAllText(path, "BO_ 5 M: 8 X\n SG_ A m1 : 8|8@1+ (1,0) [0|1] \"\" X\n SG_ B : 0|8@1+ (1,0) [0|1] \"\" X\n");
            int messages, channels, skipped;
            DBCFile dbc = DBCFile.parse(path, out messages, out channels, out skipped);

            Assert.Equal(new[] { "B" }, dbc.Signals.Select(x => x.Name));
            Assert.Equal(1, skipped);
        }
    }
}
