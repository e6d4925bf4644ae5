/*
 * Small internal classes implementing the signal interfaces with only FBIDSimple, sBit and
 * RCValue, so they can be compared against real signals.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    internal abstract class CANSignalComparisonDummy : IHasFbAssociated
    {
        public int FBIDSimple { get; set; }
    }

    internal class CANSignalMUXOrSIGComparisonDummy : CANSignalComparisonDummy, ICANSignal_HasStartBit
    {
        public byte sBit { get; set; }
    }

    internal class CANSignal_MSIGComparisonDummy : CANSignalComparisonDummy, ISingleValueSortable, ICANSignal_MSIG, ICANSignal_HasStartBit
    {
        public int RCValue { get; set; }

        public byte sBit { get; set; }

        public int ValueToBeSorted => this.RCValue;
    }
}
