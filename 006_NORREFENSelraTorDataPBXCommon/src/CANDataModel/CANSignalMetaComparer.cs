/*
 * Orders signals by ValueToBeSorted. The base class ranks null before non-null and otherwise
 * compares the integers in ascending order. MSIGComparer offers this for receive and transmit MSIG
 * lists through one shared instance.
 */
namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    public abstract class SingleValueSortableComparer
    {
        protected int Compare(ISingleValueSortable x, ISingleValueSortable y)
        {
            if (x == null && y == null) { return 0; }
            if (x == null && y != null) { return -1; }
            if (x != null && y == null) { return 1; }
            // For example, RCValue 2 against 5 gives a negative result, so 2 sorts first; equal
            // values give 0.
            return x.ValueToBeSorted.CompareTo(y.ValueToBeSorted);
        }
    }

    // This class intentionally only allows comparison of the same type at compile time.
    public class MSIGComparer : SingleValueSortableComparer, System.Collections.Generic.IComparer<CANSignal_In_MSIG>, System.Collections.Generic.IComparer<CANSignal_Out_MSIG>
    {
        private static MSIGComparer mInstance = new MSIGComparer();
        public static MSIGComparer Instance => mInstance;

        public int Compare(CANSignal_In_MSIG x, CANSignal_In_MSIG y)
        {
            return base.Compare(x, y);
        }

        public int Compare(CANSignal_Out_MSIG x, CANSignal_Out_MSIG y)
        {
            return base.Compare(x, y);
        }
    }
}
