namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    using System.Collections.Generic;

    // This class intentionally only allows comparison of the same type at compile time.
    public class CANSignalComparer : IComparer<CANSignal_In>, IComparer<CANSignal_Out>
    {
        private static CANSignalComparer mInstance = new CANSignalComparer();
        public static CANSignalComparer Instance => mInstance;

        public int Compare(CANSignal_Out x, CANSignal_Out y)
        {
            return this.Compare((CANSignal)x, (CANSignal)y);
        }

        public int Compare(CANSignal_In x, CANSignal_In y)
        {
            return this.Compare((CANSignal)x, (CANSignal)y);
        }

        private int Compare(CANSignal x, CANSignal y)
        {
            // Nulls sort before non-null signals.
            if (x == null && y == null) { return 0; }
            if (x == null && y != null) { return -1; }
            if (x != null && y == null) { return 1; }
            // ensure that MUX signals are never above MSIGs - otherwise the access to indivdual bytes might be invalid
            var xIsMUX = x is ICANSignal_MUX;
            var yIsMUX = y is ICANSignal_MUX;
            // MUX signals come after all others, and everything else ties.
            if (!xIsMUX && yIsMUX) { return (-1); }
            if (xIsMUX && !yIsMUX) { return 1; }
            return 0;
        }
    }
}
