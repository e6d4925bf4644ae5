using System;
using System.Data;

namespace NORREFEN.Ixdalin.Controls
{
    /// <summary>
    /// Contents of a .bld file: one row per bit with its index, visibility and error description.
    /// Files written under an older type name are read into this class through
    /// NSC2NORREFENSerializationBinder.
    /// </summary>
    [Serializable]
    public class BitLedData
    {
        private readonly DataTable mBitLedDataTable;

        public BitLedData()
        {
            mBitLedDataTable = new DataTable("BitLedData");
            mBitLedDataTable.Columns.Add("Bit Index", typeof(int));
            mBitLedDataTable.Columns.Add("Visible", typeof(bool));
            mBitLedDataTable.Columns.Add("Error Description", typeof(string));
        }

        public DataTable BitLedDataTable
        {
            get { return mBitLedDataTable; }
        }
    }
}
